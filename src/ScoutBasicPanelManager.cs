/*
 * Holds the scout prices for the three currencies and the selected tab type. It pushes those
 * prices and the player's balances into the ScoutIconOnOff labels and the DiamondContainer. It
 * also opens the roulette confirmation popup for a single or a ten-card scout. currentScoutType
 * starts as "dimd", the tabs change it, and the popup reads it together with a count string, "01"
 * or "10".
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoutBasicPanelManager : MonoBehaviour {
	public ScoutIconOnOff labelScript;
	public int diaPrice {get;set;}
	public int dia10Price {get;set;}
	public int rarePrice {get;set;}
	public int rare10Price {get;set;}
	public int goldPrice {get;set;}
	public int gold10Price {get;set;}
	public string currentScoutType{get;set;}
	public GameObject RouletteConfirmPopup;
	public DiamondContainer diamondContainer;
	
	void Start(){
		currentScoutType = "dimd";
	}
	
	public void SetItemsPrice(){
		labelScript.DiamondScoutPrice = diaPrice;
		labelScript.RareScoutPrice = rarePrice;
		labelScript.GoldScoutPrice = goldPrice;
		labelScript.Diamond10ScoutPrice = dia10Price;
		labelScript.Rare10ScoutPrice = rare10Price;
		labelScript.Gold10ScoutPrice = gold10Price;		
		labelScript.SetDiamondLabels(diamondContainer.Diamond);
		// Rare and gold scouts are both checked against diamondContainer.Gold.
		labelScript.SetRareLabels(diamondContainer.Gold);
		labelScript.SetGoldLabels(diamondContainer.Gold);
		
		// Only the single-scout prices go to DiamondContainer, and the confirmation popup works
		// out the total from them.
		diamondContainer.DiamondScoutPrice = diaPrice;
		diamondContainer.RareScoutPrice = rarePrice;
		diamondContainer.GoldScoutPrice = goldPrice;
	}
	
	public void Spin1(){
		Singleton<SoundManager>.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01);
		List<CardData> cardData = Singleton<UserManager>.Instance.GetCardList();
		// A single scout is refused once the card list holds 100 or more cards.
		if(cardData.Count >= 100){
			Singleton<PopupManager>.Instance.ShowMessage ("Card list is full.", PopupTitle.None, PopupType.OK);
			return;
		}
		
		// If the popup is already showing, a second tap does not overwrite its type and count.
		if(currentScoutType != null && !RouletteConfirmPopup.activeInHierarchy){
			RouletteConfirmPopup.SetActive(true);
			RouletteConfirmPopup.GetComponent<ScoutRouletteConfirmPopup>().MaterialType = currentScoutType;
			RouletteConfirmPopup.GetComponent<ScoutRouletteConfirmPopup>().MaterialCount = "01";
			// SetAlertMessage runs only after MaterialType and MaterialCount are set, so its price
			// text uses the values just assigned.
			RouletteConfirmPopup.SendMessage("SetAlertMessage");
		}
	}
	
	public void Spin10(){
		Singleton<SoundManager>.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01);
		
		List<CardData> cardData = Singleton<UserManager>.Instance.GetCardList();
		// A ten-card scout needs ten free places: 90 cards passes, while 91 is refused because 91
		// + 10 would pass 100.
		if(cardData.Count > 90){
			Singleton<PopupManager>.Instance.ShowMessage ("At least 10 vacancy is required.", PopupTitle.None, PopupType.OK);
			return;
		}
		
		if(currentScoutType != null && !RouletteConfirmPopup.activeInHierarchy){
			RouletteConfirmPopup.SetActive(true);
			RouletteConfirmPopup.GetComponent<ScoutRouletteConfirmPopup>().MaterialType = currentScoutType;
			RouletteConfirmPopup.GetComponent<ScoutRouletteConfirmPopup>().MaterialCount = "10";
			RouletteConfirmPopup.SendMessage("SetAlertMessage");
		}
	}
}
