/*
 * Drives a scrolling list of hero cards. CandidateListIs stores the candidate data and restores
 * the sort order saved in PlayerPrefs under "HeroListSortType". It then sorts the shared CardData
 * list in place and hands the data to a fixed pool of HeroCard objects. Pool cards beyond the data
 * count are parked at the origin and hidden, and a timer asks every card to check its position
 * every 0.1 seconds. Changing the sort saves the new choice and tells each card to refresh its
 * position, while filter and label-page changes are broadcast by message name to the whole
 * hierarchy. CandidateListIs must run first, because sorting and party-tag changes read
 * Data.CardData.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using UI;

using UnityEngine;

public class HeroCandidateManager : MonoBehaviour
{
    public CandidateMembers Data;
    public GameObject CharacterCardPrefab;
    public GameObject SortPopup;
    public GameObject CardListScrollView;

    public EnabledSortType currentSortType;

    public UILabel SortText;
    public UIScrollBar scrollbar;
    public MyCardCount HeroCount;
    /// <summary>
    /// Pool of card objects; it may hold more cards than there are candidates, and the extra ones
    /// are hidden.
    /// </summary>
    public List<GameObject> Cards;
    public GameObject maxLengthObj;

    private int CurrentLabelPage = 1;
    /// <summary>
    /// Spacing between neighbouring cards, passed to each HeroCard and used to place the end
    /// marker.
    /// </summary>
    private float cardToCardDistance = 174f;

    public void CandidateListIs(CandidateMembers data)
    {
        Data = data;

        if (PlayerPrefs.HasKey("HeroListSortType"))
        {
            string enumString = PlayerPrefs.GetString("HeroListSortType");
            // The saved string must be an EnabledSortType name, otherwise Enum.Parse throws.
            currentSortType = (EnabledSortType)Enum.Parse(typeof(EnabledSortType), enumString);
        }
        else
        {
            PlayerPrefs.SetString("HeroListSortType", EnabledSortType.Default.ToString());
            currentSortType = EnabledSortType.Default;
        }

        SetSortButtonText(currentSortType.ToString());

        // Sorts Data.CardData before the cards receive the data below, so cards are filled in the
        // sorted order.
        CurrentSortTypeIs(currentSortType);
		
        this.gameObject.SetActive(true);

        if (Data.CardData != null)
        {
            // Puts the end marker at the last card's slot, e.g. 5 cards give x = 4 * 174 = 696.
            maxLengthObj.transform.localPosition = new Vector3((Data.CardData.Count - 1) * cardToCardDistance,
            	maxLengthObj.transform.localPosition.y, maxLengthObj.transform.localPosition.z);

            HeroCount.MyCardCountIs(data.CardData.Count);
        }

        for (int n = 0; n < Cards.Count; n++)
        {
            if (Data.CardData.Count <= n)
            {
                Cards[n].transform.localPosition = Vector3.zero;
                if (Cards[n].activeInHierarchy)
                {
                    Cards[n].SetActive(false);
                }
            }
            else
            {
                Cards[n].GetComponent<HeroCard>().cardToCardDistance = cardToCardDistance;
                Cards[n].GetComponent<HeroCard>().SetData(Data);
            }
        }

		// Cancelling first keeps repeated calls from stacking several 0.1-second timers.
		CancelInvoke("CheckCardPosition");
        InvokeRepeating("CheckCardPosition", 0f, 0.1f);
    }


    public void ListRefresh(string changedCardId)
    {
        for (int n = 0; n < Cards.Count; n++)
        {
            Cards[n].GetComponent<HeroCard>().RefreshLabel(changedCardId);
        }
    }


	void CheckCardPosition()
	{
        for (int n = 0; n < Cards.Count; n++)
        {
            Cards[n].GetComponent<HeroCard>().CheckPosition();
        }
	}

    public void CurrentSortTypeIs(EnabledSortType sorttype)
    {
        currentSortType = sorttype;
        PlayerPrefs.SetString("HeroListSortType", currentSortType.ToString());

        switch (sorttype)
        {
            case EnabledSortType.Default: // 파티순으로 보기
                // Negating CompareTo sorts in descending order; for the bool, true ranks above
                // false, so party members come first.
                Data.CardData.Sort(delegate(PartyMember_ForPartyManager card1, PartyMember_ForPartyManager card2)
                {
                    return -1 * card1._isJoinedParty.CompareTo(card2._isJoinedParty);
                });
                break;
            case EnabledSortType.Level: // 레벨순으로 보기
                Data.CardData.Sort(delegate(PartyMember_ForPartyManager card1, PartyMember_ForPartyManager card2)
                {
                    return -1 * card1.Level.CompareTo(card2.Level);
                });
                break;
            case EnabledSortType.Attack: // 공격력순으로 보기
                Data.CardData.Sort(delegate(PartyMember_ForPartyManager card1, PartyMember_ForPartyManager card2)
                {
                    return -1 * card1.Attack.CompareTo(card2.Attack);
                });
                break;
            case EnabledSortType.HP: // 체력순으로 보기
                Data.CardData.Sort(delegate(PartyMember_ForPartyManager card1, PartyMember_ForPartyManager card2)
                {
                    return -1 * card1.HP.CompareTo(card2.HP);
                });
                break;
            case EnabledSortType.Grade: // Class순으로 보기
                Data.CardData.Sort(delegate(PartyMember_ForPartyManager card1, PartyMember_ForPartyManager card2)
                {
                    return -1 * card1.Grade.CompareTo(card2.Grade);
                });
                break;
            case EnabledSortType.BonusMP: // 전투시 획득mp순으로 보기
                Data.CardData.Sort(delegate(PartyMember_ForPartyManager card1, PartyMember_ForPartyManager card2)
                {
                    return -1 * card1.BonusMP.CompareTo(card2.BonusMP);
                });
                break;
            // Attribute and Job are not negated, so they sort in ascending order.
            case EnabledSortType.Attribute: // Attribute순으로 보기
                Data.CardData.Sort(delegate(PartyMember_ForPartyManager card1, PartyMember_ForPartyManager card2)
                {
                    return card1.Attribute.CompareTo(card2.Attribute);
                });
                break;
            case EnabledSortType.Job: // Job순으로 보기
                Data.CardData.Sort(delegate(PartyMember_ForPartyManager card1, PartyMember_ForPartyManager card2)
                {
                    return card1.Job.CompareTo(card2.Job);
                });
                break;
            default:
                break;
        }
        // The cards already hold the same list object, so they only need to re-read their
        // positions.
        ChangeCardPosition();
    }

    public void SortPopupOpen()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        this.SortPopup.SetActive(true);
    }

    private void SortButtonTextIs(string Text)
    {
        SortText.text = Text;
    }

    /// <summary>
    /// Maps enum names to display words, e.g. Grade gives "Sort by Class" and Level gives "Sort by
    /// Level".
    /// </summary>
    private void SetSortButtonText(string text)
    {
        if (text.Equals("Grade"))
        {
            text = "Class";
        }

        if (text.Equals("Default"))
        {
            text = "Party";
        }

        if (text.Equals("BonusMP"))
        {
            text = "MP";
        }

        SortText.text = "Sort by " + text;
    }

    /// <summary>
    /// The sign of changedIndex encodes joining (positive) or leaving (negative), and its absolute
    /// value is matched against IllustId. For example, -12 marks the member with IllustId 12 as out
    /// of the party.
    /// </summary>
    private void SetHeroCardPartyTag(int changedIndex)
    {
        // 데이터 변경
        for (int n = 0; n < Data.CardData.Count; n++)
        {
            if (Convert.ToUInt32(Data.CardData[n].IllustId) == Mathf.Abs(changedIndex))
            {
                if (changedIndex > 0)
                {
                    Data.CardData[n]._isJoinedParty = true;
                }
                else
                {
                    Data.CardData[n]._isJoinedParty = false;
                }
                // Only the first matching member is updated.
                break;
            }
        }

        for (int n = 0; n < Cards.Count; n++)
        {
            // Every card receives the signed value, including cards whose data did not match.
            Cards[n].GetComponent<HeroCard>().SetPartyTag(changedIndex);
        }
    }

    private void ChangeCardPosition()
    {
        for (int n = 0; n < Cards.Count; n++)
        {
            Cards[n].GetComponent<HeroCard>().RefreshPosition();
        }
    }

    public void CurrentFilterIs(EnabledFilter filter)
    {
        // Every component under the root with a ChangeFilter method receives the filter;
        // DontRequireReceiver suppresses the error when none exists.
        transform.root.BroadcastMessage("ChangeFilter", filter, SendMessageOptions.DontRequireReceiver);
    }

    public void NextLabelPage()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        // Cycles through pages 1 to 4, so page 4 advances to 5 and wraps back to 1.
        CurrentLabelPage++;

        if (CurrentLabelPage > 4)
        {
            CurrentLabelPage = 1;
        }

        transform.root.BroadcastMessage("ChangeLabel", CurrentLabelPage, SendMessageOptions.DontRequireReceiver);
    }

    public void Touched_Back()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        Singleton<SceneManager>.Instance.GoBackPage();
    }

    private void CallToSelectPopup()
    {
    }
}
