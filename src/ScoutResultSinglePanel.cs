/*
 * Shows a single scout result: loads the card's animated illustration under CharacterIllust and
 * sets the name, grade stars and stat columns from the first list entry. Awake saves the star
 * container's starting position, and OnDisable restores it and destroys the illustration, so each
 * showing starts from the same layout.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoutResultSinglePanel : MonoBehaviour {
	
	public GameObject CharacterIllust;
	public UILabel cardName;
	public UILabel leftUpgrade;
	public UILabel leftMaxLevel;
	public UILabel leftMpBonus;
	public UILabel leftRuneSlot;
	public UILabel rightUpgrade;
	public UILabel rightMaxLevel;
	public UILabel rightMpBonus;
	public UILabel rightRuneSlot;
	public GameObject arrow;
	public GameObject starContainer;
	public GameObject[]	gradeStars;
	Vector2 gradeStarsPos;
	GameObject tempObj;
	
	void Awake (){
		gradeStarsPos = starContainer.transform.localPosition;		
	}
	
	public void ScoutResultCardListDataIs(List<ResultScoutCard> data)
	{
		// Only the first entry in the list is shown.
		printLabel(data[0]);
	}
	
	void OnDisable()
	{	
		starContainer.transform.localPosition = gradeStarsPos;
		if(tempObj != null){
			Destroy(tempObj);
			tempObj = null;
		}
	}
	
	void printLabel(ResultScoutCard data)
	{
		tempObj = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.CardIllustration_Animation, data.cardIllustId);
		
		tempObj.transform.parent = CharacterIllust.transform;
		tempObj.transform.localPosition = Vector3.zero;
		cardName.text = data.cardName;
		for(int i = 0; i < data.grade; i++)
		{
			gradeStars[i].SetActive(true);
		}
		
		// Switches off stars from index grade up to 4, so this loop assumes gradeStars has indexes
		// up to 4.
		for (int i = data.grade; i < 5; i++){
			if(gradeStars[i].activeInHierarchy){
				gradeStars[i].SetActive(false);
			}
		}
		
		// Even grades (2 or 4) shift the container 25 right of its current position; because
		// OnDisable restores the saved position, repeated showings don't add up.
		if(data.grade % 2 == 0){
			starContainer.transform.localPosition = new Vector3(starContainer.transform.localPosition.x + 25f, starContainer.transform.localPosition.y, starContainer.transform.localPosition.z);
		}
		
		// An upgraded card shows past stats on the left and current stats on the right with the
		// arrow; otherwise current stats go on the left and the right column is blanked.
		if(data.isUpgradedCard){
			leftUpgrade.text = data.pastAwakenLevel.ToString();
			leftMaxLevel.text = data.pastMaxLevel.ToString();
			leftMpBonus.text = data.pastMpBonus.ToString();
			leftRuneSlot.text = data.pastRuneSlot.ToString();
			arrow.SetActive(true);
			rightUpgrade.text = data.currentAwakenLevel.ToString();
			rightMaxLevel.text = data.currentMaxLevel.ToString();
			rightMpBonus.text = data.mpBonus.ToString();
			rightRuneSlot.text = data.currentRuneSlot.ToString();
		} else {
			if(arrow.activeInHierarchy){
				arrow.SetActive(false);
			}
			leftUpgrade.text = data.currentAwakenLevel.ToString();
			leftMaxLevel.text = data.currentMaxLevel.ToString();
			leftMpBonus.text = data.mpBonus.ToString();
			leftRuneSlot.text = data.currentRuneSlot.ToString();
			rightUpgrade.text = string.Empty;
			rightMaxLevel.text = string.Empty;
			rightMpBonus.text = string.Empty;
			rightRuneSlot.text = string.Empty;
		}
	}
}
