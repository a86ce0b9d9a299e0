/*
 * Runs the hero-list sell button as a two-mode control. The first tap enters sell mode; once
 * serials are added by message, the next tap checks that enough cards remain, opens the sell popup
 * and requests the price. SetCardsPrice stores the price, which HeroSellPopup reads through Price.
 * Cancel or ResetState leave sell mode, clear the selection and restart the card-count check.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class SellFunction_heroList : MonoBehaviour {

	public Texture yellowButton;
	public Texture grayButton;

	public GameObject TopContainer;
	public UILabel MyCardLabel1;
	public UILabel MyCardLabel2;

	public GameObject CancelButton;

	public UILabel label;

	public Shader normal;
	public Shader grayscale;

	/// <summary>
	/// Serials currently selected for sale; the same list object is sent to the popups.
	/// </summary>
	List<string> SellArray = new List<string>();

	public GameObject sellPopup;

	int price;
	int cardCount;

	public int Price{
		get {
			return price;}
	}

	void Start(){

		RemainCardCountCheck ();
	}

	private void RemainCardCountCheck(){
		this.StartCoroutine ("CardCountCheck");
	}

	/// <summary>
	/// Polls once per frame until the current scene is HeroListManagement, then checks once and
	/// stops. In any other scene it keeps polling.
	/// </summary>
	IEnumerator CardCountCheck(){

		while(true){
			yield return null;

			if(SceneManager.Instance.CurrentSceneName == "HeroListManagement"){

				List<CardData> tempList = UserManager.Instance.GetCardList();
				
				cardCount = tempList.Count;
				
				// With five cards or fewer the button is grayed and its collider disabled, so sell
				// mode cannot start.
				if(cardCount <= 5){
					GetComponent<UITexture>().mainTexture = grayButton;
					this.GetComponent<BoxCollider>().enabled = false;
				}
				break;

			}

		}
	}


	public void Touched_SellButton(){

		SoundManager.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01);

		// With nothing selected the tap enters sell mode; tapping again before selecting anything
		// repeats this same setup.
		if(SellArray.Count == 0){

			MyCardLabel1.alpha = 0f;
			MyCardLabel2.alpha = 0f;
			TopContainer.transform.localPosition = new Vector2 (-134f, 0f);
			CancelButton.SetActive (true);
			GetComponent<UITexture>().shader = grayscale;
			
			label.text = "OK";
			
			this.transform.root.BroadcastMessage ("SellModeOn");

			GetComponent<UITexture>().mainTexture = yellowButton;
			
			label.color = Color.gray;
		}
		
		else if(SellArray.Count > 0){

			// At least five cards must remain. Example: 8 owned with 4 selected leaves 4, which is
			// refused; 3 selected leaves 5, which is allowed.
			if(SceneManager.Instance.CurrentSceneName == "HeroListManagement"
			   && (UserManager.Instance.GetCardList().Count - SellArray.Count) < 5){
				PopupManager.Instance.ShowMessage("At least five card is required.",PopupTitle.None,PopupType.OK, null);
				return;
			}


			this.transform.root.BroadcastMessage("SellListIs",SellArray,SendMessageOptions.DontRequireReceiver);
			sellPopup.SetActive(true);
			// The price request goes out after the popup is activated, so the popup is active when
			// SetCardsPrice triggers OpenSellConfirmPopup.
			this.transform.root.BroadcastMessage(MessageID.MonsterCardManagementMsg.RequestCardsPrice.ToString(),SellArray);
			
		}


	}

	private void SetCardsPrice(int price){

		// Stored before the broadcast because the confirm popup reads Price while handling it.
		this.price = price;
		this.transform.root.BroadcastMessage ("OpenSellConfirmPopup", SellArray,SendMessageOptions.DontRequireReceiver);

	}

	public void Touched_CancelButton(){

		SoundManager.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01);

		MyCardLabel1.alpha = 1f;
		MyCardLabel2.alpha = 1f;
		TopContainer.transform.localPosition = Vector2.zero;

		if (CancelButton.activeInHierarchy)
						CancelButton.SetActive (false);

		SellArray.Clear ();
		GetComponent<UITexture>().shader = normal;

		this.transform.root.BroadcastMessage ("SellModeOff");

		label.text = "Sell";

		label.color = Color.white;

		// Restarts the count check so the button is grayed again if too few cards are left.
		if(SceneManager.Instance.CurrentSceneName == "HeroListManagement")
			RemainCardCountCheck ();


	}

	/// <summary>
	/// Selecting any card turns the button back to normal shading, yellow texture and white text.
	/// </summary>
	private void AddSellArray(string serial){

		SellArray.Add (serial);
		GetComponent<UITexture>().shader = normal;
		GetComponent<UITexture>().mainTexture = yellowButton;
		label.color = Color.white;

	}

	private void minusSellArray(string serial){

		// Removes one occurrence; when nothing is left selected, the button returns to gray.
		SellArray.Remove (serial);

		if (SellArray.Count == 0) {

			GetComponent<UITexture>().shader = grayscale;
			label.color = Color.gray;
				}
	}

	/// <summary>
	/// Entry point for the scene-wide ResetState broadcast.
	/// </summary>
	public void ResetState(){

		//reset

		Touched_CancelButton ();

	}


}
