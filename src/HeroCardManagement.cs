/*
 * Drives a horizontally scrolling list of monster cards drawn by a fixed pool of card objects.
 * MonsterCardListDataIs takes the list data and restores the saved sort order from PlayerPrefs. It
 * then sorts the shared card list in place, moves maxLengthObj to where the last card would sit,
 * and hands the same data object to every pooled card. Every 0.1 s it polls the cards' positions
 * so each can recycle itself as the list scrolls. Sort, label-page, filter and menu changes reach
 * the cards as messages broadcast from the scene root, not as direct calls.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MonsterCardManagement : MonoBehaviour {
	
	private MonsterCardListData Data;
	
	public GameObject monsterCardListPanel;
	public GameObject monsterCardPrefab;
	
	public GameObject SortPopup;
	
	public GameObject monsterCardListScrollView;
	
	public MyCardCount MonsterCount;
	
	private UI.EnabledSortType currentSortType= UI.EnabledSortType.Grade;
	
	private int CurrentLabelPage=1;
	
	private bool DataIsManipulated = false;
	
	public UIScrollBar scrollbar = null;
	
	public List<GameObject> Cards;
	public GameObject maxLengthObj;
	
	/// <summary>
	/// Horizontal spacing in local units between neighbouring cards; copied into each pooled card
	/// so both sides place list entry N at N times this value.
	/// </summary>
	private float cardToCardDistance = 185f;
	
	public void MonsterCardListDataIs(MonsterCardListData data)
	{
		Data = data;
		
		// A stored name that is not a UI.EnabledSortType member makes Enum.Parse throw.
		if(PlayerPrefs.HasKey("PetListSortType") == true)
		{
			string enumString = PlayerPrefs.GetString("PetListSortType");
			currentSortType = (UI.EnabledSortType)Enum.Parse(typeof(UI.EnabledSortType), enumString);
		}
		else
		{
			PlayerPrefs.SetString("PetListSortType", UI.EnabledSortType.Grade.ToString());
			currentSortType = UI.EnabledSortType.Grade;
		}
		
		SetSortButtonText( currentSortType.ToString() );
		
		// Sorting here, before the cards receive the data, makes them print in the saved order
		// from the start; it also writes the same PlayerPrefs key again.
		CurrentSortTypeIs(currentSortType);
		
		
		gameObject.SetActive(true);
		
		if(Data.monsterCard != null)
		{
			// Marks the right end of the list: with 25 cards it sits at 24 * 185 = 4440, the local
			// x of the last card.
			maxLengthObj.transform.localPosition = new Vector3((Data.monsterCard.Count-1)*cardToCardDistance, 
														   maxLengthObj.transform.localPosition.y, 
														   maxLengthObj.transform.localPosition.z
														   );
			MonsterCount.MyCardCountIs(data.monsterCard.Count);
		}
		
		// Pool slots at or past the card count are reset to the origin and hidden; the rest get
		// the spacing and the shared data, and print their own index.
		for(int i=0; i<Cards.Count; ++i)
		{
			if(Data.monsterCard.Count <= i)
			{
				Cards[i].transform.localPosition = Vector3.zero;
				
				if(Cards[i].activeInHierarchy == true)
				{
					Cards[i].SetActive(false);
				}
				
				continue;
			}
			
			Cards[i].GetComponent<MonsterCardPrefab>().cardToCardDistance = this.cardToCardDistance;
			Cards[i].GetComponent<MonsterCardPrefab>().SetData(Data);
		}
		
		// Cancelling first keeps repeated calls from stacking several 0.1 s polling loops.
		CancelInvoke("CheckCardPosition");
		InvokeRepeating("CheckCardPosition", 0f, 0.1f);
		
	}
	
	private void SetSortButtonText(string text)
	{
		// Display names differ from enum names: Grade shows as Class and size as Size.
		if( text.Equals("Grade") == true )
		{
			text = "Class";
		}
		
		if( text.Equals("size") == true )
		{
			text = "Size";
		}
		
		SortText.text = "Sort by " + text;
	}
	
	public void ListRefresh(string changedCardId)
	{
		// Each card reprints only if the entry it currently shows has the given illustration id.
		for(int i=0; i<Cards.Count; ++i)
		{
			Cards[i].GetComponent<MonsterCardPrefab>().RefreshLabel(changedCardId);
		}
	}
	
	private void CheckCardPosition()
	{
		for(int i=0; i<Cards.Count; ++i)
		{
			Cards[i].GetComponent<MonsterCardPrefab>().CheckPosition();
		}
	}
	
	public UILabel SortText;

	public void CurrentSortTypeIs(UI.EnabledSortType sorttype)
	{
		// The list is sorted in place, so every pooled card sees the new order through the shared
		// reference. Grade, size, Attack and HP negate the comparison, putting the highest value
		// first; Attribute sorts ascending.
		this.currentSortType = sorttype;
		PlayerPrefs.SetString("PetListSortType", currentSortType.ToString());
		
		switch(sorttype)
		{
			case UI.EnabledSortType.Grade:
			{
				Data.monsterCard.Sort(
					(MonsterCard card1, MonsterCard card2) =>
					{
					    return ( -1 * card1.grade.CompareTo(card2.grade) );
					}
					);
				break;
			}
			case UI.EnabledSortType.size:
			{
				Data.monsterCard.Sort(
					(MonsterCard card1, MonsterCard card2) =>
					{
					    return ( -1 * card1.size.CompareTo(card2.size) );
					}
					);
				break;
			}
			case UI.EnabledSortType.Attack:
			{
				Data.monsterCard.Sort(
					(MonsterCard card1, MonsterCard card2) =>
					{
					    return ( -1 * card1.attack.CompareTo(card2.attack) );
					}
					);
				break;
			}
			case UI.EnabledSortType.HP:
			{
				Data.monsterCard.Sort(
					(MonsterCard card1, MonsterCard card2) =>
					{
					    return ( -1 * card1.hp.CompareTo(card2.hp) );
					}
					);
				break;
			}
			case UI.EnabledSortType.Attribute:
			{
				Data.monsterCard.Sort(
					(MonsterCard card1, MonsterCard card2) =>
					{
					    return ( card1.attribute.CompareTo(card2.attribute) );
					}
					);
				break;
			}
		}
		
		// Closes any open card menus before the cards reprint their slots with the reordered data.
		transform.root.BroadcastMessage("TouchMenuOff", 
		SendMessageOptions.DontRequireReceiver);
		ChangeCardPosition();
	}
	
	private void ChangeCardPosition()
	{
		for(int i=0 ; i<Cards.Count ; i++)
		{
			Cards[i].GetComponent<MonsterCardPrefab>().RefreshPosition();
		}
	}
	
	public void NextLabelPage()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		
		// Cycles through 1 to 4, so page 1 follows page 4; each card shows the label group for
		// that page.
		CurrentLabelPage++;
		if(CurrentLabelPage>4)
			CurrentLabelPage=1;
		transform.root.BroadcastMessage("ChangeLabel",CurrentLabelPage, 
		SendMessageOptions.DontRequireReceiver);
	}
	
	public void DataManipulated()
	{
		DataIsManipulated = true;
	}
	
	
	public void OpenSortPopup()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		
		if(SortPopup.activeInHierarchy == false)
		{
			SortPopup.SetActive(true);
		}
	}
	
	public void CurrentFilterIs(UI.EnabledFilter filter)
	{
		// Forwards the filter to every receiver under the root; cards gray out and block the ones
		// the filter excludes.
		transform.root.BroadcastMessage("ChangeFilter",filter, 
		SendMessageOptions.DontRequireReceiver);
	}
	
}
/// <summary>
/// A monster card record that also carries a reference to a scene object.
/// </summary>
public class MonterCardWithGameObject : MonsterCard {
	public GameObject monsterCardObject;
}
