/*
 * Lists guild monsters in a scroll of cards for choosing defence monsters. GuildMonsterDataIs
 * gives the whole list to every card, sets the sort label from PlayerPrefs, sizes the scroll and
 * starts a 0.1 s CheckCardPosition poll. The back button broadcasts the apply-change message,
 * hides the panel, marks the cards printed and asks for defence page data, while escape does only
 * the last two.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildDefenceMonsterSettingPanel : MonoBehaviour {
	private List<GuildDefenceMonster> monsterCardData;
	public List<GuildDefenceMonster> MonsterCardData { get; set; }
	public GameObject[] targetObjs;
	public GameObject maxScrolllength;
	public GameObject sortPopup;
	public UILabel sortText;

	int CurrentLabelPage = 1;

	void GuildMonsterDataIs(List<GuildDefenceMonster> data) {
		MonsterCardData = data;
		// Reads a different PlayerPrefs key from the candidate manager; if it is absent the label
		// becomes "Sort By " with nothing after it.
		sortText.text = "Sort By " + PlayerPrefs.GetString("CandidateGuildDefenceMonsterSortType");
		for (int i = 0; i < targetObjs.Length; i++) {
			targetObjs[i].GetComponent<GuildMonsterCard>().SetData(MonsterCardData);
		}
		// 180 units per card after the first: 10 cards put the marker at x = 1620.
		maxScrolllength.transform.localPosition = new Vector3((data.Count - 1) * 180, 0, 0);
		// Cancelling first keeps repeated calls from stacking several polls.
		CancelInvoke("CheckCardPosition");
		InvokeRepeating("CheckCardPosition", 0.0f, 0.1f);
	}

	void CheckCardPosition() {
		for (int i = 0; i < targetObjs.Length; i++) {
			targetObjs[i].GetComponent<GuildMonsterCard>().PositionChecker();
		}
	}

	void ResetCardsData() {
		for (int i = 0; i < targetObjs.Length; i++) {
			targetObjs[i].GetComponent<GuildMonsterCard>().RemoveData();
		}
	}

	public void Touched_BackButton() {
		// The apply-change message is broadcast before the panel is deactivated and before the
		// page data request.
		transform.root.BroadcastMessage(MessageID.GuildUIMsg.ApplyChangeDefenceMonster.ToString());
		gameObject.SetActive(false);
		for (int i = 0; i < targetObjs.Length; i++) {
			targetObjs[i].GetComponent<GuildMonsterCard>().Printed = true;
		}
		transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestDefenceMonsterPageData.ToString());
	}

	void EscapeSubScene() {
		for (int i = 0; i < targetObjs.Length; i++) {
			targetObjs[i].GetComponent<GuildMonsterCard>().Printed = true;
		}
		transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestDefenceMonsterPageData.ToString());
	}

	public void Touched_ReleaseButton() {
		transform.root.BroadcastMessage(MessageID.GuildUIMsg.ReleaseDefenceMonster.ToString());
		Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Guild_PartyRelease);
	}

	public void NextLabelPage() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		CurrentLabelPage++;
		if (CurrentLabelPage > 2)
			CurrentLabelPage = 1;
			
		// Unlike the candidate manager, this broadcast reaches only this object and its children,
		// not the whole root.
		BroadcastMessage("ChangeLabel", CurrentLabelPage, SendMessageOptions.DontRequireReceiver);
	}

	public void OpenSortPopup() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		sortPopup.SetActive(true);
	}

	/// <summary>
	/// Values 1 to 4 set the label; any other value leaves it unchanged.
	/// </summary>
	private void SortButtonLableIs(int textNumber) {
		switch (textNumber) {
		case 1:
			sortText.text = "Sort By Class";
			break;
		case 2:
			sortText.text = "Sort By Attack";
			break;
		case 3:
			sortText.text = "Sort By HP";
			break;
		case 4:
			sortText.text = "Sort By Attribute";
			break;
		}
	}
}
