/*
 * Drives the scout panel's tabs and price buttons. A diamond, rare or gold tab shows its own case,
 * slides the icon case with iTween, and writes "dimd", "rare" or "gold" to the parent's
 * ScoutBasicPanelManager, while the medal tab loads another scene. ScoutBasicPanelManager sets the
 * six price properties and then calls the three Set...Labels methods. These write the price and
 * saving texts and disable and grey out the buttons the balance cannot pay for.
 */
using UnityEngine;
using System.Collections;

public class ScoutIconOnOff : MonoBehaviour {

	public int DiamondScoutPrice{get;set;}
	public int RareScoutPrice{get;set;}
	public int GoldScoutPrice{get;set;}
	public int Diamond10ScoutPrice{get;set;}
	public int Rare10ScoutPrice{get;set;}
	public int Gold10ScoutPrice{get;set;}
	public DiamondContainer diamondContainer;

	public UITexture diamondIcon;
	public UITexture rareIcon;
	public UITexture goldIcon;
	public UITexture medalExIcon;
	public Vector2 casePosition1;
	public Vector2 casePosition2;
	public Vector2 casePosition3;
	public Vector2 casePosition4;
	
	public GameObject iconCase;
	public GameObject diaCase;
	public GameObject rareCase;
	public GameObject goldCase;
	
	public GameObject diaScout01Button;
	public GameObject diaScout01Label;
	public GameObject diaScout10Button;
	public GameObject diaScout10Label;
	public GameObject rareScout01Button;
	public GameObject rareScout01Label;
	public GameObject rareScout10Button;
	public GameObject rareScout10Label;
	public GameObject goldScout01Button;
	public GameObject goldScout01Label;
	public GameObject goldScout10Button;
	public GameObject goldScout10Label;
	
	public UILabel diaPriceLabel1;
	public UILabel diaPriceLabel10;
	public UILabel diaPriceLabelSave;
	public UILabel rarePriceLabel1;
	public UILabel rarePriceLabel10;
	public UILabel rarePriceLabelSave;
	public UILabel goldPriceLabel1;
	public UILabel goldPriceLabel10;
	public UILabel goldPriceLabelSave;

	public Shader normalShader;
	public Shader grayScaleShader;

	void Start () {
		StartCoroutine("ResetTab");
	}
		
	/// <summary>
	/// Waiting one frame lets the diamond tab be reset after the Start methods of that first frame
	/// have run.
	/// </summary>
	IEnumerator ResetTab(){
		yield return null;
		if(diaCase.activeInHierarchy){
			diaCase.SetActive(false);
		}
		if(rareCase.activeInHierarchy){
			rareCase.SetActive(false);
		}
		if(goldCase.activeInHierarchy){
			goldCase.SetActive(false);
		}
		
		diamondIcon.color = Color.white;
		diaCase.SetActive(true);
		// The case positions are scaled by 0.01 before the move, so (120, -40) becomes (1.2, -0.4,
		// 0).
		iTween.MoveTo(iconCase, casePosition1 * 0.01f, 0.3f);
		// The parent must carry a ScoutBasicPanelManager.
		transform.parent.GetComponent<ScoutBasicPanelManager>().currentScoutType = "dimd";
	}
	
	public void Touched_ScoutCardListButton(GameObject cardListButton){
		Singleton<SoundManager>.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01);
		// The first character of the button name must be a digit, and it is sent as the list
		// number, so a name starting with "2" sends 2.
		transform.root.BroadcastMessage(MessageID.ScoutSceneMsg.RequestScoutCardList.ToString(), System.Convert.ToInt32(cardListButton.name.Substring(0,1)));
	}
		
	public void ChangeActiveTab(GameObject touchedObj){
		Singleton<SoundManager>.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01);
		
			// All four icons are greyed first, and then only the touched tab is whitened again.
			diamondIcon.color = Color.gray;
			rareIcon.color = Color.gray;
			goldIcon.color = Color.gray;
			medalExIcon.color = Color.gray;
				
		if(diaCase.activeInHierarchy){
			diaCase.SetActive(false);
		}
		if(rareCase.activeInHierarchy){
			rareCase.SetActive(false);
		}
		if(goldCase.activeInHierarchy){
			goldCase.SetActive(false);
		}
		
		// An unknown name leaves every case hidden and every icon grey, and it keeps the previous
		// currentScoutType.
		if(touchedObj.name =="diamond"){
			diamondIcon.color = Color.white;
			diaCase.SetActive(true);
			iTween.MoveTo(iconCase, casePosition1 * 0.01f, 0.3f);
			transform.parent.GetComponent<ScoutBasicPanelManager>().currentScoutType = "dimd";
		}
		if(touchedObj.name =="rare"){
			rareIcon.color = Color.white;
			rareCase.SetActive(true);
			iTween.MoveTo(iconCase, casePosition2 * 0.01f, 0.3f);
				transform.parent.GetComponent<ScoutBasicPanelManager>().currentScoutType = "rare";
		}
		if(touchedObj.name =="gold"){
			goldIcon.color = Color.white;
			goldCase.SetActive(true);
			iTween.MoveTo(iconCase, casePosition3 * 0.01f, 0.3f);
				transform.parent.GetComponent<ScoutBasicPanelManager>().currentScoutType = "gold";
		}
		
		// The medal tab still greys and hides everything before loading MedalShop.
		if(touchedObj.name == "medal"){
			Singleton<SceneManager>.Instance.LoadScene("MedalShop");
		}
	}
	
	public void SetDiamondLabels(int diamondCount){
		Debug.Log("called setlabel");
		diaPriceLabel1.text = DiamondScoutPrice.ToString() + " Gems";
		diaPriceLabel10.text = Diamond10ScoutPrice.ToString() + " Gems";
		// The saving is ten single scouts minus the ten-pack price: a single at 50 and a pack at
		// 450 gives "Save 50Gems!", and a zero or negative result leaves the label empty.
		int saveGems = (DiamondScoutPrice * 10) - Diamond10ScoutPrice;
		diaPriceLabelSave.text = string.Empty;
		if(saveGems > 0){
			diaPriceLabelSave.text = "Save " + saveGems .ToString() + "Gems!";
		}
		
		// Every button is first enabled and set to the normal shader, so greying left from an
		// earlier balance is undone.
		diaScout01Button.GetComponent<BoxCollider>().enabled= true;
		diaScout01Button.GetComponent<UITexture>().shader = normalShader;	
		diaScout01Label.GetComponent<UITexture>().shader = normalShader;		
		diaScout10Button.GetComponent<BoxCollider>().enabled= true;
		diaScout10Button.GetComponent<UITexture>().shader = normalShader;	
		diaScout10Label.GetComponent<UITexture>().shader = normalShader;		
		
		// With 300 gems, a single at 50 and a pack at 450, only the ten-pack is disabled, and a
		// balance under 50 disables both.
		if(diamondCount < DiamondScoutPrice){
			diaScout01Button.GetComponent<BoxCollider>().enabled= false;
			diaScout01Button.GetComponent<UITexture>().shader = grayScaleShader;	
			diaScout01Label.GetComponent<UITexture>().shader = grayScaleShader;		
			diaScout10Button.GetComponent<BoxCollider>().enabled= false;
			diaScout10Button.GetComponent<UITexture>().shader = grayScaleShader;	
			diaScout10Label.GetComponent<UITexture>().shader = grayScaleShader;		
		}
		else if(diamondCount < Diamond10ScoutPrice){
			diaScout10Button.GetComponent<BoxCollider>().enabled= false;
			diaScout10Button.GetComponent<UITexture>().shader = grayScaleShader;	
			diaScout10Label.GetComponent<UITexture>().shader = grayScaleShader;		
		}
	}
	/// <summary>
	/// The gold balance is a long and is compared against the int prices.
	/// </summary>
	public void SetRareLabels(long goldCount){
		Debug.Log("called setlabel");
		rarePriceLabel1.text = RareScoutPrice.ToString() + " Gold";
		rarePriceLabel10.text = Rare10ScoutPrice.ToString() + " Gold";
		// The gold saving uses the same ten-singles-minus-pack rule.
		int saveGems = (RareScoutPrice * 10) - Rare10ScoutPrice;
		rarePriceLabelSave.text = string.Empty;
		if(saveGems > 0){
			rarePriceLabelSave.text = "Save " + saveGems .ToString() + " Gold!";
		}
		
		rareScout01Button.GetComponent<BoxCollider>().enabled= true;
		rareScout01Button.GetComponent<UITexture>().shader = normalShader;	
		rareScout01Label.GetComponent<UITexture>().shader = normalShader;		
		rareScout10Button.GetComponent<BoxCollider>().enabled= true;
		rareScout10Button.GetComponent<UITexture>().shader = normalShader;	
		rareScout10Label.GetComponent<UITexture>().shader = normalShader;		
		
		if(goldCount < RareScoutPrice){
			rareScout01Button.GetComponent<BoxCollider>().enabled= false;
			rareScout01Button.GetComponent<UITexture>().shader = grayScaleShader;	
			rareScout01Label.GetComponent<UITexture>().shader = grayScaleShader;		
			rareScout10Button.GetComponent<BoxCollider>().enabled= false;
			rareScout10Button.GetComponent<UITexture>().shader = grayScaleShader;	
			rareScout10Label.GetComponent<UITexture>().shader = grayScaleShader;		
		}
		else if(goldCount < Rare10ScoutPrice){
			rareScout10Button.GetComponent<BoxCollider>().enabled= false;
			rareScout10Button.GetComponent<UITexture>().shader = grayScaleShader;	
			rareScout10Label.GetComponent<UITexture>().shader = grayScaleShader;		
		}
		
	}
	/// <summary>
	/// Works the same way as SetRareLabels, using the gold scout prices and buttons.
	/// </summary>
	public void SetGoldLabels(long goldCount){
		Debug.Log("called setlabel");
		goldPriceLabel1.text = GoldScoutPrice.ToString() + " Gold";
		goldPriceLabel10.text = Gold10ScoutPrice.ToString() + " Gold";
		int saveGems = (GoldScoutPrice * 10) - Gold10ScoutPrice;
		goldPriceLabelSave.text = string.Empty;
		if(saveGems > 0){
			goldPriceLabelSave.text = "Save " + saveGems .ToString() + " Gold!";
		}
		
		goldScout01Button.GetComponent<BoxCollider>().enabled= true;
		goldScout01Button.GetComponent<UITexture>().shader = normalShader;	
		goldScout01Label.GetComponent<UITexture>().shader = normalShader;		
		goldScout10Button.GetComponent<BoxCollider>().enabled= true;
		goldScout10Button.GetComponent<UITexture>().shader = normalShader;	
		goldScout10Label.GetComponent<UITexture>().shader = normalShader;		
		
		if(goldCount < GoldScoutPrice){
			goldScout01Button.GetComponent<BoxCollider>().enabled= false;
			goldScout01Button.GetComponent<UITexture>().shader = grayScaleShader;	
			goldScout01Label.GetComponent<UITexture>().shader = grayScaleShader;		
			goldScout10Button.GetComponent<BoxCollider>().enabled= false;
			goldScout10Button.GetComponent<UITexture>().shader = grayScaleShader;	
			goldScout10Label.GetComponent<UITexture>().shader = grayScaleShader;		
		}
		else if(goldCount < Gold10ScoutPrice){
			goldScout10Button.GetComponent<BoxCollider>().enabled= false;
			goldScout10Button.GetComponent<UITexture>().shader = grayScaleShader;	
			goldScout10Label.GetComponent<UITexture>().shader = grayScaleShader;		
		}
	}
}
