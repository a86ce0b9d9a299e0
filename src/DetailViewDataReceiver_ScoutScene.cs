/*
 * Opens the card detail panel with a card's data and closes it again when the back button is
 * pressed.
 */
using UnityEngine;

public class DetailViewDataReceiver_ScoutScene : MonoBehaviour {
	
	public GameObject DetailViewPanel;
	
	public void SetDetailInformationData_card(CardDetailInformation data){
		
		DetailViewPanel.SetActive(true);
		// The panel counts as active only if its parents are active too; otherwise no data is sent
		// to it.
		if(DetailViewPanel.activeInHierarchy){
			DetailViewPanel.SendMessage("DetailInformationIs",data);
		}
	}
	public void Touched_BackButton(){
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		if(DetailViewPanel.activeInHierarchy){
			DetailViewPanel.SetActive(false);
		}
	}
}
