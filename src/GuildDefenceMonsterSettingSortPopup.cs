/*
 * Handles a tap on a sort option. It updates the sort button label, asks listeners to refresh the
 * defence monster list, then closes the popup.
 */
using System;
using UnityEngine;

public class GuildDefenceMonsterSettingSortPopup : MonoBehaviour
{
	public void Touched_SortTag(GameObject obj)
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		base.transform.root.BroadcastMessage("SortButtonLableIs", Convert.ToInt32(obj.name.Substring(0, 1)));
		// The option comes from the first character of the tapped object's name: 1 is class, 2
		// attack, 3 HP and 4 attribute. Any other digit only updates the label, and a non-digit
		// makes Convert.ToInt32 throw FormatException.
		switch (Convert.ToInt32(obj.name.Substring(0, 1)))
		{
		case 1:
			base.transform.root.BroadcastMessage("DefenceMonsterRefresh", SortType.Class);
			break;
		case 2:
			base.transform.root.BroadcastMessage("DefenceMonsterRefresh", SortType.Attack);
			break;
		case 3:
			base.transform.root.BroadcastMessage("DefenceMonsterRefresh", SortType.Hp);
			break;
		case 4:
			base.transform.root.BroadcastMessage("DefenceMonsterRefresh", SortType.Attribute);
			break;
		}
		base.gameObject.SetActive(false);
	}
}
