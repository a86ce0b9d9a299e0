/*
 * Shows a horizontally scrolling list of character cards built from received candidate data and
 * keeps the list sorted. CandidateListIs destroys the previous cards, copies each entry into a
 * CandidateMember and starts cardGenerator, which spawns one card object per frame and then
 * applies the stored sort. Sorting reorders the list, and ChangeCardPosition lays the cards out by
 * list index, broadcasts the card count and resets every card label to page 1. The sort type is
 * kept in a field, so a sort chosen while cards are still spawning is applied once they all exist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CandidateManager : MonoBehaviour 
{
    /// <summary>
    /// One entry per shown card; CardObject is filled by cardGenerator and destroyed by
    /// garbageCardDestroy.
    /// </summary>
    public List<CandidateMember> _CharacterCardObject;
	private UI.EnabledSortType currentSortType = UI.EnabledSortType.Level;
	private int CurrentLabelPage = 1;
    
    public GameObject CardListPanel;
	public GameObject CharacterCardPrefab;
    public GameObject SortPopup;

    public GameObject CardListScrollView;
	public UILabel SortText;
    
    /// <summary>
    /// When true, the first slot is left for removeCard and every card shifts one slot to the
    /// right.
    /// </summary>
    bool RemoveCardActive = false;
       public GameObject removeCard;

	public UIScrollBar scrollbar;
	
    public void RemoveCardOn(bool remove)
    {
        RemoveCardActive = remove;       
    }

    public void CandidateListIs(CandidateMembers data)
    {
        this.gameObject.SetActive(true);
        // Old card objects are destroyed before the list is replaced; otherwise no entry would
        // refer to them and they would stay in the scene.
        garbageCardDestroy();
        _CharacterCardObject = ChangeDataType(data);
        StartCoroutine(cardGenerator());
    }

    public List<CandidateMember> ChangeDataType(CandidateMembers data)
    {
        List<CandidateMember> temp = new List<CandidateMember>();
        // CardObject is not copied, so each new entry has no card object until cardGenerator
        // creates one.
        for(int i=0;i<data.CardData.Count;i++)
        {
            CandidateMember _temp = new CandidateMember();
           
           _temp.Attack = data.CardData[i].Attack;
           _temp.uniqueId = data.CardData[i].uniqueId;
           _temp.AttackReach = data.CardData[i].AttackReach;
           _temp.BonusMP = data.CardData[i].BonusMP;
           _temp.Attribute = data.CardData[i].Attribute;
           _temp.HP = data.CardData[i].HP;
           _temp.Grade = data.CardData[i].Grade;
           _temp.IllustId = data.CardData[i].IllustId;
           _temp.Job = data.CardData[i].Job;
           _temp.Level = data.CardData[i].Level;
           _temp.MaxLevel = data.CardData[i].MaxLevel;
           _temp.SummonCost = data.CardData[i].SummonCost;
           _temp.Origin = data.CardData[i].Origin;
           _temp.MaxRuneSlot = data.CardData[i].MaxRuneSlot;
           _temp.Name = data.CardData[i].Name;
           _temp._isJoinedParty = data.CardData[i]._isJoinedParty;
           _temp._isLeader = data.CardData[i]._isLeader;
           _temp._isLock = data.CardData[i]._isLock;
           _temp.MonsterCardAttribute_Equipped = data.CardData[i].MonsterCardAttribute_Equipped;
           _temp.MonsterCardGrade_Equipped = data.CardData[i].MonsterCardGrade_Equipped;
           _temp.MonsterCardName_Equipped = data.CardData[i].MonsterCardName_Equipped;
           _temp.MonsterCardSize_Equipped = data.CardData[i].MonsterCardSize_Equipped;
           _temp.RuneId_Equipped = data.CardData[i].RuneId_Equipped;

           temp.Add(_temp);
        }
        return temp;
    }
    
    void garbageCardDestroy()
    {
        if(removeCard.activeInHierarchy == true)
        {
            removeCard.SetActive(false);
        }
        if(_CharacterCardObject != null)
        {
            for(int i = 0;i< _CharacterCardObject.Count;i++)
            {
               Destroy(_CharacterCardObject[i].CardObject);
            }
            _CharacterCardObject.Clear();
        }
    }
    
    IEnumerator cardGenerator()
    {
        int index = 0;
        if(RemoveCardActive)
        {
            removeCard.SetActive(RemoveCardActive);
        }
        
		scrollbar.value = 0;
        // The yield at the end of each pass spreads instantiation over Count frames, one card per
        // frame.
        while(index < _CharacterCardObject.Count)
        { 
            _CharacterCardObject[index].CardObject = Instantiate(CharacterCardPrefab) as GameObject;
            _CharacterCardObject[index].CardObject.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
            _CharacterCardObject[index].CardObject.transform.parent = CardListScrollView.transform;
            // PrintLabel receives the member itself, so the card can read every copied stat.
            _CharacterCardObject[index].CardObject.SendMessage("PrintLabel" , _CharacterCardObject[index]);
            index++; 
            yield return null;
        }
        // Applies the remembered sort, including one that was requested during spawning and
        // returned early.
        CurrentSortTypeIs( currentSortType );
    }

	public void CurrentSortTypeIs(UI.EnabledSortType sorttype)
	{
		currentSortType = sorttype;
		// While cards are still being built, cardGenerator applies currentSortType once it finishes.
		if(_CharacterCardObject.Exists(card => card.CardObject == null))
		{
			return;
		}
        switch(sorttype)
		{			
		case UI.EnabledSortType.Default:
			// Default sorts by name ascending; every other case multiplies the comparison by -1
			// for descending order, e.g. levels 3, 7, 5 become 7, 5, 3. List.Sort is not stable,
			// so cards with equal keys may swap places.
			_CharacterCardObject.Sort((card1, card2) => card1.Name.CompareTo(card2.Name));
			break;
		case UI.EnabledSortType.Level:
			_CharacterCardObject.Sort((card1, card2) => -1 * card1.Level.CompareTo(card2.Level));
			break;
		case UI.EnabledSortType.Attack:
			_CharacterCardObject.Sort((card1, card2) => -1 * card1.Attack.CompareTo(card2.Attack));
			break;
		case UI.EnabledSortType.HP:
			_CharacterCardObject.Sort((card1, card2) => -1 * card1.HP.CompareTo(card2.HP));
			break;
		case UI.EnabledSortType.Grade:
			_CharacterCardObject.Sort((card1, card2) => -1 * card1.Grade.CompareTo(card2.Grade));
			break;
		case UI.EnabledSortType.BonusMP:
			_CharacterCardObject.Sort((card1, card2) => -1 * card1.BonusMP.CompareTo(card2.BonusMP));
			break;
          case UI.EnabledSortType.Attribute:
            _CharacterCardObject.Sort((card1, card2) => -1 * card1.Attribute.CompareTo(card2.Attribute));
            break;
        }
		ChangeCardPosition();
	}

	private void ChangeCardPosition()
    {
		// Colliders are off while cards move and are turned back on at the end.
		BroadcastMessage("colliderOnOff", false, SendMessageOptions.DontRequireReceiver);	
        for(int i = 0 ; i < _CharacterCardObject.Count ; i++)
        {
            // Slots are 174 units wide: with the remove card shown, index 2 lands at 2*174+174 =
            // 522, otherwise at 348.
            _CharacterCardObject[i].CardObject.transform.localPosition = new Vector3(i * 174 + (RemoveCardActive ? 174 : 0), 0 , 0);
		    // Raising and then lowering the value by the same step sets the scroll bar twice per
		    // card and leaves it where it was.
		    scrollbar.value += 0.001f;
		    scrollbar.value -= 0.001f;
        }

		// Sent without DontRequireReceiver, so Unity reports an error if nothing under the root
		// handles MyCardCountIs.
		transform.root.BroadcastMessage("MyCardCountIs", _CharacterCardObject.Count);
		
		transform.root.BroadcastMessage("ChangeLabel", 1, SendMessageOptions.DontRequireReceiver);
        
		BroadcastMessage("colliderOnOff", true, SendMessageOptions.DontRequireReceiver);	
    }

	public void SortPopupOpen()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		this.SortPopup.SetActive(true);
	}
	
	public void SortButtonTextIs(GameObject typeObj)
	{
		// Copies the text of the chosen option's child named Label onto the sort button.
		SortText.text = typeObj.transform.FindChild("Label").GetComponent<UILabel>().text;
	}

    public void CurrentFilterIs(UI.EnabledFilter filter)
    {
        transform.root.BroadcastMessage("ChangeFilter", filter, SendMessageOptions.DontRequireReceiver);
    }
    
    public void NextLabelPage()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        CurrentLabelPage++;
        // Pages cycle from 1 to 4, and the page after 4 is 1.
        if(CurrentLabelPage > 4)
        { CurrentLabelPage = 1; }
		
		transform.root.BroadcastMessage("ChangeLabel", CurrentLabelPage, SendMessageOptions.DontRequireReceiver);
    }

}
