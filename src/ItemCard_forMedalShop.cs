/*
 * Shows one upgrade-stone item in the medal shop. It follows the same pattern as the hero card:
 * the item data sets the labels, a delayed check grays out the exchange button when the price is
 * above the user's medals, and a press broadcasts a purchase record of type UpgradeStone to the
 * root hierarchy.
 */
using UnityEngine;
using System.Collections;

public class ItemCard_forMedalShop : MonoBehaviour
{
	public MedalShopEnhanceItem shopItemData;

	public GameObject itemIllust;
	public UILabel cardName;
	public UILabel content;
	public UILabel price;
	public GameObject ExchangeButton;
	
	public Texture blueButton;
	public Texture grayButton;

	void OnEnable()
	{
		StartCoroutine("CheckExchangeButtonStats");
	}


	public void PrintItemCardLabel(MedalShopEnhanceItem data)
	{
		shopItemData = data;
		itemIllust.GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, data.itemIllustId);
		// MakePixelPerfect resizes the texture to its native size first, so the 0.8 scale that
		// follows shrinks it from that size.
		itemIllust.GetComponent<UITexture>().MakePixelPerfect();
		itemIllust.transform.localScale = new Vector3(0.8f, 0.8f, 1);
		itemIllust.transform.localPosition = Vector2.zero;
		
		cardName.text = data.itemName;
		content.text = data.itemContent;
		price.text = data.price.ToString();
	}
	
	public void Touched_ExchangeButton()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		SelectedItemData_forMedalShop buyingItemData = new SelectedItemData_forMedalShop();
		buyingItemData.itemId = shopItemData.itemIllustId;
		buyingItemData.itemIndex = shopItemData.itemIndex;
		buyingItemData.itemName = shopItemData.itemName;
		buyingItemData.itemPrice = shopItemData.price;
		buyingItemData.itemType = MedalShopData.ItemType.UpgradeStone;
		
		// The record carries the illustration id as its item id, together with index, name and
		// price.
		transform.root.BroadcastMessage("SetPurchaseData", buyingItemData);	
	}
	
	/// <summary>
	/// The 0.01 s wait lets PrintItemCardLabel set shopItemData after OnEnable has already run.
	/// </summary>
	IEnumerator CheckExchangeButtonStats()
	{
		yield return new WaitForSeconds(0.01f);
		RecheckButtonState(Singleton<UserManager>.Instance.UserData.Medal);
	}
	
	/// <summary>
	/// Reached from the coroutine above and from MedalBox's broadcast. If the price is above
	/// medalCount, the button turns gray and its collider is off; otherwise it is blue and
	/// clickable. With no data nothing changes.
	/// </summary>
	void RecheckButtonState(int medalCount)
	{
		if(shopItemData != null)
		{
			if(shopItemData.price > medalCount)
			{
				ExchangeButton.GetComponent<UITexture>().mainTexture = grayButton;
				ExchangeButton.GetComponent<BoxCollider>().enabled = false;
			}
			else
			{
				ExchangeButton.GetComponent<UITexture>().mainTexture = blueButton;
				ExchangeButton.GetComponent<BoxCollider>().enabled = true;
			}
		}
	}
}
