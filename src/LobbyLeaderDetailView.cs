/*
 * Builds the data for the lobby's card detail, monster equip, rune equip and upgrade views, and
 * sends it with BroadcastMessage from the transform root. The data comes from UserManager's cached
 * cards, pets and runes and from the master data in LocalDataManager. Rune editing works on a
 * staged copy. CopyRuneData snapshots every rune and the chosen card into the two temp fields.
 * RequestChangeRune edits only that copy and resends the page, and RequestRuneChangedApply sends
 * the staged slots to the server. Monster equips, rune equips and upgrades change the live cached
 * records only inside their packet callbacks, and only when the result is 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LobbyLeaderDetailView : MonoBehaviour
{
    /// <summary>
    /// Working copy of the user's whole rune inventory, one Copy() per rune. Staged Card changes
    /// made while editing are made here, not to UserManager's records. CopyRuneData fills it.
    /// </summary>
    private List<RuneData> _tempRuneList;
    /// <summary>
    /// Copy of the card whose runes are being edited. It stays null until CopyRuneData finds a
    /// card, and that null check gates SendSetRuneEquipPage, RequestChangeRune and
    /// RequestRuneChangedApply.
    /// </summary>
    private CardData _tempRuneCardData;

    // Use this for initialization
    void Start()
    {
        // Allocated once here. CopyRuneData clears and refills this same list instead of replacing
        // it.
        _tempRuneList = new List<RuneData>();
    }

    #region 센드 메시지 함수들

    //리더 선택 정보 요청
    private void RequestHeroListData()
    {

    }

    private void AddPopup()
    {

    }

    //카드정보의 잠금
    private void RequestToggleLock(string serial)
    {
        // The serial is parsed as the card's int index. Convert.ToInt32 returns 0 for null and
        // throws FormatException for text that is not a number.
        CardData cardData = Singleton<UserManager>.Instance.GetCardData(Convert.ToInt32(serial));
        if (cardData != null)
        {
            // The lock is toggled only on the locally cached record. No packet is sent from this
            // method.
            cardData.Lock = !cardData.Lock;

            // Sends the new lock state to every component under the root. Without
            // SendMessageOptions, Unity logs an error if no component handles ChangeLockTexture.
            transform.root.BroadcastMessage("ChangeLockTexture", cardData.Lock);
        }
    }

    //리더 선택 요청
    private void RequestSetLeader(string serial)
    {

    }

    //상세 정보 요청
    private void GetCardInform()
    {
        // This always describes the user's current leader card, not a passed-in id. That is why
        // RequestRuneChangeCancel can call it to redraw from the untouched live data.
        CardData cardData = Singleton<UserManager>.Instance.GetCardData(Singleton<UserManager>.Instance.UserData.LeaderCard);
        
        if (cardData != null)
        {
            CardDetailInformation reciveData = new CardDetailInformation();
            reciveData.uniqueId = Singleton<UserManager>.Instance.UserData.LeaderCard.ToString();
            reciveData.locked = cardData.Lock;
            reciveData.Name = cardData.Name;
            reciveData.IllustId = cardData.Index.ToString();
            reciveData.Grade = cardData.Class;
            reciveData.Attribute = cardData.Attribute;
            reciveData.Level = cardData.Level;
            reciveData.MaxLevel = cardData.MaxLevel;
            reciveData.Growth = cardData.GrowthType;
            reciveData.ultimateEvoCount = cardData.UltimateCount;
            reciveData.BonusMP = cardData.BonusMp;
            reciveData.Weapon = cardData.Weapon;
            reciveData.Job = cardData.AttackType;
            reciveData.MultipleAttack = cardData.MultipleAttackCount;
            reciveData.HP = cardData.Hp;
            reciveData.Attack = cardData.Attack;
            reciveData.AttackRate = cardData.AttackSpeed;
            // The float stats are scaled by 100 and truncated to int. For example, a move speed of
            // 1.25 becomes 125 and 0.999 becomes 99.
            reciveData.MoveSpeed = (int)(cardData.MoveSpeed * 100);
            reciveData.AttackReach = (int)(cardData.AttackRange * 100);
            reciveData.Toughness = cardData.Toughness;
            // The correction values are read from indices 1 to 5 and index 0 is not used here, so
            // the array needs at least six entries.
            reciveData.VersusFire = cardData.AttributeCorrection[1];
            reciveData.VersusWater = cardData.AttributeCorrection[2];
            reciveData.VersusWind = cardData.AttributeCorrection[3];
            reciveData.VersusLight = cardData.AttributeCorrection[4];
            reciveData.VersusDark = cardData.AttributeCorrection[5];

            // The maximum values come from the single master-data row with key 0. statusData is
            // used without a null check, so that row must exist.
            StatusMaxValueData statusData = LocalDataManager.Instance.TryGetData<StatusMaxValueData>(LocalDataManager.Type.StatusMaxValue, 0);
            reciveData.MaxHP = statusData.Hp;
            reciveData.MaxAttack = statusData.Attack;
            reciveData.MaxAttackRate = statusData.Rate;
            reciveData.MaxMoveSpeed = statusData.Speed;
            reciveData.MaxAttackReach = statusData.Range;
            reciveData.MaxToughness = statusData.Toughness;
            reciveData.MaxVsFire = statusData.Fire;
            reciveData.MaxVsWater = statusData.Water;
            reciveData.MaxVsWind = statusData.Wind;
            reciveData.MaxVsLight = statusData.Light;
            reciveData.MaxVsDark = statusData.Dark;

            PetData petData = null;
            // A PetId of 0 skips the lookup, so petData stays null and no monster fields are
            // filled.
            if (0 < cardData.PetId)
            {
                petData = Singleton<UserManager>.Instance.GetPetData(cardData.PetId);
            }
            // A null name is what marks the card as having no monster; the other Monster fields
            // keep their defaults.
            reciveData.MonsterName_Equipped = null;
            if (petData != null)
            {
                reciveData.MonsterName_Equipped = petData.Name;
                // The icon id and the unique id are both taken from the pet's Index, not from its
                // Id.
                reciveData.MonsterIconId = petData.Index.ToString();
                reciveData.MonsterUniqueId = petData.Index.ToString();
                reciveData.MonsterCardAttribute = petData.Attribute;
                reciveData.MonsterGrade = petData.Class;
                reciveData.MonsterSize = petData.SizeType;
            }

            // One entry is made per slot in the card's RuneList, in slot order. A slot whose rune
            // can't be found gets null, so the positions still line up with the slots.
            List<string> runeIddList = new List<string>();
            for (int i = 0; i < cardData.RuneList.Count; i++)
            {
                RuneData runeData = Singleton<UserManager>.Instance.GetRuneData(cardData.RuneList[i]);
                if (runeData != null)
                {
                    runeIddList.Add(runeData.Index.ToString());
                }
                else
                {
                    runeIddList.Add(null);
                }
            }
            reciveData.RuneId_Equipped = runeIddList;
            reciveData.MaxRuneSlot = cardData.MaxRuneSlot;
            reciveData.Profile = cardData.Introduce;
            reciveData.Gender = cardData.Gender;
            reciveData.Age = cardData.Age;
            reciveData.Hobby = cardData.Hobby;
            reciveData.Personality = cardData.Personality;
            reciveData.origin = cardData.Origin;
            reciveData.SdCharacterPrefabId = cardData.Index.ToString();
            // This is true only while Level is below MaxLevel. For example, 29/30 gives true and
            // 30/30 gives false.
            reciveData.upgradePossible = (cardData.Level < cardData.MaxLevel);

            transform.root.BroadcastMessage("DetailInformationIs", reciveData);
        }
    }

    //카드 정보에 따른 변경 가능한 몬스터 정보 리스트
    private void RequestCandidateMonster(string cardId)
    {
        // Nothing is broadcast when no card matches the parsed index.
        CardData cardData = Singleton<UserManager>.Instance.GetCardData(Convert.ToInt32(cardId));

        if (cardData != null)
        {
            CandidateMonster liatMonster = new CandidateMonster();
            liatMonster.currentUserCardUniqueId = cardData.Index.ToString();
            // True when this card already has a monster attached.
            liatMonster.isEquippedAnotherMonster = (0 < cardData.PetId);

            liatMonster.Monster = new List<CardListMonster>();
            PetData petData = null;
            CardListMonster monsterListData = null;
            // Every pet the user owns is listed, including pets equipped on other cards.
            // isEquipped and the userCard fields tell those apart.
            List<PetData> petList = Singleton<UserManager>.Instance.GetPetList();
            for (int i = 0; i < petList.Count; i++)
            {
                petData = petList[i];

                if (petData != null)
                {
                    monsterListData = new CardListMonster();
                    monsterListData.monsterUniqueId = petData.Id.ToString();
                    monsterListData.monsterIllustId = petData.Index.ToString();
                    // A locked pet is reported as not sellable; the two flags are always opposite.
                    monsterListData.Sell_Possibility = !petData.Lock;
                    monsterListData.isLock = petData.Lock;
                    monsterListData.monsterCardName = petData.Name;
                    monsterListData.hp = petData.Hp;                        //생명력
                    monsterListData.attack = petData.Attack;                //공격력
                    monsterListData.size = petData.Size;                    //Size
                    monsterListData.grade = petData.Class;                 //등급
                    monsterListData.attribute = petData.Attribute;          //속성
                    monsterListData.mp = petData.SummonMp;                  //소환mp
                    monsterListData.cooldown = petData.SkillCoolTime;       //쿨다운
                    // The skill name is resolved in two steps. The pet's SkillEffect key gives a
                    // MonsterSkillEffectData, and its SkillDataIndex gives the MonsterSkillData.
                    // If either lookup misses, skillName stays null and skillDetail is left unset.
                    monsterListData.skillName = null;
                    MonsterSkillEffectData tempMonsterSkillEffectData = LocalDataManager.Instance.TryGetData<MonsterSkillEffectData>(LocalDataManager.Type.MonsterSkillEffect, petData.SkillEffect);
                    if (tempMonsterSkillEffectData != null)
                    {
                        MonsterSkillData monsterSkillData = LocalDataManager.Instance.TryGetData<MonsterSkillData>(LocalDataManager.Type.MonsterSkill, tempMonsterSkillEffectData.SkillDataIndex);
                        if (monsterSkillData != null)
                        {
                            monsterListData.skillName = monsterSkillData.Name;          //스킬명
                            monsterListData.skillDetail = monsterSkillData.Introduce;     //스킬정보
                        }
                    }
                    
                    // Reset before the equip check so a pet with no card reports no card name and
                    // isEquipped false.
                    monsterListData.userCardName = null;
                    monsterListData.isEquipped = false;

                    //몬스터가 장착한 카드
                    if (0 < petData.Card)
                    {
                        CardData equipCard = Singleton<UserManager>.Instance.GetCardData(petData.Card);
                        if (equipCard != null)
                        {
                            monsterListData.userCardName = equipCard.Name;                      //카드이름(영웅)
                            monsterListData.userCardLevel = equipCard.Level;                    //카드레벨
                            monsterListData.userCardGrade = equipCard.Class;                    //카드등급
                            monsterListData.userCardIndex = equipCard.Index;
                            monsterListData.isEquipped = true;
                        }
                    }
                    monsterListData.MonsterSize = petData.SizeType;

                    liatMonster.Monster.Add(monsterListData);
                }
            }

            transform.root.BroadcastMessage(MessageID.CardManagementMsg.SetCandidateMonster.ToString(), liatMonster);
        }
    }

    //요청 몬스터 변경
    private void ChangeMonsterCard(ChangeMonsterCardData changeMonsterCardData)
    {
        //몬스터 장착 변경
        PacketMonsterEquip sendPacket = new PacketMonsterEquip();
        // Only the request is sent here. The local card and pet links are rewritten in
        // NetRecvMonsterEquip once the server replies.
        sendPacket.Send.CardIndex = Convert.ToInt32(changeMonsterCardData.TargetId);
        sendPacket.Send.MonsterId = Convert.ToUInt64(changeMonsterCardData.MonsterCardId);
        Singleton<NetworkManager>.Instance.SendPacket(sendPacket, NetRecvMonsterEquip);
    }

    //몬스터 장착 변경 요청
    private void NetRecvMonsterEquip(PacketBase packet)
    {
        PacketMonsterEquip recvPacket = (PacketMonsterEquip)packet;

        // Only result 0 changes local data; any other result leaves everything as it was and
        // broadcasts nothing.
        if (0 == recvPacket.Recv.Result)
        {
            DetailViewManagement.MonsterCard_Equipped equippedMonster = new DetailViewManagement.MonsterCard_Equipped();

            // When the returned MonsterId is 0, equippedMonster is broadcast with its default
            // fields.
            if (0 < recvPacket.Recv.MonsterId)
            {
                PetData petData = Singleton<UserManager>.Instance.GetPetData(recvPacket.Recv.MonsterId);        //서버 가 장착 후 바로 내려 주면 필요 없다.
                equippedMonster.name = petData.Name;
                equippedMonster.serial = petData.Id;
                equippedMonster.index = petData.Index;
                equippedMonster.grade = petData.Class;
                equippedMonster.size = petData.SizeTypeStr;
                equippedMonster.attribute = petData.Attribute;
            }

            //로컬 데이타 갱신
            CardData cardData = Singleton<UserManager>.Instance.GetCardData(recvPacket.Recv.CardIndex);
            
            // The old pet is released before PetId is overwritten, because PetId is the only link
            // to it. Otherwise the old pet would keep pointing at this card.
            if (cardData.PetId != 0)
            {
                //기존 몬스터데이터
                PetData OldPetData = Singleton<UserManager>.Instance.GetPetData(cardData.PetId);
                OldPetData.Card = 0;
            }
            // After this, the card points to the new pet, and the lines below point that pet back
            // at the card, so the link goes both ways.
            cardData.PetId = recvPacket.Recv.MonsterId;

            // No pet is found when the id is 0, so in that case nothing is linked back.
            PetData petData2 = Singleton<UserManager>.Instance.GetPetData(recvPacket.Recv.MonsterId);
            if (petData2 != null)
            {
                petData2.Card = recvPacket.Recv.CardIndex;
            }

            transform.root.BroadcastMessage(MessageID.LobbyMsg.ChangeEquippedMonsterCard.ToString(), equippedMonster);
        }
    }

    //현재 카드 룬 정보 생성
    private void CopyRuneData(string cardId)
    {
        CardData cardData = Singleton<UserManager>.Instance.GetCardData(Convert.ToInt32(cardId));

        if (cardData != null)
        {
            // Cleared first so repeated calls replace the snapshot instead of appending
            // duplicates.
            _tempRuneList.Clear();
            for (int i = 0; i < Singleton<UserManager>.Instance.GetRuneList().Count; i++)
            {
                // Each rune is copied so staged changes to Card stay out of UserManager's records
                // until the server confirms.
                _tempRuneList.Add(Singleton<UserManager>.Instance.GetRuneList()[i].Copy());
            }

            _tempRuneCardData = cardData.Copy();
            // The copy gets its own new slot list, so slot edits in RequestChangeRune write only
            // to this list and not to cardData.RuneList.
            _tempRuneCardData.RuneList = new List<ulong>(cardData.RuneList);
        }
    }

    //변경 페이지 정보로 갱신
    private void SendSetRuneEquipPage()
    {
        // Does nothing until CopyRuneData has staged a card.
        if (_tempRuneCardData != null)
        {
            RuneChangePageData runeData = new RuneChangePageData();
            runeData.grade = _tempRuneCardData.Class;
            runeData.CardUniqueId = _tempRuneCardData.Index.ToString();
            // UnlockedRuneSlot is the card's current slot count. MaxRuneSlot is the cap
            // FormulaManager gives for the card's class and MaxUltimate.
            runeData.UnlockedRuneSlot = _tempRuneCardData.MaxRuneSlot;
            runeData.MaxRuneSlot = FormulaManager.GetCardMaxRuneSlot(_tempRuneCardData.Class, _tempRuneCardData.MaxUltimate);
            runeData.cardIllust = _tempRuneCardData.Index.ToString();
            runeData.RuneList = new List<Rune_Detailpage>();
            // The two equipped-rune arrays are allocated only when the staged card has at least
            // one slot.
            if (0 < _tempRuneCardData.RuneList.Count)
            {
                runeData.EquippedRunesIllustId = new string[_tempRuneCardData.RuneList.Count];
                runeData.EquippedRunesUniqueId = new string[_tempRuneCardData.RuneList.Count];

                for (int i = 0; i < _tempRuneCardData.RuneList.Count; i++)
                {
                    // Slot ids come from the staged list, but they are resolved against
                    // UserManager's live rune records.
                    RuneData equippedRune = Singleton<UserManager>.Instance.GetRuneData(_tempRuneCardData.RuneList[i]);
                    if (equippedRune != null)
                    {
                        runeData.EquippedRunesIllustId[i] = equippedRune.Index.ToString();      //장착 룬 리스트 아이콘
                        runeData.EquippedRunesUniqueId[i] = equippedRune.Id.ToString();           //장착 룬 리스트 시리얼 번호
                    }
                    else
                    {
                        // "0" marks a slot whose rune can't be found, in both arrays, so the
                        // positions stay aligned with the slots.
                        runeData.EquippedRunesIllustId[i] = "0";      //장착 룬 리스트 아이콘
                        runeData.EquippedRunesUniqueId[i] = "0";           //장착 룬 리스트 시리얼 번호
                    }
                }
            }

            Rune_Detailpage rune_Detailpage = null;
            RuneData runeMydata = null;
            // Every rune in the staged inventory becomes one row, whether it is equipped or not.
            for (int i = 0; i < _tempRuneList.Count; i++)
            {
                runeMydata = _tempRuneList[i];
                rune_Detailpage = new Rune_Detailpage();
                rune_Detailpage.runeUniqueId = runeMydata.Id.ToString();                       //룬 유니크 번호
                rune_Detailpage.RuneIllustId = runeMydata.Index.ToString();                     //룬 ID
                rune_Detailpage.RuneName = runeMydata.Name.ToString();                            //룬 이름
                rune_Detailpage.EquippedCardIllust = null;                          //장착된 카드 번호
                if (0 < runeMydata.Card)
                {
                    // The row's card field gets the rune's Card index as a string. The attribute
                    // field takes the rune's own Attribute.
                    rune_Detailpage.EquippedCardIllust = runeMydata.Card.ToString();                     //장착된 카드 번호
                    rune_Detailpage.EquippedCardAttribute = runeMydata.Attribute;                //장착된 카드 속성
                }
                rune_Detailpage.EquippedSameRune = false;                          //장착여부 같아도 다시 장착가능
                rune_Detailpage.RunePower = runeMydata.Power;                              //전투력
                rune_Detailpage.Class = runeMydata.Class;                              //룬 등급
                
                // EquippedSameRune becomes true if any rune in the staged card's slots has the
                // same RuneSkill as this one. That includes the rune itself when it sits in one of
                // this card's slots. For example, a rune already in slot 0 matches itself.
                for (int j = 0; j < _tempRuneCardData.RuneList.Count; j++)
                {
                    RuneData equippedRune = Singleton<UserManager>.Instance.GetRuneData(_tempRuneCardData.RuneList[j]);
                    if(equippedRune != null && runeMydata != null)
                    {
                        if(runeMydata.RuneSkill == equippedRune.RuneSkill)
                        {
                            rune_Detailpage.EquippedSameRune = true;
                        }
                    }
                }
                runeData.RuneList.Add(rune_Detailpage);
            }
            transform.root.BroadcastMessage(MessageID.CardManagementMsg.SetRuneEquipPage.ToString(), runeData);
        }
    }
    
    //룬 장착 페이지 전환 요청
    private void RequestRuneEquipPage(string cardId)
    {
        // The snapshot must be taken first, because SendSetRuneEquipPage reads only the staged
        // copies.
        CopyRuneData(cardId);
        SendSetRuneEquipPage();
    }

    //룬 탈착 요청
    public void RequestUnequipAllRunes(string cardId)
    {
        CardData cardData = Singleton<UserManager>.Instance.GetCardData(Convert.ToInt32(cardId));

        if (cardData != null)
        {
            // Asks the server for one 0 id per slot; for example, 3 slots sends [0, 0, 0]. The
            // reply goes to the same handler as a normal apply.
            PacketRuneEquip sendPacket = new PacketRuneEquip();
            sendPacket.Send.CardIndex = Convert.ToInt32(cardId);
            sendPacket.Send.RuneIdList = new List<ulong>();
            for (int i = 0; i < cardData.MaxRuneSlot; i++)
            {
                sendPacket.Send.RuneIdList.Add(0);
            }
            Singleton<NetworkManager>.Instance.SendPacket(sendPacket, NetRecvRuneEquip);
        }
    }

    //룬 장착 조합 적용
    private void NetRecvRuneEquip(PacketBase packet)
    {
        PacketRuneEquip recvPacket = (PacketRuneEquip)packet;

        if (0 == recvPacket.Recv.Result)
        {
            CardData cardData = Singleton<UserManager>.Instance.GetCardData(Convert.ToInt32(recvPacket.Recv.CardIndex));
            if (cardData != null)
            {
                ulong runeId = 0;

                // Each returned id is applied to the same slot index in cardData.RuneList, so that
                // list needs at least as many entries as the reply.
                if (null != recvPacket.Recv.RuneIdList)
                {
                    for (int i = 0; i < recvPacket.Recv.RuneIdList.Count; i++)
                    {
                        runeId = recvPacket.Recv.RuneIdList[i];

                        // For a nonzero id, any rune still in that slot is released before the new
                        // rune is linked. If the new rune can't be found, the slot is left
                        // unchanged.
                        if (0 < runeId)
                        {
                            RuneData runeData = Singleton<UserManager>.Instance.GetRuneData(runeId);
                            if (runeData != null)
                            {
                                if (0 < cardData.RuneList[i])
                                {
                                    RuneData prevRune = Singleton<UserManager>.Instance.GetRuneData(cardData.RuneList[i]);
                                    if (prevRune != null)
                                    {
                                        prevRune.Card = 0;
                                    }
                                }

                                runeData.Card = cardData.Index;
                                cardData.RuneList[i] = runeId;
                            }
                        }
                        else
                        {
                            // For a 0 id, the slot is cleared only when the rune currently in it
                            // can be found.
                            RuneData prevRune = Singleton<UserManager>.Instance.GetRuneData(cardData.RuneList[i]);
                            if (prevRune != null)
                            {
                                prevRune.Card = 0;
                                cardData.RuneList[i] = 0;
                            }
                        }
                    }
                }

                //재 복사가 필요 
                CopyRuneData(recvPacket.Recv.CardIndex.ToString());
            }

            //페이지 전송
            SendSetRuneEquipPage();
        }
    }

    //룬 변경 요청
    public void RequestChangeRune(ChangeRune changeRune)
    {
        // Requests for any card other than the staged one are ignored. For example, with card 12
        // staged, a CardUniqueId of "15" does nothing.
        if (_tempRuneCardData != null && _tempRuneCardData.Index == Convert.ToInt32(changeRune.CardUniqueId))
        {
            //장착 리스트가 있다면, 리스트 정보 갱신
            //리스트 정보가 없다면, 신규
            ulong prevRuneId = _tempRuneCardData.RuneList[changeRune.TargetRuneSlot];
            if (prevRuneId != 0)
            {
                // Releases the previous rune in the staged inventory; only the first copy with a
                // matching Id is changed.
                for (int i = 0; i < _tempRuneList.Count; i++)
                {
                    if (_tempRuneList[i].Id == prevRuneId)
                    {
                        _tempRuneList[i].Card = 0;
                        break;
                    }
                }
            }

            //신규 보유 리스트에 장착
            ulong newRuneId = Convert.ToUInt64(changeRune.EquipRuneUniqueId);
            // The slot takes the parsed id even if no staged rune has that Id.
            _tempRuneCardData.RuneList[changeRune.TargetRuneSlot] = newRuneId;
            
            // Only this rune's staged Card is reassigned. No other card's slot list is edited
            // here, and nothing is sent to the server.
            for (int i = 0; i < _tempRuneList.Count; i++)
            {
                if (_tempRuneList[i].Id == newRuneId)
                {
                    _tempRuneList[i].Card = _tempRuneCardData.Index;
                    break;
                }
            }

            //페이지 전송
            SendSetRuneEquipPage();
        }
    }

    //룬 변경 적용
    public void RequestRuneChangedApply(string cardId)
    {
        if (_tempRuneCardData != null && _tempRuneCardData.Index == Convert.ToInt32(cardId))
        {
            PacketRuneEquip sendPacket = new PacketRuneEquip();
            sendPacket.Send.CardIndex = Convert.ToInt32(cardId);
            sendPacket.Send.RuneIdList = new List<ulong>();
            // Sends exactly MaxRuneSlot ids, starting at slot 0, so the staged list must have at
            // least that many entries. Live data changes only when NetRecvRuneEquip handles the
            // reply.
            for (int i = 0; i < _tempRuneCardData.MaxRuneSlot; i++)
            {
                sendPacket.Send.RuneIdList.Add(_tempRuneCardData.RuneList[i]);
            }
            Singleton<NetworkManager>.Instance.SendPacket(sendPacket, NetRecvRuneEquip);
        }
    }

    //취소요청
    public void RequestRuneChangeCancel(string cardId)
    {
        // The staged copies are left as they are; the next CopyRuneData replaces them.
        GetCardInform();    //원본에서 다시 상세 정보 요청.
    }

    //업그레이드 페이지 요청 (버튼을 누르면 바로 갱신 하여 보여준다.)
    //업그레이드 정보 요청
    private void RequestUpgradeDataInfo(string index)
    {
        CardData cardData = Singleton<UserManager>.Instance.GetCardData(Convert.ToInt32(index));

        if (cardData != null)
        {
            UpgradeData data = new UpgradeData();
            // Concatenating with "" gives the same decimal text as Index.ToString().
            data.spinePrefabId = "" + cardData.Index;
            data.CardUniqueId = "" + cardData.Index;
            data.illustId = "" + cardData.Index;
            data.name = cardData.Name;
            data.CurrentGold = Singleton<UserManager>.Instance.UserData.Gold;
            data.CurrentCharacterLevel = cardData.Level;
            data.MaxLevel = cardData.MaxLevel;
            data.UpgradeTable = new List<StatusTable>();
            StatusTable table = null;
            int gold = 0;
            // Builds one row per level from the current level to MaxLevel, inclusive. For example,
            // level 5 with a maximum of 8 gives rows for 5, 6, 7 and 8. When Level is above
            // MaxLevel, the table is empty.
            for (int lv = data.CurrentCharacterLevel; lv <= data.MaxLevel; lv++)
            {
                // NeedGold is read without a null check, so a CardUpgradeNeedGold row must exist
                // for every level in that range.
                gold = LocalDataManager.Instance.TryGetData<CardUpgradeNeedGoldData>(LocalDataManager.Type.CardUpgradeNeedGold, lv).NeedGold;
                table = new StatusTable { HP = cardData.GetHp(lv), Attack = cardData.GetAttack(lv), UpgradeCost = gold };
                data.UpgradeTable.Add(table);
            }
            transform.root.BroadcastMessage(MessageID.CardManagementMsg.SetUpgradeData.ToString(), data);
        }
    }

    //업그레이드 결과 요청
    private void RequestUpgradeResultInfo(UpgradeRequestData upgradeRequestData)
    {
        PacketCardUpgrade sendPacket = new PacketCardUpgrade();
        // Local level and gold are not touched here; they change in NetRecvCardUpgrade if the
        // server accepts.
        sendPacket.Send.CardIndex = Convert.ToInt32(upgradeRequestData.id);
        sendPacket.Send.TargetLevel = upgradeRequestData.TargetLevel;
        Singleton<NetworkManager>.Instance.SendPacket(sendPacket, NetRecvCardUpgrade);
    }

    //레벨업 정보 업데이트
    private void NetRecvCardUpgrade(PacketBase packet)
    {
        PacketCardUpgrade recvPacket = (PacketCardUpgrade)packet;

        if (0 == recvPacket.Recv.Result)
        {
            if (recvPacket.Recv != null)
            {
                CardData cardData = Singleton<UserManager>.Instance.GetCardData(recvPacket.Recv.CardIndex);
                if (cardData != null)
                {
                    // The card's level is set to the requested target level and the gold to the
                    // server's remaining total. Both happen only on result 0.
                    cardData.Level = recvPacket.Recv.TargetLevel;
                }
                Singleton<UserManager>.Instance.UserData.Gold = recvPacket.Recv.UserGold;
            }

            transform.root.BroadcastMessage(MessageID.CardManagementMsg.UpgradeSuccess.ToString(), true);
        }
        else
        {
            //실패 팝업
            transform.root.BroadcastMessage(MessageID.CardManagementMsg.UpgradeSuccess.ToString(), false);
        }
    }

    //슬롯 갱신 요청
    private void HeroDataRefresh(int index)
    {
        // The refresh data is rebuilt from the cache each time, not passed in.
        transform.root.BroadcastMessage(MessageID.HeroManagement.HeroCardDataRefresh.ToString(), HeroCardDataGenerate(index));
    }
    private CardManagermentScene.HeroCardUpgradedData HeroCardDataGenerate(int cardIndex)
    {
        // reciveData is used without a null check, so cardIndex must name a card the user owns.
        CardData reciveData = Singleton<UserManager>.Instance.GetCardData(cardIndex);

        CardManagermentScene.HeroCardUpgradedData cardData = new CardManagermentScene.HeroCardUpgradedData
        {
            index = cardIndex,
            attack = reciveData.Attack,
            hp = reciveData.Hp,
            level = reciveData.Level,
            mpBonus = reciveData.BonusMp
        };
        return cardData;
    }
    #endregion
}
