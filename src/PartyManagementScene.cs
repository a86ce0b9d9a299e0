/*
 * Builds the party editing screen's view data from UserManager's saved parties and owned cards,
 * and applies slot edits back to those parties. Message handlers first record a target slot in
 * _partyNumber and _position, through RequestPartyMemberCandidateList or ChangePartyMemberPos.
 * RequestChangePartyMember then writes into that recorded slot, so the order of calls matters.
 * Results reach other components by BroadcastMessage from the root transform. After an edit, the
 * party's bonus MP is recomputed and handed to partyScrollScript.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PartyManagementScene : MonoBehaviour
{
    /// <summary>
    /// The slot to edit: set by RequestPartyMemberCandidateList or ChangePartyMemberPos, then read
    /// by RequestChangePartyMember and SetBonusMpText.
    /// </summary>
    private int _partyNumber    = 0;    // 중개 해주는 값
    private int _position       = 0;    // 중개 해주는 값

    public HeroListPartyDataReceiver partyScrollScript;
    #region     UserData

    private CardData            _tempRuneCardData           = null;
    private List<RuneData>      _tempRuneList               = new List<RuneData>();

    #endregion

    /************************************************************************/
    /* 파티 데이터를 요청합니다                                                  */
    /************************************************************************/
    private void RequestPartyListData()
    {
        // The bonus MP list is copied into a new list item by item, so the view data gets its own
        // list.
        PartyListData partyListData     = new PartyListData();
        partyListData.PartyList         = new List<PartyData_ForPartyManager>();
        partyListData.PartyMpBonus      = new List<int>();

        for (int index = 0; index < Singleton<UserManager>.Instance.UserData.CardGroupBonusMpList.Count; index++)
        {
            partyListData.PartyMpBonus.Add(Singleton<UserManager>.Instance.UserData.CardGroupBonusMpList[index]);
        }

        for (int loop1 = 0; loop1 < Singleton<UserManager>.Instance.UserData.PartyList.Count; loop1++)                  //  파티 넘버
        {
            PartyData_ForPartyManager partyData = new PartyData_ForPartyManager();
            partyData.PartyMember = new List<PartyMember_ForPartyManager>();

            // Each saved party is a list of card indexes, with 0 meaning an empty slot.
            for (int loop2 = 0; loop2 < Singleton<UserManager>.Instance.UserData.PartyList[loop1].Count; loop2++)      //  한 파티 인원
            {
                CardData tCardData                  = Singleton<UserManager>.Instance.GetCardData(Singleton<UserManager>.Instance.UserData.PartyList[loop1][loop2]);
                PartyMember_ForPartyManager member  = null;

                // A null card gives a null member, and it is still added, so member positions keep
                // matching slot positions.
                SetCardData(tCardData, out member, true);

                partyData.PartyMember.Add(member);
            }

            partyListData.PartyList.Add(partyData);
        }

        // BroadcastMessage calls the named method on every component of the root object and its
        // children.
        transform.root.BroadcastMessage(MessageID.PartyManagementMsg.SetPartyListData.ToString(), partyListData);
    }

    /************************************************************************/
    /* 영웅 후보 리스트 요청
	 * position에 해당하는 칸에 들어갈 수 있는 리스트
    /************************************************************************/
    private void RequestPartyMemberCandidateList(TargetPartyPosition position)
    {
        _partyNumber        = position.PartyNumber;
        _position           = position.Position;

        CandidateMembers tList   = new CandidateMembers();
        tList.CardData           = new List<PartyMember_ForPartyManager>();

        // Every owned card is offered, including cards that already sit in some party; those are
        // only flagged.
        for (int loop1 = 0; loop1 < Singleton<UserManager>.Instance.GetCardList().Count; loop1++)
        {
            CardData temp       = Singleton<UserManager>.Instance.GetCardList()[loop1];
            bool isJoinedParty  = false;    // 파티에 있는가 없는가

            for (int loop2 = 0; loop2 < Singleton<UserManager>.Instance.UserData.PartyList.Count; loop2++)
            {
                for (int loop3 = 0; loop3 < Singleton<UserManager>.Instance.UserData.PartyList[loop2].Count; loop3++)
                {
                    // The flag is OR-ed over every slot of every party. For example, card 12 in
                    // party 2 is flagged joined even while a slot in party 0 is being filled.
                    isJoinedParty   = isJoinedParty || (temp.Index == Singleton<UserManager>.Instance.UserData.PartyList[loop2][loop3]);
                }
            }


            PartyMember_ForPartyManager member  = null;
            SetCardData(temp, out member, isJoinedParty);

            tList.CardData.Add(member);
        }

        transform.root.BroadcastMessage(MessageID.PartyManagementMsg.SetCandidateListData.ToString(), tList);
    }

    /************************************************************************/
    /* 파티원 삭제 처리                                                        */
    /************************************************************************/
    private void RemovePartyMember(TargetPartyPosition pos)
    {
        ChangePartyMemberPos(pos);

        // Clearing a slot reuses the change path; the empty string selects the removal branch.
        RequestChangePartyMember(string.Empty);     // String.Empty 는 "" 비어있는 상태를 뜻합니다.
    }

    /************************************************************************/
    /* 파티원 교체 요청하기 이전 교체대상 확인                                       */
    /************************************************************************/
    public void ChangePartyMemberPos(TargetPartyPosition pos)
    {
        _partyNumber        = pos.PartyNumber;
        _position           = pos.Position;
    }

    public void RequestChangePartyMember(string cardId)
    {
        List<List<int>> tempParty   = Singleton<UserManager>.Instance.UserData.PartyList;

        // An out-of-range party or slot skips the edit, but SetBonusMpText below still runs.
        if (Singleton<UserManager>.Instance.UserData.PartyList.Count > _partyNumber 
            && tempParty[_partyNumber].Count > _position)
        {
            if(string.Empty == cardId)  // 빈칸 선택
            {
                // 카드 id 임시 저장
                int removedCardId = tempParty[_partyNumber][_position];
                // The slot is zeroed before PartyMemberUseCheck, so the tag is cleared (sent as a
                // negative index) only if the card sits in no other slot.
                tempParty[_partyNumber][_position] = 0;

                // 카드 사용중인지 확인.
                if(!PartyMemberUseCheck(removedCardId))
                    transform.root.BroadcastMessage(MessageID.HeroManagement.SetHeroCardPartyTag.ToString(), -removedCardId);
            }
            else
            {
                // 영웅이 그 자리에 원래 있는 경우
                if (0 != tempParty[_partyNumber][_position])
                {
                    // An occupied slot is emptied first, with the same tag handling as a removal.
                    int removedCardId = tempParty[_partyNumber][_position];
                    tempParty[_partyNumber][_position] = 0;

                    // 카드 사용중인지 확인.
                    if(!PartyMemberUseCheck(removedCardId))
                        transform.root.BroadcastMessage(MessageID.HeroManagement.SetHeroCardPartyTag.ToString(), -removedCardId);
                }
                // cardId must be a numeric string such as the uniqueId from SetCardData; otherwise
                // Convert.ToInt32 throws.
                int addedCardIndex = Convert.ToInt32(cardId);

                // 이 영웅이 이 파티에 있었는지 확인합니다.
                Int32 tempRemoveIndex   = -1;
                // This keeps a hero from appearing twice in one party. For example, party [5,7,0]
                // with _position 2 and cardId "7" finds 7 at i=1, zeroes it and broadcasts
                // RemoveDuplicateMember for slot 1. It then writes 7 into slot 2, giving [5,0,7].
                for(int i = 0; i<tempParty[_partyNumber].Count; i++)
                {
                    if(addedCardIndex == tempParty[_partyNumber][i])
                    {
                        tempRemoveIndex     = i;
                        tempParty[_partyNumber][i] = 0;

                        transform.root.BroadcastMessage("RemoveDuplicateMember"
                            , new TargetPartyPosition
                            {
                                PartyNumber = _partyNumber,
                                Position    = i
                            });
                        break;
                    }
                }

                // 카드 사용중인지 상태 정보 갱신
                transform.root.BroadcastMessage(MessageID.HeroManagement.SetHeroCardPartyTag.ToString(), addedCardIndex);
                // 실제 변경사항 반영
                tempParty[_partyNumber][_position] = addedCardIndex;
            }

            // Recomputed from the whole party after the edit; empty slots go through
            // GetCardData(0) like any other index.
            Singleton<UserManager>.Instance.UserData.CardGroupBonusMpList[_partyNumber] = FormulaManager.GetCardGroupBonusMp(
                tempParty[_partyNumber].ConvertAll(index => Singleton<UserManager>.Instance.GetCardData(index)), Singleton<UserManager>.Instance.UserData.GuildAltarLevel, 0);
        }

        SetBonusMpText();

        //  완료되면 Singleton<UserManager>.Instance.UserData.PartyList에 반영
        Singleton<UserManager>.Instance.UserData.PartyList  = tempParty;
    }

    /// <summary>
    /// Sends a two-item list to the scroll view: the party's bonus MP first, then the party number.
    /// </summary>
    private void SetBonusMpText()
    {
        List<int> mp = new List<int>();
        mp.Add(Singleton<UserManager>.Instance.UserData.CardGroupBonusMpList[_partyNumber]);
        mp.Add(_partyNumber);
        partyScrollScript.MpBonusSet(mp);
    }

    /// <summary>
    /// 파티원으로 설정되어있는지 검사
    /// </summary>
    /// <param name="cardIndex"></param>
    /// <returns></returns>
    private bool PartyMemberUseCheck(int cardIndex)
    {
        // Returns true as soon as the index appears in any slot of any party.
        for (int i = 0; i < Singleton<UserManager>.Instance.UserData.PartyList.Count; i++)
        {
            for(int j = 0; j < Singleton<UserManager>.Instance.UserData.PartyList[i].Count; j++)
            {
                // Index 0 marks an empty slot, so it is never reported as in use.
                if (false == cardIndex.Equals(0))
                {
                    if (Singleton<UserManager>.Instance.UserData.PartyList[i][j].Equals(cardIndex))
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Snapshots every rune and the given card into the _temp fields. The card's rune id list is
    /// placed into a new list of its own. Nothing happens if the card is not found.
    /// </summary>
    private void CopyRuneData(string cardId)
    {
        CardData tempCardData   = Singleton<UserManager>.Instance.GetCardData(Convert.ToInt32(cardId));

        if (tempCardData != null)
        {
            _tempRuneList.Clear();

            for (int index = 0; index < Singleton<UserManager>.Instance.GetRuneList().Count; index++)
            {
                _tempRuneList.Add(Singleton<UserManager>.Instance.GetRuneList()[index].Copy());
            }

            _tempRuneCardData   = tempCardData.Copy();
            _tempRuneCardData.RuneList  = new List<UInt64>(tempCardData.RuneList);
        }
    }

    /// <summary>
    /// Maps a CardData to the member view model; a null card yields a null member.
    /// </summary>
    private void SetCardData(CardData cardData, out PartyMember_ForPartyManager member, bool isJoinedParty)
    {
        if(null == cardData)
        {
            member  = null;
            return;
        }

        member  = new PartyMember_ForPartyManager();

        // Both flags take isJoinedParty, so every member built by RequestPartyListData gets true
        // for each.
        member._isLeader        = isJoinedParty;
        member._isLock          = cardData.Lock;
        member._isJoinedParty   = isJoinedParty;

        member.Name         = cardData.Name;
        member.uniqueId     = cardData.Index.ToString();
        member.IllustId     = cardData.Index.ToString();
        member.Attribute    = cardData.Attribute;
        member.Job          = cardData.AttackType;


        member.Level        = cardData.Level;
        member.MaxLevel     = cardData.MaxLevel;

        member.HP           = cardData.Hp;
        member.Attack       = cardData.Attack;
        member.Grade        = cardData.Class;
        member.Origin       = cardData.Origin;

        member.SummonCost   = cardData.SummonMp;
        member.BonusMP      = cardData.BonusMp;
        // The range is scaled by 100 and truncated to an int, so 1.5 becomes 150.
        member.AttackReach  = (int)(cardData.AttackRange * 100);

        // The pet name stays null, and the other pet fields keep their defaults, when the card has
        // no pet that GetPetData finds.
        member.MonsterCardName_Equipped = null;

        PetData petData  = Singleton<UserManager>.Instance.GetPetData(cardData.PetId);

        if(petData != null)
        {
            member.MonsterCardName_Equipped         = petData.Name;
            member.MonsterCardSize_Equipped         = petData.SizeType;
            member.MonsterCardAttribute_Equipped    = petData.Attribute;
            member.MonsterCardGrade_Equipped        = petData.Class;
        }


        // The view shares the card's rune id list rather than a new list.
        member.RuneId_Equipped          = cardData.RuneList;
        member.MaxRuneSlot              = cardData.MaxRuneSlot;
    }
}

/// <summary>
/// Pairs a thumbnail with the party number and slot position it belongs to.
/// </summary>
public class HeroListCardThumbnail_withPage
{
    public int partyNumber;
    public int position;
    public HeroListCardThumbnail data;
}
