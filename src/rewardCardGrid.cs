/*
 * Builds the paged reward card grid. It adds one page prefab per ten cards, plus a single empty
 * page when there are no cards. It collects every page's ten slots into one flat list with their
 * illustrations reset, then fills the first rewardCard.Count slots. It then sends the grid's child
 * list upward to setCardGridChildList, and the created pages are destroyed when this object is
 * disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class rewardCardGrid : MonoBehaviour {
	
	private List<GameObject> iconList = new List<GameObject>();
	
	public void MakeCardIllust(RewardPage data)
	{
		List<GameObject> tempCardList = new List<GameObject>();
		
		// Page count: 0 cards makes 1 page; 10 cards make 1 page, since the break stops at 10; 11
		// cards make 2 pages; 25 cards make 3 pages.
		for(int true_card_count=0; true_card_count <= data.rewardCard.Count; true_card_count += 10)
		{
			if(data.rewardCard.Count == true_card_count && true_card_count != 0)
			{
				break;
			}
			
			GameObject cardpageprefab = Resources.Load("UI/Prefab/rewardCardpage") as GameObject;
			GameObject cardpage = Instantiate(cardpageprefab) as GameObject;
			iconList.Add(cardpage);
			cardpage.transform.localPosition = new Vector3(0,0,0);
			cardpage.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
			gameObject.GetComponent<UIGrid>().AddChild(cardpage.transform,true);
			cardpage.name = "rewardCardPage"+true_card_count;
			
			if(data.rewardCard.Count == 0)
			{
				break;
			}
			for(int j=0; j<10; j++)
			{
				// Each page prefab needs at least ten children, each with an "illust" child. Pages
				// are added in order, so slot true_card_count + j is this page's j-th slot.
				tempCardList.Add(cardpage.transform.GetChild(j).gameObject);
				tempCardList[true_card_count + j].transform.FindChild("illust").SendMessage("resetIllust");
			}
		}
		for(int i=0; i < data.rewardCard.Count; i++)
		{
			if(data.rewardCard.Count > i)
			{
				// Slots past the last card on the final page keep their reset, hidden
				// illustration.
				tempCardList[i].transform.FindChild("illust").GetComponent<reportName_CardIllust>().setIllust(data.rewardCard[i]);
			}
		}
		CardGridChildList();
		
	}
	
	public void CardGridChildList()
	{
		List<Transform> tempList = new List<Transform>();
		tempList = gameObject.GetComponent<UIGrid>().GetChildList();
		SendMessageUpwards("setCardGridChildList", tempList);
	}
	void OnDisable()
	{
		iconList.ForEach((obj) => Destroy(obj));
	}
}
