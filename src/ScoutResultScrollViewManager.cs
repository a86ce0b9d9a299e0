/*
 * Builds the multi-card result list. Each incoming ResultScoutCard is copied into a subclass that
 * also holds its spawned object, and then one prefab per card is created over successive frames,
 * stacked down the scroll view and sent SetCardLabel. A new data call first destroys the previous
 * list's objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScoutResultScrollViewManager : MonoBehaviour {
	
	/// <summary>
	/// Keeps each card's data together with its spawned object, so garbageCardDestroy can find the
	/// objects to remove.
	/// </summary>
	public class ResultScoutCardWithGameobject : ResultScoutCard
	{
		public GameObject cardObject;
	}
	
	List<ResultScoutCardWithGameobject> CardListData;
	public GameObject CardScrollViewObj;
	public GameObject ScoutCandidateCardPrefab;
	public void ScoutResultCardListDataIs(List<ResultScoutCard> data)
	{
		if(this.CardListData != null && this.CardListData.Count > 0)
			garbageCardDestroy();
		
		this.CardListData = changeDataType(data);		
		StartCoroutine("cardGenerator");

	}
	
	/// <summary>
	/// Copies field by field because a base instance can't be cast to the subclass; any field not
	/// listed here is not carried over.
	/// </summary>
	public List<ResultScoutCardWithGameobject> changeDataType(List<ResultScoutCard> data)
	{
		List<ResultScoutCardWithGameobject> result = new List<ResultScoutCardWithGameobject>();
		for(int i = 0 ; i < data.Count; i ++)
		{
			ResultScoutCardWithGameobject temp = new ResultScoutCardWithGameobject
			{
				attack = data[i].attack,
				cardAttribute = data[i].cardAttribute,
				cardIllustId = data[i].cardIllustId,
				cardName = data[i].cardName,
				grade = data[i].grade,
				growthType = data[i].growthType,
				isNewMarkEnabled = data[i].isNewMarkEnabled,
				isUpMarkEnabled = data[i].isUpMarkEnabled,
				mpBonus = data[i].mpBonus,
				multipleAttackCount = data[i].multipleAttackCount,
				rareGrade = data[i].rareGrade,
				currentAwakenLevel = data[i].currentAwakenLevel,
				currentMaxLevel = data[i].currentMaxLevel,
				currentRuneSlot = data[i].currentRuneSlot,
				hp = data[i].hp,
				isUpgradedCard = data[i].isUpgradedCard,
				isNewCard = data[i].isNewCard,
				pastAwakenLevel = data[i].pastAwakenLevel,
				pastMaxLevel = data[i].pastMaxLevel,
				pastMpBonus = data[i].pastMpBonus,
				pastRuneSlot = data[i].pastRuneSlot,
				uniqueCardId = data[i].uniqueCardId
			};
			result.Add(temp);
		}
			
		return result;
	}
	
	void garbageCardDestroy()
	{
		for(int i = 0 ; i < CardListData.Count ; i ++)
		{
			Destroy(this.CardListData[i].cardObject);	
		}
		this.CardListData.Clear();
	}
	
	IEnumerator cardGenerator(){
		
		int i = 0;
		
		// Creates one card per frame at 0.01 scale, which ScoutResultCard.setSize later restores.
		// Positions start at y 140 and step down by 175; for example, index 0 sits at 140 and
		// index 2 at -210.
		while(i < this.CardListData.Count){
			
			this.CardListData[i].cardObject = Instantiate(ScoutCandidateCardPrefab) as GameObject;
			this.CardListData[i].cardObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			this.CardListData[i].cardObject.transform.parent  = CardScrollViewObj.transform;
			this.CardListData[i].cardObject.transform.localPosition = new Vector3(0, i * -175 + 140 , 0);
			this.CardListData[i].cardObject.SendMessage("SetCardLabel", this.CardListData[i]);
			i++;	
			yield return null;
		}
	}
	
}
