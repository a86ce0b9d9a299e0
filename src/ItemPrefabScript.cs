/*
 * Fills one item card from its data and, when its Use button is tapped, broadcasts a request for
 * the list of cards the item can be used on, keyed by the item's unique id.
 */
using UnityEngine;

public class ItemPrefabScript : MonoBehaviour {

	ItemDataWithObj Data;

	public UITexture itemIllust;
	public UILabel itemName;
	public UILabel itemDetail;
	public UILabel itemCount;

	public GameObject useButton;

	public void PrintItemLabel(ItemDataWithObj data){

		// Keeps the same object the list holds, so the change below is visible to ItemListManager
		// too.
		Data = data;

		// An empty stack can never show the Use button.
		if(data.count == 0){data.usableItem = false;}

		// The texture is looked up by illust id, and MakePixelPerfect sizes the widget to it.
		itemIllust.mainTexture 
			= ResourceManager.Instance.GetTexture (ResourceType.Texture.UI_Image, Data.itemIllustId);
		itemIllust.MakePixelPerfect ();

		itemName.text = Data.itemName;
		itemDetail.text = Data.itemDocument;

		itemCount.text = "x " + Data.count;


		// The button is only ever turned on here, so it stays hidden unless the prefab enables it.
		if(data.usableItem)
		{ useButton.SetActive (true); }

	}

	public void TouchedUseButton(){

		SoundManager.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01);

		this.transform.root.BroadcastMessage (MessageID.ItemListSceneMsg.RequestTargetListData.ToString(), Data.itemUniqueId);
	}


}
