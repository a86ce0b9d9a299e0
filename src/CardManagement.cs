/*
 * Builds and maintains a horizontal strip of character cards from a received card list.
 * CardListDataIs first destroys the previous card objects. It then copies each incoming record
 * into a CharacterCardObject, and cardGenerator instantiates one prefab per record, hands each its
 * data through a PrintLabel message, applies the remembered sort and resets the filter to Default.
 * Sorting reorders the shared _CharacterCardObject list, and ChangeCardPosition lays the objects
 * out again in list order, 174 units apart. Filter and label page changes reach the cards through
 * BroadcastMessage.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Pairs one card's copied data with the scene object that displays it; CardObject stays null until
/// cardGenerator instantiates it.
/// </summary>
public class CharacterCardObject : CardInformationData
{
	public GameObject CardObject;
}

public class CardListDataReceiver : MonoBehaviour
{
	public GameObject CardListPanel;
}

public class CardManagement : MonoBehaviour 
{
	/// <summary>
	/// One entry per displayed card; after each sort, list position i is also the card's slot,
	/// placed at x = i * 174.
	/// </summary>
	public List<CharacterCardObject> _CharacterCardObject;
	public GameObject CardListPanel;
	public GameObject CharacterCardPrefab;
	public GameObject SortPopup;
	public GameObject CardListScrollView;
	UI.EnabledSortType currentSortType;
	UI.EnabledFilter currentFilterType;
	public UILabel SortText;
	/// <summary>
	/// Label page shown on the cards, cycling from 1 to 4 in NextLabelPage.
	/// </summary>
	int CurrentLabelPage = 1;
	bool DataIsManipulated;
	public GameObject DetailViewPanel;

	/// <summary>
	/// Old card objects are destroyed before the list reference is replaced, because once the list
	/// is replaced they can no longer be reached through it.
	/// </summary>
	public void CardListDataIs(CardListData data)
	{
		gameObject.SetActive(true);

		GarbageCardDestroy();
		_CharacterCardObject = ChangeDataType(data);
		StartCoroutine(cardGenerator());
	}

	/// <summary>
	/// Builds a fresh list by copying each field into a new object, so later sorting and the
	/// CardObject assignment work on these copies; an empty CardData gives an empty list.
	/// </summary>
	public List<CharacterCardObject> ChangeDataType(CardListData data)
	{
		List<CharacterCardObject> CardInfo = new List<CharacterCardObject>();

		for(int i=0; i<data.CardData.Count; i++)
		{
			CharacterCardObject temp = new CharacterCardObject(){
				Attack = data.CardData[i].Attack,
				AttackReach = data.CardData[i].AttackReach,
				BonusMP = data.CardData[i].BonusMP,
				Attribute = data.CardData[i].Attribute,
				HP = data.CardData[i].HP,
				Grade = data.CardData[i].Grade,
				IllustId = data.CardData[i].IllustId,
				Job = data.CardData[i].Job,
				Level = data.CardData[i].Level,
				MaxLevel = data.CardData[i].MaxLevel,
				Evolution_Possibility = data.CardData[i].Evolution_Possibility,
				SummonCost = data.CardData[i].SummonCost,
				Origin = data.CardData[i].Origin,
				MaxRuneSlot = data.CardData[i].MaxRuneSlot,
				Name = data.CardData[i].Name,
				OriginalIndex = data.CardData[i].OriginalIndex,
				_isJoinedParty = data.CardData[i]._isJoinedParty,
				_isLeader = data.CardData[i]._isLeader,
				_isLock = data.CardData[i]._isLock,
				MonsterCardAttribute_Equipped = data.CardData[i].MonsterCardAttribute_Equipped,
				MonsterCardGrade_Equipped = data.CardData[i].MonsterCardGrade_Equipped,
				MonsterCardName_Equipped = data.CardData[i].MonsterCardName_Equipped,
				MonsterCardSize_Equipped = data.CardData[i].MonsterCardSize_Equipped,
				RuneId_Equipped = data.CardData[i].RuneId_Equipped,
				Sell_Possibility = data.CardData[i].Sell_Possibility,
				Upgrade_Possibility = data.CardData[i].Upgrade_Possibility,
				CanAwake = data.CardData[i].CanAwake,
				uniqueId = data.CardData[i].uniqueId,
			};
			
			CardInfo.Add(temp);
		}
		
		return CardInfo;
	}

	/// <summary>
	/// Destroys every card object in the current list and empties it; on the first call the list is
	/// still null and nothing happens.
	/// </summary>
	void GarbageCardDestroy()
	{
		if(_CharacterCardObject != null)
		{
			for(int i = 0; i<_CharacterCardObject.Count; i++)
			{
				Destroy(_CharacterCardObject[i].CardObject);
			}
			
			_CharacterCardObject.Clear();
		}
	}

	/// <summary>
	/// All the work runs in the first frame: every card is created, filled and sorted before the
	/// single yield.
	/// </summary>
	IEnumerator cardGenerator()
	{

		for(int i =0; i<_CharacterCardObject.Count; i++)
		{
			_CharacterCardObject[i].CardObject = Instantiate(CharacterCardPrefab) as GameObject;
			_CharacterCardObject[i].CardObject.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
			_CharacterCardObject[i].CardObject.transform.parent = CardListScrollView.transform;
			// Initial layout in the unsorted order, e.g. the fourth record sits at x = 522;
			// CurrentSortTypeIs below moves the cards again.
			_CharacterCardObject[i].CardObject.transform.localPosition = new Vector3(i * 174,0f,0f);
			// SendMessage without options needs a PrintLabel receiver on the prefab, or Unity
			// reports an error.
			_CharacterCardObject[i].CardObject.SendMessage("PrintLabel",_CharacterCardObject[i]);
		}

		// Reapplies the last chosen sort so a reloaded list keeps the same ordering.
		CurrentSortTypeIs(currentSortType);
		BroadcastMessage("CurrentFilterIs", UI.EnabledFilter.Default,SendMessageOptions.DontRequireReceiver);
		// Sent with default options, so some component in this hierarchy must handle it or Unity
		// logs an error.
		BroadcastMessage("Touched_DefaultListButton");

		yield return null;
	}

	/// <summary>
	/// Records the sort for the next reload, reorders the list in place and lays the cards out
	/// again. Default sorts ascending by OriginalIndex. Every other key sorts descending because
	/// the comparison is negated, e.g. levels 3, 10, 7 become 10, 7, 3. List.Sort is not stable, so
	/// cards with equal keys may swap places. A value outside the listed cases leaves the order
	/// unchanged but still repositions the cards.
	/// </summary>
	public void CurrentSortTypeIs(UI.EnabledSortType sorttype)
	{
		currentSortType = sorttype;

		switch(sorttype)
		{
		case UI.EnabledSortType.Default:
			_CharacterCardObject.Sort(delegate(CharacterCardObject card1, CharacterCardObject card2) {
				return card1.OriginalIndex.CompareTo(card2.OriginalIndex);
			});
			break;
		case UI.EnabledSortType.Level:
			_CharacterCardObject.Sort(delegate(CharacterCardObject card1, CharacterCardObject card2) {
				return -1 * card1.Level.CompareTo(card2.Level);
			});
			break;
		case UI.EnabledSortType.Attack:
			_CharacterCardObject.Sort(delegate(CharacterCardObject card1, CharacterCardObject card2) {
				return -1 * card1.Attack.CompareTo(card2.Attack);
			});
			break;
		case UI.EnabledSortType.HP:
			_CharacterCardObject.Sort(delegate(CharacterCardObject card1, CharacterCardObject card2) {
				return -1 * card1.HP.CompareTo(card2.HP);
			});
			break;
		case UI.EnabledSortType.Grade:
			_CharacterCardObject.Sort(delegate(CharacterCardObject card1, CharacterCardObject card2) {
				return -1 * card1.Grade.CompareTo(card2.Grade);
			});
			break;
		case UI.EnabledSortType.BonusMP:
			_CharacterCardObject.Sort(delegate(CharacterCardObject card1, CharacterCardObject card2) {
				return -1 * card1.BonusMP.CompareTo(card2.BonusMP);
			});
			break;
		case UI.EnabledSortType.Attribute:
			_CharacterCardObject.Sort(delegate(CharacterCardObject card1, CharacterCardObject card2) {
				return -1 * card1.Attribute.CompareTo(card2.Attribute);
			});
			break;
		case UI.EnabledSortType.Job:
			_CharacterCardObject.Sort(delegate(CharacterCardObject card1, CharacterCardObject card2) {
				return -1 * card1.Job.CompareTo(card2.Job);
			});
			break;
		}

		ChangeCardPosition();
	}

	public UIScrollBar scrollbar;
	/// <summary>
	/// Card colliders are switched off while positions change and switched back on afterwards, so
	/// taps are not handled mid-layout. The root then receives the card count and label page 1.
	/// </summary>
	void ChangeCardPosition()
	{
		BroadcastMessage("colliderOnOff",false,SendMessageOptions.DontRequireReceiver);
		
		for(int i =0; i<_CharacterCardObject.Count; i++)
		{
			_CharacterCardObject[i].CardObject.transform.localPosition = new Vector3(i * 174,0f,0f);
			scrollbar.value += 0.001f;
			scrollbar.value -= 0.001f;
		}
		
		transform.root.BroadcastMessage("MyCardCountIs",_CharacterCardObject.Count);
		transform.root.BroadcastMessage("ChangeLabel", 1, SendMessageOptions.DontRequireReceiver);
		BroadcastMessage("colliderOnOff",true,SendMessageOptions.DontRequireReceiver);
	}

	public void SortPopupOpen()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		SortPopup.SetActive(true);
	}
	
	/// <summary>
	/// Copies the caption from the chosen button's child named Label; a button without that child
	/// throws a null reference here.
	/// </summary>
	public void SortButtonTextIs(GameObject typeObj)
	{
		SortText.text = typeObj.transform.FindChild("Label").GetComponent<UILabel>().text;
	}

	/// <summary>
	/// Stores the filter and passes it to every ChangeFilter receiver in this object and its
	/// children; DontRequireReceiver keeps the call silent when there are none.
	/// </summary>
	public void CurrentFilterIs(UI.EnabledFilter filter)
	{
		currentFilterType = filter;
		BroadcastMessage("ChangeFilter", filter, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Cycles through pages 1, 2, 3 and 4, so 4 + 1 = 5 wraps back to 1, then tells the cards which
	/// page to show.
	/// </summary>
	public void NextLabelPage()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		CurrentLabelPage++;
		if(CurrentLabelPage > 4)
			CurrentLabelPage = 1;

		BroadcastMessage("ChangeLabel", CurrentLabelPage, SendMessageOptions.DontRequireReceiver);
	}

	public void DataManipulated()
	{
		DataIsManipulated = true;
	}
}
