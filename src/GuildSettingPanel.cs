/*
 * Shows guild settings and opens their editing popups. Start asks the root for this user's
 * authority, which comes back through SetAuthority. GuildSettingDataIs stores the data, shows the
 * stance and turns the battle-day bitmask into a list of day names. The buttons open the stance,
 * text, leave and battle-day popups, passing values from the stored data.
 */
using UnityEngine;
using System.Text;

public class GuildSettingPanel : MonoBehaviour {
	public GameObject TabPopup;
	public GameObject guildStancePopup;
	public GameObject textPopup;
	public GameObject BattleDaySettingPopup;
	public GameObject LeaveExecutePopup;

	public UILabel guildStance;
	public UILabel battleAttendDay;

	private GuildSettingData Data;

	GuildAuthority.Type_UserGuildAuthority Authority;

	void Start() {
		transform.root.BroadcastMessage("GetAuthority", gameObject);
	}

	void SetAuthority(GuildScene.AuthorityData authData) {
		Authority = authData.authRank;
	}

	private void GuildSettingDataIs(GuildSettingData data) {
		Data = data;
		guildStance.text = data.stance.ToString();
		// A mask of zero or less shows the non-attending text.
		if (Data.guildBattleDay > 0) {
			StringBuilder guildBattle = new StringBuilder("Attend :");
			// Bit value 1 is Sun through 64 for Sat; mask 5 builds "Attend : Sun, Tue," and the
			// trailing comma is cut to give "Attend : Sun, Tue", while any mask with bit 64 ends
			// in " Sat" and is kept whole.
			string[] days = new string[7] { " Sun,", " Mon,", " Tue,", " Wed,", " Thu,", " Fri,", " Sat" };
			int i = 1;
			int j = 0;
			while (i < 128) {
				if ((data.guildBattleDay & i) == i) {
					guildBattle.Append(days[j]);
				}
				i *= 2;
				j++;
			}

			if (guildBattle.ToString().Substring(guildBattle.ToString().Length-1, 1).Equals(",")) {
				battleAttendDay.text = guildBattle.ToString().Substring(0, guildBattle.ToString().Length - 1);
			} else {
				battleAttendDay.text = guildBattle.ToString();
			}
		} else {
			battleAttendDay.text = "Not attend guild battle.";
		}
		
		// New settings data closes a leave popup that is still open.
		if(LeaveExecutePopup.activeInHierarchy) {
			LeaveExecutePopup.SetActive(false);
		}
	}

	public void Touched_stanceChangeButton() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);										
		guildStancePopup.SetActive(true);
	}

	public void Touched_descriptionChangeButton() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
			// The text popups need stored data, so nothing opens before GuildSettingDataIs has
			// run.
			if (Data != null) {
				textPopup.SetActive(true);
				textPopup.SendMessage("DescriptionPopupOn", Data.guildDescription);
			}
	}

	public void Touched_memoChangeButton() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
			if (Data != null) {
				textPopup.SetActive(true);
				textPopup.SendMessage("MemoPopupOn", Data.guildMemo);
			}
	}

	public void Touched_guildLeaveButton() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
			LeaveExecutePopup.SetActive(true);
	}

	public void Touched_close_battleDaySettingPopup() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		if (BattleDaySettingPopup.activeInHierarchy) {
			BattleDaySettingPopup.SetActive(false);
			// The changed-settings message appears only when the popup was actually open.
			Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Guild_BattleSettingChanged);
		}
	}

	public void Touched_guildBattleDayButton() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
			SetGuildBattleDayData(Data.guildBattleDay);
	}

	void SetGuildBattleDayData(int data) {
		// The popup is activated before the mask is sent; if a parent keeps it inactive in the
		// hierarchy, no mask is sent.
		BattleDaySettingPopup.SetActive(true);
		if(BattleDaySettingPopup.activeInHierarchy) {
			BattleDaySettingPopup.BroadcastMessage("BattleDaysDataIs", data);
		}
	}

	public void Touched_CloseButton() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		SendMessage("ClosePopup");
	}
}
