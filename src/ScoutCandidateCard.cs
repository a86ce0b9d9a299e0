/*
 * Makes one reusable row of a recycled scroll list. Each row object is named by its slot number
 * and shows Data entry currentCardDataModifier * 10 + slot. ScoutScrollViewManager polls
 * PositionChecker. When the row passes y 8 going up or y -9 going down, it moves ten entries
 * forward or back, refills its labels, stars and illustration, and moves to 167 units below the
 * previous entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ScoutCandidateCard : MonoBehaviour {
	
	private List<ScoutCard> Data;
	/// <summary>
	/// Page index for the row, which never goes below 0.
	/// </summary>
	private int currentCardDataModifier;
	private float topTolerance = 8f;
	private float bottomTolerance = -9f;
	public UI2DSprite cardIllust;
	public UITexture cardAttribute;
	public UILabel cardName;
	public UILabel rareGrade;
	public UILabel hp;
	public UILabel attack;
	public UILabel mpBonus;
	public UILabel multipleAttackCount;
	public UILabel growthType;
	public Texture grade1Texture;
	public Texture grade2Texture;
	public Texture grade3Texture;
	public Texture grade4Texture;
	public Texture grade5Texture;
	
	public GameObject[] gradeStar;
	
	public void PositionChecker(){
		if(Data == null){
			return;
		}
		// Example: row "3" on page 0 shows entry 3, and once it passes y 8 and entry 13 exists,
		// the page becomes 1 and it shows entry 13.
		if(transform.position.y > topTolerance && (currentCardDataModifier + 1) * 10 + Convert.ToInt32(gameObject.name) < Data.Count){
			currentCardDataModifier += 1;
			SetCardLabel(currentCardDataModifier * 10 + Convert.ToInt32(gameObject.name));
		}
		else if(transform.position.y < bottomTolerance && currentCardDataModifier > 0){
			currentCardDataModifier -= 1;
			SetCardLabel(currentCardDataModifier * 10 + Convert.ToInt32(gameObject.name));
		}
	}
	
	public void SetDatas(GameObject obj){
		Data = obj.GetComponent<ScoutScrollViewManager>().Data;
		// Every new list starts again from page 0.
		currentCardDataModifier = 0;
		SetCardLabel(currentCardDataModifier * 10 + Convert.ToInt32(gameObject.name));
	}
		
	private void SetCardLabel(int pos){
		// Positions outside Data are ignored.
		if(Data != null && pos < Data.Count && pos >= 0){
			if(pos >= Data.Count && gameObject.activeInHierarchy){
				gameObject.SetActive(false);
			}
			else{
				gameObject.SetActive(true);
			}
				
			// Grades 1 to 5 pick the attribute texture, and any other grade keeps the previous
			// one.
			switch(Data[pos].grade){	
			case 1:
				cardAttribute.mainTexture = grade1Texture;
				break;
			case 2:
				cardAttribute.mainTexture = grade2Texture;
				break;
			case 3:
				cardAttribute.mainTexture = grade3Texture;
				break;
			case 4:
				cardAttribute.mainTexture = grade4Texture;
				break;
			case 5:
				cardAttribute.mainTexture = grade5Texture;
				break;
			default:
				break;
			}
			
			cardName.text = Data[pos].cardName;
			rareGrade.text = Data[pos].rareGrade;
			int tempGrade = Data[pos].grade;
			hp.text = Data[pos].hp.ToString();
			attack.text = Data[pos].attack.ToString();
			mpBonus.text = Data[pos].mpBonus.ToString();
			multipleAttackCount.text = Data[pos].multipleAttackCount.ToString();
			growthType.text = Data[pos].growthType.ToString();
			cardIllust.sprite2D = Singleton<ResourceManager>.Instance.GetSprite (ResourceType.Sprite.CardIllustration_Square_Small, Data[pos].cardIllustId);
			cardIllust.MakePixelPerfect();
			cardIllust.width = 86;
			cardIllust.height = 86;
			
			// The first grade stars are turned on and the rest, up to five, are turned off: grade
			// 3 turns on stars 0 to 2 and turns off 3 and 4. gradeStar needs at least five
			// entries.
			int lastActivated = 0;
			for(int i = 0 ; i < Data[pos].grade; i++ ){
				gradeStar[i].SetActive(true);
				lastActivated = i;
			}
			for(int i = lastActivated + 1 ; i < 5; i++ ){
				if(gradeStar[i].activeInHierarchy){
					gradeStar[i].SetActive(false);
				}
			}
			
			SetPosition(pos);
			gameObject.GetComponent<WidgetEnableAnimation>().StartAnimation(false);
		}
	}
	
	private void SetPosition(int position){
		// Each entry sits 167 units below the one before it, so entry 13 sits at y = -2171.
		transform.localPosition = new Vector3(transform.localPosition.x, position * -167f , 0f);
	}
}
