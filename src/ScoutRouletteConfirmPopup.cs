/*
 * Sits between the spin buttons and the roulette request. It builds the "Spend N ..." text from
 * the type and count that ScoutBasicPanelManager set and the single prices in DiamondContainer. On
 * confirm, it maps the type and count to a TryRoulette value, broadcasts it from the root, and
 * then closes.
 */
using UnityEngine;
using System;

public class ScoutRouletteConfirmPopup : MonoBehaviour {
	public UILabel message;
	public DiamondContainer goldbox;
	
	public string MaterialType{get;set;}	//dimd, rare or gold
	public string MaterialCount{get;set;}	//01 or 10
	
	public void SetAlertMessage()
	{
		// No text is written until both the type and the count are set.
		if (MaterialType == null || MaterialCount == null) {
			return;
		}

		int materialPrice = 0;
		// A ten-gem scout costs nine singles, so a single at 50 gives 10 * 50 - 50 = 450. Rare and
		// gold scouts cost count times the single price, so 10 * 100 = 1000.
		if(MaterialType == "dimd" && Convert.ToInt32(MaterialCount) > 1){
			materialPrice = Convert.ToInt32(MaterialCount) * goldbox.DiamondScoutPrice - goldbox.DiamondScoutPrice;
		}else if(MaterialType == "dimd" && Convert.ToInt32(MaterialCount) == 1){
			materialPrice = Convert.ToInt32(MaterialCount) * goldbox.DiamondScoutPrice;
		}else if(MaterialType == "rare"){
			materialPrice = Convert.ToInt32(MaterialCount) * goldbox.RareScoutPrice;
		}else{
			materialPrice = Convert.ToInt32(MaterialCount) * goldbox.GoldScoutPrice;
		}
		
		string diaExp = string.Empty;
		if(MaterialType == "dimd"){
			diaExp = " Gems hire?";
		}else{
			diaExp = " Gold to hire?";
		}
		if(materialPrice != 0){
			message.text = "Spend " + materialPrice + diaExp;		
		}else{
			message.text = "Spend "+ materialPrice + diaExp;			
		}     
	}
	
	public void Touched_ConfirmButton(){
		Singleton<SoundManager>.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01);
		
		// Any unmatched type or count falls back to Diamond_01.
		UI_RequestParameter.TryRoulette result = UI_RequestParameter.TryRoulette.Diamond_01;
		if(MaterialType == "dimd"){
			if(MaterialCount == "01"){
				result = UI_RequestParameter.TryRoulette.Diamond_01;
			}else if(MaterialCount == "10"){
				result = UI_RequestParameter.TryRoulette.Diamond_10;
			}
		}else if(MaterialType == "rare"){
			if(MaterialCount == "01"){
				result = UI_RequestParameter.TryRoulette.Rare_01;
			}else if(MaterialCount == "10"){
				result = UI_RequestParameter.TryRoulette.Rare_10;
			}
		}else if(MaterialType == "gold"){
			if(MaterialCount == "01"){
				result = UI_RequestParameter.TryRoulette.Gold_01;
			}else if(MaterialCount == "10"){
				result = UI_RequestParameter.TryRoulette.Gold_10;
			}
		}
		
		transform.root.BroadcastMessage(MessageID.ScoutSceneMsg.RequestRouletteConfirmed.ToString(), result);
		// ClosePopup is handled by another component on this object.
		gameObject.SendMessage("ClosePopup");
	}
}
