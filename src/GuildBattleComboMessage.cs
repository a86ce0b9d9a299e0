/*
 * Shows a combo line for the guild battle, such as "3 Combo, Pray x 2 (-1:05)". It refreshes the
 * text once per second from counts sent by pray, support and battle-info messages. Each message
 * restarts the timer coroutine. While a prayer is active, the timer counts its remaining seconds
 * down and broadcasts PrayCountReset when it runs out.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class GuildBattleComboMessage : MonoBehaviour {

	public UILabel ComboMessageLabel;

	private int ComboCount;
	private int PrayerCount;
	private int PrayerExpire;
	private int CheerCount;

	void SuccessPray(GuildBattleDataReceiver.GuildPrayData data) {

		if (!ComboMessageLabel.gameObject.activeInHierarchy) {
			
			return;
		}

		// A negative prayer count means the value is unchanged, so the stored count is kept.
		if (data.PrayerCount > -1) {
			PrayerCount = data.PrayerCount;
		}
		PrayerExpire = data.PrayerExpire;
		ComboCount = data.ComboCount;

		PrintComboText();
	}

	void SuccessSupport(GuildBattleDataReceiver.GuildSupportData data) {
		
		if (!ComboMessageLabel.gameObject.activeInHierarchy) {
			
			return;
		}

		if (CheerCount > -1) {
			CheerCount = data.CheerCount;
		}
		ComboCount = data.ComboCount;

		PrintComboText();
	}


	void SetBattleComboTextData(GuildBattleInfo data) {
		ComboCount = data.ComboCount;

		if (data.PrayerCount > -1) {
			PrayerCount = data.PrayerCount;
		}
		if (data.PrayerExpire > -1) {
			PrayerExpire = data.PrayerExpire;
		}
		if (data.CheerCount > -1) {
			CheerCount = data.CheerCount;
		}

		PrintComboText();
	}//SetBattleComboTextData

	//-------------------------------------------------

	private void PrintComboText() {

		// Stopping by name before starting keeps a single timer running. This form only stops
		// coroutines started by the same string name.
		StopCoroutine("ComboTimer");
		StartCoroutine("ComboTimer");
	}

	private IEnumerator ComboTimer() {

		while (true) {

			// While there is no combo, the loop waits in one-second steps and leaves the label
			// untouched.
			if (ComboCount <= 0) {

				yield return new WaitForSeconds(1);

			} else {
				yield return new WaitForSeconds(1);

				StringBuilder comboMessage = new StringBuilder(string.Empty);
				comboMessage.Append(ComboCount);
				comboMessage.Append(" Combo");

				if (PrayerExpire > 0) {

					// Splits the seconds into minutes and seconds. For example, 125 becomes 2 and
					// 5, shown as "(-2:05)".
					int minute = PrayerExpire / 60;
					int second = (PrayerExpire % 60);

					comboMessage.Append(", Pray x ");
					comboMessage.Append(PrayerCount);
					comboMessage.Append(" (-");
					comboMessage.Append(minute);
					comboMessage.Append(":");
					comboMessage.Append(second.ToString("00"));
					comboMessage.Append(")");
				}

				ComboMessageLabel.text = comboMessage.ToString();

				// Counts down one second per pass. At zero, the root is told to reset the pray
				// count.
				if (PrayerExpire > 0) {
					PrayerExpire--;
				} else {
					transform.root.BroadcastMessage("PrayCountReset");
					StopCoroutine("ComboTimer");
				}
			}
		}
	}
}//class
