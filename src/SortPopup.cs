/*
 * Turns a click in the hero sort popup into a sort type broadcast, updates the sort button's text
 * from the clicked entry's label, and hides the popup.
 */
using UnityEngine;
using System;

public class SortPopup : MonoBehaviour
{
	public UILabel[] SortTypeText;
	public void Touched_SortType(GameObject sorttype)
	{


		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		
		// Only the name's first character is read, so an entry whose name starts with "3" picks
		// Attack; a non-digit first character makes Convert.ToInt32 throw.
		int sortType = Convert.ToInt32(sorttype.name.Substring(0, 1));

		switch (sortType)
		{
			case 1: // default
				transform.root.BroadcastMessage("CurrentSortTypeIs", UI.EnabledSortType.Default);
				break;
			case 2: // level
				transform.root.BroadcastMessage("CurrentSortTypeIs", UI.EnabledSortType.Level);
				break;
			case 3: // attack
				transform.root.BroadcastMessage("CurrentSortTypeIs", UI.EnabledSortType.Attack);
				break;
			case 4: // hp
				transform.root.BroadcastMessage("CurrentSortTypeIs", UI.EnabledSortType.HP);
				break;
			case 5: // grade
				transform.root.BroadcastMessage("CurrentSortTypeIs", UI.EnabledSortType.Grade);
				break;
			case 6: // job
				transform.root.BroadcastMessage("CurrentSortTypeIs", UI.EnabledSortType.Job);
				break;
			case 7: // bonusmp
				transform.root.BroadcastMessage("CurrentSortTypeIs", UI.EnabledSortType.BonusMP);
				break;
			case 8: // attribute
				transform.root.BroadcastMessage("CurrentSortTypeIs", UI.EnabledSortType.Attribute);
				break;
			// Numbers 0 and 9 send no sort type, yet the label is still copied and the popup
			// closed.
			default:
				break;
		}

		// The clicked entry needs a child named "Label" holding a UILabel.
		PrintSortButtonText(sorttype.transform.Find("Label").GetComponent<UILabel>().text);

		gameObject.SetActive(false);
	}

	void PrintSortButtonText(string sortLabel)
	{
		transform.root.BroadcastMessage("SortButtonTextIs", sortLabel);
	}
}
