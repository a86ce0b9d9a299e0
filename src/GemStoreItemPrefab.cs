/*
 * One store card. PrintLabel fills the image, price, count and a HOT or NEW tag from an item, and
 * a click starts a purchase. Normal items go through the first-purchase bonus popup when the user
 * has never bought, and monthly cards through a yes/no confirmation. Both paths end by
 * broadcasting RequestPurchaseItem with the item.
 */
using UnityEngine;

public class GemStoreItemPrefab : MonoBehaviour {

	storeItem Data;						//ショップリストデータ

	public GemStoreManager GemStoreManager;

	public GameObject bonusTag;			//値段下の「Bonus {0} gems!」
	public UITexture itemImage;
	public GameObject itemNormalCount;
	public UILabel itemPrice;			//リスト下の値段
	public GameObject hotTag;			//タグのHOT!
	public GameObject newTag;			//タグのNEW

	

	public void PrintLabel (storeItem data) {

		Data = data;

		//アイテムデータ読み込み
		itemImage.mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, data.Image);
		itemPrice.text = Data.Price.ToString();
		itemNormalCount.GetComponent<UILabel>().text = Data.Count.ToString();

		// Tags are only switched on here, so any other tag value leaves both tags as the prefab
		// has them.
		switch(Data.tag)
		{
		case GemStoreGoodsTag.HotTag:
			hotTag.SetActive(true);
			break;
		case GemStoreGoodsTag.NewTag:
			newTag.SetActive(true);
			break;
		}
	}

	void OnClick()
	{
		switch (Data.ItemType)
		{
			case storeItem.StoreItemType.Normal:
				// A BuyCount of zero means no earlier purchase, so the bonus popup opens first and
				// Purchase becomes its purchase-button callback.
				if(Singleton<UserManager>.Instance.UserData.BuyCount == 0)
				{
					GemStoreManager.ShowFirstBonusPopup(()=>
					{
						Purchase();
					});
				}
				else
				{
					Purchase();
				}
                break;
            case storeItem.StoreItemType.MonthlyCard:
				var yesOrNo = "Buy a Rewards Card and get 320 Gems! You'll also get to collect 130 Gems daily for 30 days!";
				Singleton<PopupManager>.Instance.ShowMessage(yesOrNo, PopupTitle.Inbox, PopupType.YesOrNo, yes =>
				{
					if (yes)
						Purchase();
				});
                break;
        }
	}

	void Purchase()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		transform.root.BroadcastMessage("RequestPurchaseItem", Data);
	}

	void currentGemCountIs()
	{
	}
}
