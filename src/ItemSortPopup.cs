/*
 * Turns a tap on a sort button into a sort-type broadcast, copies that button's label text to the
 * sort display and closes the popup.
 */
using UnityEngine;

public class ItemSortPopup : MonoBehaviour {

	public UILabel SortTypeText;

	public void Touched_SortType (GameObject sorttype){
		
		SoundManager.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01);

		// Matching is by GameObject name. The enhanceStone button maps to the stone sort type, and
		// an unknown name broadcasts nothing but still copies the label and closes.
		if (sorttype.name == "enhanceStone") {
			this.transform.root.BroadcastMessage ("CurrentSortTypeIs", UI.itemSortType.stone);
			} 
		else if (sorttype.name == "attribute") {
			this.transform.root.BroadcastMessage ("CurrentSortTypeIs", UI.itemSortType.attribute);
						} 
		else if (sorttype.name == "tomes") {
			this.transform.root.BroadcastMessage ("CurrentSortTypeIs", UI.itemSortType.tomes);
				}

		// The tapped button must have a child named Label with a UILabel.
		PrintSortButtonText (sorttype.transform.Find ("Label").GetComponent<UILabel> ().text);
		this.gameObject.SetActive (false);
		}

	void PrintSortButtonText(string text){

		SortTypeText.text = text;
	}


}
