/*
 * Shows one hero card in the medal shop and controls its exchange button. A short delay after
 * enabling, it grays out and disables the button when the card's price is above the user's medal
 * count. MedalBox can also trigger this check by broadcasting RecheckButtonState. A press sends
 * the card as a purchase record to every object under the root through SetPurchaseData.
 */
using UnityEngine;
using System.Collections;

public class HeroCard_forMedalShop : MonoBehaviour
{
	public UITexture cardIllust;
	public UILabel cardName;
	public UILabel attribute;
	public UILabel maxHp;
	public UILabel maxAttack;
	public UILabel growthType;
	public UILabel multipleAttack;
	public UILabel price;
	public BoxCollider exchangeButtonCollider;

	public MedalShopCharacterCard medalCardData;

	public Texture blueButton;
	public Texture grayButton;

	void OnEnable()
	{		
		StartCoroutine("CheckExchangeButtonStats");
	}

	public void PrintCardLabel(MedalShopCharacterCard data)
	{
		medalCardData = data;

		cardIllust.mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.CardIllustration, data.cardIllustId);

		cardName.text = data.cardName;
		attribute.text = data.attribute.ToString();
		maxHp.text = data.MaxHp.ToString();
		maxAttack.text = data.MaxAttack.ToString();
		// Shows only the first character of the growth type's enum name.
		growthType.text = data.growthType.ToString().Substring(0,1);
		multipleAttack.text = data.multipleAttack.ToString();
		price.text = data.price.ToString();
	}

	public void Touched_ExchangeButton()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		SelectedItemData_forMedalShop buyingItemData = new SelectedItemData_forMedalShop();
		buyingItemData.itemId = medalCardData.cardIllustId;
		buyingItemData.itemIndex = medalCardData.itemIndex;
		buyingItemData.itemName = medalCardData.cardName;
		buyingItemData.itemPrice = medalCardData.price;
		buyingItemData.itemType = MedalShopData.ItemType.HeroCard;

		// Whichever component under this root handles SetPurchaseData receives the record; this
		// card does not handle the purchase itself.
		transform.root.BroadcastMessage("SetPurchaseData", buyingItemData);
	}
	
	/// <summary>
	/// The short wait gives the creator time to call PrintCardLabel after Instantiate has already
	/// run OnEnable.
	/// </summary>
	IEnumerator CheckExchangeButtonStats()
	{
		yield return new WaitForSeconds(0.01f);

		RecheckButtonState(Singleton<UserManager>.Instance.UserData.Medal);
	}

	/// <summary>
	/// A price equal to the medal count still enables the button. For example, a price of 100
	/// against 99 medals turns the button gray and turns off its collider. With no card data the
	/// button is left unchanged.
	/// </summary>
	void RecheckButtonState(int medalCount)
	{
		if(medalCardData != null)
		{
			if(medalCardData.price > medalCount)
			{
				exchangeButtonCollider.gameObject.GetComponent<UITexture>().mainTexture = grayButton;
				exchangeButtonCollider.enabled = false;
			}
			else
			{
				exchangeButtonCollider.gameObject.GetComponent<UITexture>().mainTexture = blueButton;
				exchangeButtonCollider.enabled = true;
			}
		}
	}
}
