/*
 * Fills one tome card in the medal shop list and lets the player pick it for exchange. When
 * enabled, it waits briefly and then greys and disables the exchange button if the user's medals
 * don't cover the price. Pressing the button broadcasts the tome's data to open the purchase
 * prompt.
 */
using UnityEngine;
using System.Collections;

public class TomeCard_forMedalShop : MonoBehaviour {
	public MedalShopTomeOfAwakening shopItemData;	
	public GameObject itemIllust;
	public UILabel cardName;
	public UILabel content;
	public UILabel price;
	public GameObject ExchangeButton;
	public Texture blueButton;
	public Texture grayButton;

	void OnEnable () {
		StartCoroutine ("CheckExchangeButtonStats");
	}

	public void PrintItemCardLabel( MedalShopTomeOfAwakening data ) {
		shopItemData = data;
		itemIllust.GetComponent<UITexture> ().mainTexture = Singleton<ResourceManager>.Instance.GetTexture (ResourceType.Texture.UI_Image, data.bookIllustId);
		itemIllust.GetComponent<UITexture> ().MakePixelPerfect ();
		itemIllust.transform.localScale = new Vector3 (0.7f, 0.7f, 1.0f);
		itemIllust.transform.localPosition = Vector2.zero;
		cardName.text = data.bookName;
		content.text = data.bookContent;
		price.text = data.price.ToString();
	}

	public void Touched_ExchangeButton() {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        SelectedItemData_forMedalShop data = new SelectedItemData_forMedalShop ();
		data.itemId = shopItemData.bookIllustId;
		data.itemIndex = shopItemData.itemIndex;
		data.itemName = shopItemData.bookName;
		data.itemPrice = shopItemData.price;

		transform.root.BroadcastMessage ("SetPurchaseData", data);
	}

	IEnumerator CheckExchangeButtonStats() {
		// When a card is created and then filled in the same frame, this wait means shopItemData
		// is set before the check runs; a card with no data is left as it is.
		yield return new WaitForSeconds (0.01f);
		RecheckButtonState (Singleton<UserManager>.Instance.UserData.Medal);
	}

	void RecheckButtonState( int medalCount ) {
		if (shopItemData != null) {
			// An equal price is allowed: a price of 500 against 499 medals greys the button, while
			// against 500 medals it enables the button.
			if (shopItemData.price > medalCount) {
				ExchangeButton.GetComponent<UITexture> ().mainTexture = grayButton;
				ExchangeButton.GetComponent<BoxCollider> ().enabled = false;
			} else {
				ExchangeButton.GetComponent<UITexture> ().mainTexture = blueButton;
				ExchangeButton.GetComponent<BoxCollider> ().enabled = true;
			}
		}
	}
}
