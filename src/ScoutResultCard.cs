/*
 * Fills one result card row from a ResultScoutCard: mark, name, small square illustration, grade
 * texture, stars and stat labels. After 0.3 s it returns the card to unit scale.
 */
using UnityEngine;
using System.Collections;

public class ScoutResultCard : MonoBehaviour {
	public GameObject newMark;
	public GameObject upMark;
	public UI2DSprite cardIllust;
	public UITexture cardAttribute;
		
	public UILabel cardName;
	
	public GameObject[] stars;

	public UILabel upgrade;
	public UILabel nextUpgrade;
	public UILabel maxLevel;
	public UILabel nextMaxLevel;
	public UILabel mpBonus;
	public UILabel nextMpBonus;
	public UILabel RuneSlot;
	public UILabel nextRuneSlot;
	
	public Texture grade1Texture;
	public Texture grade2Texture;
	public Texture grade3Texture;
	public Texture grade4Texture;
	public Texture grade5Texture;
	public GameObject arrow;
	
	
	public void SetCardLabel (ResultScoutCard cardData)
	{
		
		// The up mark shows only for an upgraded card that isn't also new; every other case,
		// including a card flagged both, gets the new mark.
		if(cardData.isUpgradedCard && !cardData.isNewCard){
			upMark.SetActive(true);
		}else {
			newMark.SetActive(true);
		}
		
		cardName.text = cardData.cardName;
		
		cardIllust.sprite2D =Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.CardIllustration_Square_Small, cardData.cardIllustId);
		// MakePixelPerfect runs first, so the forced 86 by 86 size is what stays.
		cardIllust.MakePixelPerfect();
		cardIllust.width = 86;
		cardIllust.height = 86;
		
		// A grade outside 1–5 leaves the attribute texture unchanged.
		switch(cardData.grade){
		case(1):
			cardAttribute.mainTexture = grade1Texture;
			break;
		case(2):
			cardAttribute.mainTexture = grade2Texture;
			break;
		case(3):
			cardAttribute.mainTexture = grade3Texture;
			break;
		case(4):
			cardAttribute.mainTexture = grade4Texture;
			break;
		case(5):
			cardAttribute.mainTexture = grade5Texture;
			break;
		}
		
		cardName.text = cardData.cardName;
		int i = cardData.grade;
		// The post-decrement turns on stars[grade-1] down to stars[0]; grade 3 turns on indexes 2,
		// 1 and 0, and a grade of 0 or less turns on none.
		while(i-- > 0)
		{
			stars[i].SetActive(true);
		}
		
		// Upgraded cards show past values, then the arrow, then current values, with pastMpBonus
		// as the old bonus. Other cards show current values only, blank the second column and hide
		// the arrow.
		if(cardData.isUpgradedCard){
			upgrade.text = cardData.pastAwakenLevel.ToString();
			maxLevel.text = cardData.pastMaxLevel.ToString();
			mpBonus.text = cardData.pastMpBonus.ToString();
			RuneSlot.text = cardData.pastRuneSlot.ToString();
			
			arrow.SetActive(true);
			
			nextUpgrade.text = cardData.currentAwakenLevel.ToString();
			nextMaxLevel.text = cardData.currentMaxLevel.ToString();
			nextMpBonus.text = cardData.mpBonus.ToString();
			nextRuneSlot.text = cardData.currentRuneSlot.ToString();
		} else {
			upgrade.text = cardData.currentAwakenLevel.ToString();
			maxLevel.text = cardData.currentMaxLevel.ToString();
			mpBonus.text = cardData.mpBonus.ToString();
			RuneSlot.text = cardData.currentRuneSlot.ToString();
			
			if(arrow.activeInHierarchy){
				arrow.SetActive(false);
			}
			
			nextUpgrade.text = string.Empty;
			nextMaxLevel.text = string.Empty;
			nextMpBonus.text =  string.Empty;
			nextRuneSlot.text = string.Empty;
		}
		StartCoroutine(setSize());
	}
	
	/// <summary>
	/// The scroll view creates cards at 0.01 scale, so the card appears at full size only when this
	/// runs 0.3 s after labelling.
	/// </summary>
	IEnumerator setSize(){
		yield return new WaitForSeconds(0.3f);
		gameObject.transform.localScale = Vector3.one;
	}
}
