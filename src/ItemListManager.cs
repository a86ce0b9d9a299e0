/*
 * Builds and orders the item card list. ItemDataListIs destroys the old card objects, converts the
 * data, drops items with no count, creates one card per item and then sorts and lays them out
 * using the sort type saved in PlayerPrefs. Each ItemDataWithObj pairs the item fields with its
 * card GameObject, so sorting the list reorders the cards when positions are reapplied.
 */
using UnityEngine;
using System.Collections.Generic;


public class ItemListManager : MonoBehaviour {

	
	/// <summary>
	/// Each entry owns its card GameObject; the list and the objects are replaced together.
	/// </summary>
	List<ItemDataWithObj> itemListWithObject = new List<ItemDataWithObj>();
	
	public GameObject itemListPanel;
	public GameObject itemCardPrefab;
	public GameObject SortPopup;
	
	public GameObject itemListScrollView;
	
	bool DataIsManipulated = false;

	UI.itemSortType currentSortType;
	
	public UIScrollBar scrollbar;
	public GameObject forUImodify;
	public UILabel SortText;

	// Use this for initialization
	void Start () {
		
		// This object is destroyed as soon as the scene starts.
		Destroy (forUImodify);
		
	}
	
	public void ItemDataListIs(List<ItemData> data){
		
		// Old cards must be destroyed before the list is replaced, or their objects would be lost
		// from the list while still in the scene.
		garbageCardDestroy ();
		itemListWithObject = ChangeDataType(data);
		zeroCountDestroyer();
		cardGenerator ();

	}
	
	/// <summary>
	/// Copies every field into a new ItemDataWithObj; obj stays null until cardGenerator fills it.
	/// </summary>
	private List<ItemDataWithObj> ChangeDataType(List<ItemData> data){
		
		List<ItemDataWithObj> temp = new List<ItemDataWithObj>();
		
		for(int i = 0 ; i < data.Count ; i++){
			
			temp.Add (new ItemDataWithObj {itemName = data[i].itemName, itemDocument = data[i].itemDocument,
				itemIllustId = data[i].itemIllustId, itemUniqueId = data[i].itemUniqueId, 
				itemAttribute = data[i].itemAttribute, usableItem = data[i].usableItem, count = data[i].count});

		}
		return temp;
	}
	
	private void garbageCardDestroy(){
		
		if(itemListWithObject.Count > 0){
			
			for(int j = 0 ; j < itemListWithObject.Count; j++){
				
				Destroy(itemListWithObject[j].obj);
				
			}

			itemListWithObject.Clear();
			
		}
	}
	
	private void zeroCountDestroyer(){
		

		// The index only advances when nothing is removed, so consecutive zero-count entries are
		// all dropped.
		for(int i = 0 ; i < itemListWithObject.Count;){
			
			if(itemListWithObject[i].count <= 0){
				
				itemListWithObject.RemoveAt(i);
				
			}else
				i++;
			
		}

		
	}
	
	private void cardGenerator(){
		
		for(int i = 0 ; i < itemListWithObject.Count; i++){
			
			// Each card is parented to the scroll view at unit scale and origin, then gets its
			// data through PrintItemLabel.
			itemListWithObject[i].obj = Instantiate(itemCardPrefab) as GameObject;
			
			GameObject cardObject = itemListWithObject[i].obj;
			cardObject.transform.parent = itemListScrollView.transform;
			cardObject.transform.localScale = Vector3.one;	
			cardObject.transform.localPosition = new Vector3(0,0,0);
			
			cardObject.SendMessage("PrintItemLabel", itemListWithObject[i]);

		}
		
		// The saved sort type persists between sessions, and stone is stored when none exists.
		// Enum.Parse throws if the saved text is not a UI.itemSortType name.
		if (PlayerPrefs.HasKey("ItemListSortType") ) {
			
			string currentSortTypeval = PlayerPrefs.GetString("ItemListSortType" );
			currentSortType = (UI.itemSortType)System.Enum.Parse (typeof( UI.itemSortType) , currentSortTypeval);
		} else {
			PlayerPrefs.SetString("ItemListSortType" , UI.itemSortType.stone.ToString());
			currentSortType = UI.itemSortType.stone;

		}

		SetSortButtonText (currentSortType.ToString());
		// Applies the sort and lays the cards out.
		CurrentSortTypeIs (currentSortType);
	}
	
	
	/// <summary>
	/// Collider toggling and the ChangeLabel message go to children only, while MyCardCountIs and
	/// ChangeLabel go to the whole root.
	/// </summary>
	private void ChangeCardPosition(){
		
		this.BroadcastMessage ("colliderOnOff",false,SendMessageOptions.DontRequireReceiver);
		
		for (int x = 0 ; x < itemListWithObject.Count ; x++) {
			
			// Cards stack downward 170 units apart, so index 3 sits at y = -510.
			itemListWithObject[x].obj.transform.localPosition = new Vector3(0, (x * -170), 0);
			
			// Nudging the scrollbar up and back leaves its value unchanged but marks it as changed
			// for NGUI.
			scrollbar.value += 0.001f;
			scrollbar.value -= 0.001f;
		}	

		this.transform.root.BroadcastMessage ("MyCardCountIs", itemListWithObject.Count);
		
		
		//reset label
		this.transform.root.BroadcastMessage ("ChangeLabel",
		                                      1,SendMessageOptions.DontRequireReceiver);
		
		this.BroadcastMessage ("colliderOnOff",true,SendMessageOptions.DontRequireReceiver);
	}



	/// <summary>
	/// Maps the enum names to display text; any other string is shown unchanged.
	/// </summary>
	void SetSortButtonText(string text){
		if (text.Equals ("tomes")) {
			text = "Sort by Tomes of Awakening";
		}

		if (text.Equals ("stone")) {
			text = "Sort by Enhance Stones";
		}

		if (text.Equals ("attribute")) {
			text = "Sort by Attribute";
		}

		SortText.text = text;
	}

	/// <summary>
	/// Saves the choice, then sorts in place. stone sorts by illust id string, and attribute sorts
	/// by enum value. tomes negates the bool comparison so usable items come first
	/// (true.CompareTo(false) is 1, so the negated result is -1). List.Sort is not stable, so equal
	/// keys may change order.
	/// </summary>
	public void CurrentSortTypeIs(UI.itemSortType sorttype){
				currentSortType = sorttype;
		
		PlayerPrefs.SetString("ItemListSortType", currentSortType.ToString());
		
		switch(sorttype){
				case UI.itemSortType.stone:
				itemListWithObject.Sort(
					(ItemDataWithObj item1, ItemDataWithObj item2) => item1.itemIllustId.CompareTo(item2.itemIllustId));
				break;
			
			case UI.itemSortType.attribute:
				itemListWithObject.Sort(
				(ItemDataWithObj item1, ItemDataWithObj item2) => item1.itemAttribute.CompareTo(item2.itemAttribute));
				break;

			case UI.itemSortType.tomes:
				itemListWithObject.Sort(
					(ItemDataWithObj rune1, ItemDataWithObj rune2) => -1 * rune1.usableItem.CompareTo(rune2.usableItem));
				break;

			}

		ChangeCardPosition ();

	}
	
	
	public void DataManipulated(){
		
		DataIsManipulated = true;
	}
	
	
	/// <summary>
	/// Only activates the popup; ItemSortPopup hides it again after a choice.
	/// </summary>
	public void OpenSortPopup(){
		
		SoundManager.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01);

		if(!SortPopup.activeInHierarchy)
			SortPopup.SetActive(true);
		
	}
}


/// <summary>
/// Item data plus the card GameObject created for it.
/// </summary>
public class ItemDataWithObj : ItemData{
	
	public GameObject obj;
}
