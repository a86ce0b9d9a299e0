/*
 * Shows and toggles a seven-day guild battle schedule held as a bitmask, bit value 1 for the first
 * box up to 64 for the seventh. BattleDaysDataIs stores the mask and sets each check icon's alpha.
 * Touched_CheckBox flips one day's bit and broadcasts the new mask to the root, leaving
 * currentBitData unchanged.
 */
using UnityEngine;

public class GuildBattleDaySetPopup : MonoBehaviour {
	public UITexture[] battleDayCheckBox;
	public UITexture[] checkIcon;
	private int currentBitData;
	private bool[] daysStats = new bool[7] { true, true, true, true, true, true, true };

	private void BattleDaysDataIs(int data) {
		currentBitData = data;
		int pow		 = 1;		//1

		int i = 0;
		
		while (pow < 128) {
			// Every daysStats entry is true, so an icon is hidden exactly when its bit is clear;
			// mask 5 (1+4) shows icons 0 and 2.
			if ((data & pow) != pow && daysStats[i]) {		// and연산.... 체크 표시 하는 부분 
				checkIcon[i].alpha = 0f;
			} else {
				checkIcon[i].alpha = 1f;
			}
			pow *= 2;			//요일별로
			i++;
		}
	}

	public void Touched_CheckBox(GameObject touchedObj) {
		int targetNumber = System.Convert.ToInt32(touchedObj.name);
		int targetValue	 = 0;

		switch (targetNumber) {
		case 0:
			targetValue = 1;
			break;
		case 1:
			targetValue = 2;
			break;
		case 2:
			targetValue = 4;
			break;
		case 3:
			targetValue = 8;
			break;
		case 4:
			targetValue = 16;
			break;
		case 5:
			targetValue = 32;
			break;
		case 6:
			targetValue = 64;
			break;
		}
		
		// A set bit is cleared by subtracting and a clear bit is set by adding; with mask 5,
		// touching box 2 (value 4) sends 1.
		if ((currentBitData & targetValue) == targetValue) {
			transform.root.BroadcastMessage(MessageID.GuildUIMsg.ChangeGuildBattleDay.ToString(), currentBitData - targetValue);	// -> set (현재 - 눌러짐(ex:1+10-10))
		} else {
			transform.root.BroadcastMessage(MessageID.GuildUIMsg.ChangeGuildBattleDay.ToString(), currentBitData + targetValue);	// + set (현재 + 눌러짐(ex:1->10+1))
		}
	}
}
