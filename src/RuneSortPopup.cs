/*
 * Maps the tapped sort button to a sort type on the parent's RuneCardManagement, writes the
 * button's name into the sort label and closes the popup.
 */
using UnityEngine;

public class RuneSortPopup : MonoBehaviour {
	public UILabel SortTypeText;
	
	public void Touched_SortType(GameObject sorttype){
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		
		// A name that matches none of the three still updates the label and closes the popup, but
		// leaves the sort type as it was.
		if(sorttype.name == "Name order")
		{
			transform.parent.GetComponent<RuneCardManagement>().CurrentSortTypeIs(UI.EnabledSortType.name);
		}
		else if(sorttype.name == "Sort by Rune grade (Highest)")
		{
			transform.parent.GetComponent<RuneCardManagement>().CurrentSortTypeIs(UI.EnabledSortType.powerDsc);
		}
		else if(sorttype.name == "Sort by Rune grade (Lowest)")
		{
			transform.parent.GetComponent<RuneCardManagement>().CurrentSortTypeIs(UI.EnabledSortType.powerAsc);	
		}
		
		PrintSortButtonText(sorttype.name);
		gameObject.SetActive(false);
	}
	
	private void PrintSortButtonText(string text){
		SortTypeText.text = text;
		return;
	}
}
