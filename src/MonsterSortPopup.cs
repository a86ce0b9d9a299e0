/*
 * Maps the touched option's GameObject name to a sort type and sends it to the parent. It copies
 * that name into the sort label and hides the popup.
 */
using UnityEngine;

public class MonsterSortPopup : MonoBehaviour
{
	public UILabel SortTypeText;
	public GameObject monsterCamera;
	
	public void Touched_SortType (GameObject sorttype)
	{
		Singleton<SoundManager>.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01);
		
		// Matching is by exact object name; an unmatched name still updates the label and closes
		// the popup, but sends no sort type.
		if (sorttype.name == "Sort by Class")
		{
			transform.parent.SendMessage ("CurrentSortTypeIs", UI.EnabledSortType.Grade);
		}
		else if (sorttype.name == "Sort by Attack")
		{
			transform.parent.SendMessage ("CurrentSortTypeIs", UI.EnabledSortType.Attack);
		}
		else if (sorttype.name == "Sort by HP")
		{
			transform.parent.SendMessage ("CurrentSortTypeIs", UI.EnabledSortType.HP);
		}
		else if (sorttype.name == "Sort by Attribute")
		{
			transform.parent.SendMessage ("CurrentSortTypeIs", UI.EnabledSortType.Attribute);
		}
		else if (sorttype.name == "Sort by Size")
		{
			transform.parent.SendMessage ("CurrentSortTypeIs", UI.EnabledSortType.size);
		}
		
		PrintSortButtonText (sorttype.name);
		this.gameObject.SetActive (false);
	}
	
	private void PrintSortButtonText (string text)
	{
		SortTypeText.text = text;
	}
	
}
