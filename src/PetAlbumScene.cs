/*
 * Builds the pet album: one entry per row of the local pet table, first marked not found, then
 * updated from the server's list of discovered pets. Start locates the album panel and calls
 * RequestAlbumData, which fills AlbumData, broadcasts it and sends the first PacketPetAlbum
 * request. RecvPetBookPacket marks the matching entries as found, refreshes the list on the first
 * reply only, and reports the found count. Later requests reuse the cached AlbumData. Other
 * handlers build a detail view for one pet, either from an owned pet or from the table row, and
 * reorder AlbumData by index, grade or attribute.
 */
using UnityEngine;
using System.Collections.Generic;

public class PetAlbumScene : MonoBehaviour
{
    /// <summary>
    /// Stays null until the first RequestAlbumData; once set, later album requests only ask for a
    /// refresh.
    /// </summary>
    private PetAlbumData			AlbumData = null;
    private PetAlbumManager			AlbumPanel;
    /// <summary>
    /// CardBookDataGetter sends a request only while dataReceivedCardCount is below totalCardCount.
    /// </summary>
    private int totalCardCount = 0;
    private int dataReceivedCardCount = 0;

    #region		Life Cycle

    private void Start()
    {
        // GameObject.Find returns null when no object named albumPanel exists, and GetComponent on
        // that null throws.
        AlbumPanel		= GameObject.Find("albumPanel").GetComponent<PetAlbumManager>();

        RequestAlbumData();
    }
    #endregion

    #region		Message Receiver

    private void RequestAlbumData()
    {
        // The album is built once; repeat requests only refresh the list from the data already
        // held.
        if(AlbumData != null)
        {
            transform.root.BroadcastMessage("RefreshAlbumList");
            return;
        }

        // Every table row starts as CantFind and unprinted; the server reply decides which rows
        // become Find.
        var monsterTable = LocalDataManager.Instance.TryGetList<PetData>(LocalDataManager.Type.Pet);

        dataReceivedCardCount = 0;
        totalCardCount = monsterTable.Count;

        AlbumData = new PetAlbumData();

        AlbumData.cardList = new List<PetCard_album>();
        for(int i = 0; i < monsterTable.Count; i++)
        {
            AlbumData.cardList.Add(new PetCard_album ());
            AlbumData.cardList[i].index = monsterTable[i].Index;
            AlbumData.cardList[i].printType = PetAlbumActivateType.CantFind;
            AlbumData.cardList[i].isPrinted = false;
        }
        // The full list goes out before any server data arrives, so every pet is shown as not
        // found at first.
        transform.root.BroadcastMessage(MessageID.PetAlbumMsg.SetPetAlbumData.ToString(), AlbumData);

        // The first request asks from index 0.
        CardBookDataGetter(0);

    }

    private void CardBookDataGetter(int lastReceivedCard)
    {
        if(totalCardCount > dataReceivedCardCount)
        {
            PacketPetAlbum packet = new PacketPetAlbum ();
            packet.Send.LastMonsterBookIndex = lastReceivedCard;
            // The reply is handled by RecvPetBookPacket.
            Singleton<NetworkManager>.Instance.SendPacket (packet, RecvPetBookPacket, false);
        }
    }
    private bool dataThrowed = false;
    private void RecvPetBookPacket(PacketBase packet)
    {
        PacketPetAlbum petBookPacket = (PacketPetAlbum)packet;

        // A Result of 0 is taken as success; any other result leaves the album unchanged and sends
        // no count.
        if(petBookPacket.Recv.Result == 0)
        {
            int findIndex = -1;

            // Each returned pet index is matched to an album entry by a linear search; indexes not
            // present in the table are skipped.
            for(int i = 0; i < petBookPacket.Recv.MonsterBookList.Count; i++)
            {
                for(int j = 0; j < AlbumData.cardList.Count; j++)
                {
                    if(AlbumData.cardList[j].index == petBookPacket.Recv.MonsterBookList[i])
                    {
                        findIndex = j;
                        break;
                    }
                }
                
                if (findIndex == -1) continue;

                // Name, grade and attribute come from the local table, not the packet; an entry
                // with no table row stays CantFind.
                PetData petData = LocalDataManager.Instance.TryGetData<PetData>(LocalDataManager.Type.Pet, AlbumData.cardList [findIndex].index);
                
                if (petData != null)
                {
                    AlbumData.cardList [findIndex].grade    = petData.Class;
                    AlbumData.cardList [findIndex].cardName = petData.Name;
                    AlbumData.cardList [findIndex].attribute= petData.Attribute;
                    AlbumData.cardList [findIndex].serial = petData.Index;
                    AlbumData.cardList [findIndex].printType = PetAlbumActivateType.Find;
                }
                // Reset so a later index with no match is not applied to the previous match's
                // entry.
                findIndex = -1;
            }


            // The list refresh is broadcast only after the first successful reply; the count below
            // is sent after every one.
            if(!dataThrowed)
            {

                transform.root.BroadcastMessage("RefreshAlbumList");
                dataThrowed = true;
            }

            // Counts every entry that is no longer CantFind. For example, 3 found out of 40 pets
            // sends 3.
            int sum = 0;
            for(int i = 0; i < AlbumData.cardList.Count; i++)
            {
                if(AlbumData.cardList[i].printType != PetAlbumActivateType.CantFind)
                    sum ++;
            }
            transform.root.BroadcastMessage ("AddCountText", sum);
        }
    }

    /// <summary>
    /// Refreshes if the album exists; otherwise builds it, which also starts the server request.
    /// </summary>
    private void RequestLocalAlbumData ()
    {
        if(AlbumData != null)
        {
            transform.root.BroadcastMessage(MessageID.HeroAlbumMsg.RefreshAlbumList.ToString());
            return;
        }
        else
        {
            RequestAlbumData();
         
            return;
        }
    }

    /// <summary>
    /// An owned pet is looked up first. If none is found, the table row for the same index is used
    /// instead. Both branches fill the same fields and broadcast the same message.
    /// </summary>
    private void RequestDetailViewInformation(int petIndex)
    {
        PetData petData = Singleton<UserManager>.Instance.GetPetDataByIndex(petIndex);

        if (petData != null)
        {
            MonsterDetailInformation data = new MonsterDetailInformation();

            ///////////////////////////////////////////////////////////////////////
            //	view index data
            data.monsterCardUniqueId			= petIndex.ToString();
            data.locked							= petData.Lock;

            data.monsterCardName				= petData.Name;
            data.monsterCardIllustId			= petData.Index.ToString();

            data.grade							= petData.Class;
            data.attribute						= petData.Attribute;
            data.hp								= petData.Hp;
            data.attack							= petData.Attack;
            data.attackRate						= petData.AttackSpeed;
            data.moveSpeed						= (int)(petData.MoveSpeed * 100f);
            data.attackRange					= (int)(petData.AttackRange * 100f);
            data.toughness						= petData.Toughness;
            // AttributeCorrection is indexed by the attribute enum cast to int.
            data.versusFire						= petData.AttributeCorrection[(int)Type_Attribute.Fire];
            data.versusWater					= petData.AttributeCorrection[(int)Type_Attribute.Water];
            data.versusWind						= petData.AttributeCorrection[(int)Type_Attribute.Wind];
            data.versusLight					= petData.AttributeCorrection[(int)Type_Attribute.Light];
            data.versusDark						= petData.AttributeCorrection[(int)Type_Attribute.Dark];

            // Row 0 of the status maximum table supplies the upper bound sent with each stat.
            StatusMaxValueData maxValueData		= LocalDataManager.Instance.TryGetData<StatusMaxValueData>(LocalDataManager.Type.StatusMaxValue, 0);
            data.maxHP							= maxValueData.Hp;
            data.maxAttack						= maxValueData.Attack;
            data.maxAttackRate					= maxValueData.Rate;
            data.maxMoveSpeed					= maxValueData.Speed;
            data.maxAttackRange					= maxValueData.Range;
            data.maxToughness					= maxValueData.Toughness;
            data.maxVsFire						= maxValueData.Fire;
            data.maxVsWater						= maxValueData.Water;
            data.maxVsWind						= maxValueData.Wind;
            data.maxVsLight						= maxValueData.Light;
            data.maxVsDark						= maxValueData.Dark;



            data.skin							= petData.SkinTypeStr;
            data.sizeText						= petData.SizeType.ToString();
            data.summonMP						= petData.SummonMp;
            data.coolTime						= petData.SkillCoolTime;
            data.multipleAttack					= petData.MultipleAttackCount;
            data.cardAnimationPrefabId			= petData.Index.ToString();
            data.profile						= petData.Introduce;

            // A list is created only if MonsterDetailInformation does not already provide one.
            if(null == data.place)
            {
                data.place						= new List<string>();
            }
            // All four origin values are added in order, whatever their content.
            data.place.Add(petData.Origin1);
            data.place.Add(petData.Origin2);
            data.place.Add(petData.Origin3);
            data.place.Add(petData.Origin4);

			// skill

            MonsterSkillEffectData skillEffectData		= LocalDataManager.Instance.TryGetData<MonsterSkillEffectData>(LocalDataManager.Type.MonsterSkillEffect, petData.SkillEffect);

			if(skillEffectData != null)
            {
                MonsterSkillData skillData		= LocalDataManager.Instance.TryGetData<MonsterSkillData>(LocalDataManager.Type.MonsterSkill, skillEffectData.SkillDataIndex);

				if(skillData != null)
                {
					data.skillName		= skillData.Name;
					data.skillDetail	= skillData.Introduce;

				    int tempSkillValue = 0;
				
					// Picks the effect value for the pet's size; a size not listed leaves the
					// value at 0.
					switch(petData.SizeType)
                    {
					    case Type_MonsterSize.Small :
						    tempSkillValue		= skillEffectData.Small_1;
						    break;
					    case Type_MonsterSize.Medium :
						    tempSkillValue		= skillEffectData.Medium_1;
						    break;
					    case Type_MonsterSize.Large :
						    tempSkillValue		= skillEffectData.Big_1;
						    break;
					    case Type_MonsterSize.Giant :
						    tempSkillValue		= skillEffectData.Large_1;
						    break;
					}

					// The first "{0}" placeholder is filled with the value, so "Heals {0}" with 30
					// becomes "Heals 30".
					data.skillSimpleDescription			= skillData.Introduce2.Replace("{0}", tempSkillValue.ToString());
				}
			}

            transform.root.BroadcastMessage(MessageID.HeroAlbumMsg.SetDetailInformationData.ToString(), data);
        }
        else
        {
            // Assumes the table has a row for petIndex; a null result throws at Copy(). Size is
            // set on the value returned by Copy().
            petData = LocalDataManager.Instance.TryGetData<PetData>(LocalDataManager.Type.Pet, petIndex).Copy();
            petData.Size = 1000;

            MonsterDetailInformation data = new MonsterDetailInformation();
            // From here the fields are filled exactly as in the owned-pet branch.
            data.monsterCardUniqueId                       = petIndex.ToString();
            data.locked                         = petData.Lock;

            data.monsterCardName                = petData.Name;
            data.monsterCardIllustId            = petData.Index.ToString();

            data.grade                          = petData.Class;
            data.attribute                      = petData.Attribute;
            data.hp                             = petData.Hp;
            data.attack                         = petData.Attack;
            data.attackRate                     = petData.AttackSpeed;
            data.moveSpeed                      = (int)(petData.MoveSpeed * 100f);
            data.attackRange                    = (int)(petData.AttackRange * 100f);
            data.toughness                      = petData.Toughness;
            data.versusFire                     = petData.AttributeCorrection[(int)Type_Attribute.Fire];
            data.versusWater                    = petData.AttributeCorrection[(int)Type_Attribute.Water];
            data.versusWind                     = petData.AttributeCorrection[(int)Type_Attribute.Wind];
            data.versusLight                    = petData.AttributeCorrection[(int)Type_Attribute.Light];
            data.versusDark                     = petData.AttributeCorrection[(int)Type_Attribute.Dark];

            StatusMaxValueData maxValueData     = LocalDataManager.Instance.TryGetData<StatusMaxValueData>(LocalDataManager.Type.StatusMaxValue, 0);
            data.maxHP                          = maxValueData.Hp;
            data.maxAttack                      = maxValueData.Attack;
            data.maxAttackRate                  = maxValueData.Rate;
            data.maxMoveSpeed                   = maxValueData.Speed;
            data.maxAttackRange                 = maxValueData.Range;
            data.maxToughness                   = maxValueData.Toughness;
            data.maxVsFire                      = maxValueData.Fire;
            data.maxVsWater                     = maxValueData.Water;
            data.maxVsWind                      = maxValueData.Wind;
            data.maxVsLight                     = maxValueData.Light;
            data.maxVsDark                      = maxValueData.Dark;



            data.skin                           = petData.SkinTypeStr;
            data.sizeText                       = petData.SizeType.ToString();
            data.summonMP                       = petData.SummonMp;
            data.coolTime                       = petData.SkillCoolTime;
            data.multipleAttack                 = petData.MultipleAttackCount;
            data.cardAnimationPrefabId          = petData.Index.ToString();
            data.profile                        = petData.Introduce;

            if(null == data.place)
            {
                data.place                      = new List<string>();
            }
            data.place.Add(petData.Origin1);
            data.place.Add(petData.Origin2);
            data.place.Add(petData.Origin3);
            data.place.Add(petData.Origin4);

            // skill

            MonsterSkillEffectData skillEffectData      = LocalDataManager.Instance.TryGetData<MonsterSkillEffectData>(LocalDataManager.Type.MonsterSkillEffect, petData.SkillEffect);


            if(skillEffectData != null)
            {
                MonsterSkillData skillData      = LocalDataManager.Instance.TryGetData<MonsterSkillData>(LocalDataManager.Type.MonsterSkill, skillEffectData.SkillDataIndex);


                if(skillData != null)
                {
                    data.skillName      = skillData.Name;
                    data.skillDetail    = skillData.Introduce;

                    int tempSkillValue = 0;

                    // Same size-to-value mapping as in the owned-pet branch.
                    switch(petData.SizeType)
                    {
                        case Type_MonsterSize.Small :
                            tempSkillValue      = skillEffectData.Small_1;
                            break;
                        case Type_MonsterSize.Medium :
                            tempSkillValue      = skillEffectData.Medium_1;
                            break;
                        case Type_MonsterSize.Large :
                            tempSkillValue      = skillEffectData.Big_1;
                            break;
                        case Type_MonsterSize.Giant :
                            tempSkillValue      = skillEffectData.Large_1;
                            break;
                    }

                    data.skillSimpleDescription = skillData.Introduce2.Replace("{0}", tempSkillValue.ToString());
                }
            }


            transform.root.BroadcastMessage(MessageID.HeroAlbumMsg.SetDetailInformationData.ToString(), data);
        }
    }
    /// <summary>
    /// Reorders AlbumData in place and hands it straight to the panel instead of broadcasting. It
    /// looks the panel up again if the reference is gone and does nothing if it still isn't found.
    /// </summary>
    private void RequestSortData(AlbumSortType type)
    {
        if(AlbumPanel == null)
        {
            AlbumPanel      = GameObject.Find("albumPanel").GetComponent<PetAlbumManager>();
        }

        if(AlbumPanel != null)
        {
            switch(type)
            {
                case AlbumSortType.Default :
                    AlbumData.cardList.Sort(delegate(PetCard_album card1, PetCard_album card2){ return card1.index.CompareTo(card2.index); });
                    AlbumPanel.AlbumDataIs(AlbumData,null);
                    break;
                case AlbumSortType.Class :
                    // Sorted by index first, then by grade. Multiplying the comparison by -1 gives
                    // highest grade first, so grades 3, 5, 1 become 5, 3, 1.
                    AlbumData.cardList.Sort(delegate(PetCard_album card1, PetCard_album card2){ return card1.index.CompareTo(card2.index); });
                    AlbumData.cardList.Sort(delegate(PetCard_album card1, PetCard_album card2){ return -1 * card1.grade.CompareTo(card2.grade); });
                    AlbumPanel.AlbumDataIs(AlbumData,null);
                    break;
                case AlbumSortType.Attribute :
                    AlbumData.cardList.Sort(delegate(PetCard_album card1, PetCard_album card2){ return card1.index.CompareTo(card2.index); });
                    // Index order first, then ascending attribute enum value.
                    AlbumData.cardList.Sort(delegate(PetCard_album card1, PetCard_album card2){ return card1.attribute.CompareTo(card2.attribute); });
                    AlbumPanel.AlbumDataIs(AlbumData,null);
                    break;
            }
        }
    }
    #endregion

    /// <summary>
    /// Unlike RequestSortData, these sort methods broadcast SetPetAlbumData, which re-sends the
    /// whole album to listeners.
    /// </summary>
    private void PetAlbumSortByNumber()
    {
        AlbumData.cardList.Sort(delegate(PetCard_album card1, PetCard_album card2) { return card1.index.CompareTo(card2.index); });
        transform.root.BroadcastMessage(MessageID.PetAlbumMsg.SetPetAlbumData.ToString(), AlbumData);
    }

    private void PetAlbumSortByClass()
    {
        // Highest grade first, using the same -1 reversal as RequestSortData.
        AlbumData.cardList.Sort(delegate(PetCard_album card1, PetCard_album card2) { return -1* card1.grade.CompareTo(card2.grade); });
        transform.root.BroadcastMessage(MessageID.PetAlbumMsg.SetPetAlbumData.ToString(), AlbumData);
    }

    private void PetAlbumSortByAttribute()
    {
        // Ascending by attribute enum value.
        AlbumData.cardList.Sort(delegate(PetCard_album card1, PetCard_album card2) { return card1.attribute.CompareTo(card2.attribute); });
        transform.root.BroadcastMessage(MessageID.PetAlbumMsg.SetPetAlbumData.ToString(), AlbumData);

    }
}
