/*
 * Shows one rune in a rune selection list and reports when it is picked. printRuneLabel fills the
 * rune's art, name, power and class. When the rune sits on a card, it also shows that card's
 * framed illustration with an overlay. Touched_Rune then broadcasts the rune's ids to the scene
 * root.
 */
using UnityEngine;
using UI;
using System.Collections.Generic;

public class RuneContainer : MonoBehaviour {

	private string[] EquippedRunesUniqueId;
	public GameObject runeIllust;
	public UILabel runeName;
	public UILabel runePower;
	public UILabel runeGrade;
	public UILabel noneLabel;
	
	private RuneObjectData Data;
	
	public UITexture userCardIllustFrame;
	public GameObject TextureMask;
	public UI2DSprite userCardIllust;
	public GameObject CannotTouch;
	public UILabel CannotTouchLabel;
	public UITexture equippedRuneSprite;
	
	public Texture frameFire;
	public Texture frameWater;
	public Texture frameWind;
	public Texture frameLight;
	public Texture frameDark;
	
	/// <summary>
	/// Keeps its own copy of the ids instead of the caller's array.
	/// </summary>
	public void SetEquippedRunesUniqueId(string[] ids){
		EquippedRunesUniqueId = new string[ids.Length];
		for(int i=0; i<ids.Length; i++){
			EquippedRunesUniqueId[i] = ids[i];
		}
	}
	
	public void printRuneLabel(RuneObjectData runeData){
		Data = runeData;
		runeIllust.GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, runeData.RuneIllustId.ToString());
		runeIllust.GetComponent<UITexture>().MakePixelPerfect();
		// MakePixelPerfect first sizes the texture to its native pixels; the half scale is applied
		// after that.
		runeIllust.transform.localScale = new Vector3(0.5f,0.5f,1);
		runeName.text = runeData.RuneName;
		// Power is stored in thousandths and shown with one decimal, so 12345 becomes "12.3".
		runePower.text = (((float)(runeData.RunePower)/1000)).ToString("N1");
		switch(runeData.Class){
			case Type_RuneClass.Common:
				runeGrade.text = "Normal";
				break;
			case Type_RuneClass.Rare:
				runeGrade.text = "Rare";
				break;
			case Type_RuneClass.Unique:
				runeGrade.text = "Unique";
				break;
			case Type_RuneClass.Exotic:
				runeGrade.text = "Legendary";
				break;
		}
		
		if(runeData.EquippedCardIllust != null){
			noneLabel.text = string.Empty;
			switch(runeData.EquippedCardAttribute){
			case Type_Attribute.Fire:
				userCardIllustFrame.mainTexture = frameFire;
				break;
			case Type_Attribute.Water:
				userCardIllustFrame.mainTexture = frameWater;
				break;
			case Type_Attribute.Wind:
				userCardIllustFrame.mainTexture = frameWind;
				break;
			case Type_Attribute.Light:
				userCardIllustFrame.mainTexture = frameLight;
				break;
			case Type_Attribute.Dark:
				userCardIllustFrame.mainTexture = frameDark;
				break;
			}
			TextureMask.SetActive(true);
			userCardIllust.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.CardIllustration_Square_Small, runeData.EquippedCardIllust);
		}
		// A rune on another card gets a yellow overlay with its collider off and a grayed card
		// image.
		if(runeData.EquippedCardIllust != null){
			CannotTouchLabel.text = "Equipped another card";
			CannotTouch.SetActive(true);
			CannotTouch.GetComponent<BoxCollider>().enabled = false;
			CannotTouch.GetComponent<UITexture>().color = new Color32(255, 255, 0, 215); //yellow
			userCardIllust.color = new Color32(123, 123, 123, 255); //gray
		}
		// Runs last, so when EquippedSameRune is set it overrides the text and tint with a black
		// overlay whose collider is on.
		if(runeData.EquippedSameRune){
			CannotTouchLabel.text = "Cannot equip";
			CannotTouch.SetActive(true);
			CannotTouch.GetComponent<BoxCollider>().enabled = true;
			CannotTouch.GetComponent<UITexture>().color = new Color32(0, 0, 0, 215);
			userCardIllust.color = new Color32(123, 123, 123, 255);
		}
	}
	
	/// <summary>
	/// Sends a two-element list, illustration id first and unique id second, to ChangeRuneSlot on
	/// every object under the root. The change alert is raised only for runes already on a card.
	/// </summary>
	public void Touched_Rune(){
		List<string> data = new List<string>();
		data.Add(Data.RuneIllustId);
		data.Add(Data.runeUniqueId);
		transform.root.BroadcastMessage("ChangeRuneSlot", data);	
		if(Data.EquippedCardIllust != null){
			transform.root.BroadcastMessage("ChangeRuneAlertOn");
		}
	}

}
