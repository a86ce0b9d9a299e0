/*
 * Backs a monster management screen. Each Request method builds a view object from the user's pet
 * data and the local tables, then sends it to the objects under the root with BroadcastMessage.
 * Selling and upgrading send packets, and their replies update UserManager before the outcome is
 * broadcast; the lock toggle changes the pet locally. Monster ids arrive as strings and are parsed
 * per method: to UInt64 for pet lookups, to UInt32 for sell requests and to Int32 for upgrade
 * requests. Pet sizes are divided by 1000 for display and for pricing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MonsterManagementScene : MonoBehaviour 
{
    // Use this for initialization
    void Start()
    {
        // Starts this screen's sub tutorial as soon as the object starts.
        Singleton<SceneManager>.Instance.StartTutorial(TutorialManager.Index.Tutorial_Sub_4_9);
    }

    #region monster list logic


    /// <summary>
    /// Builds one list entry per pet in UserManager's list order and broadcasts the whole list at
    /// once. An empty pet list broadcasts an empty list.
    /// </summary>
    void RequestMonsterListData()
    {
        MonsterCardListData data = new MonsterCardListData();

        data.monsterCard = new List<MonsterCard>();

        MonsterCard monsterCard = null;

        List<PetData> petDataList = Singleton<UserManager>.Instance.GetPetList();

        for (int i = 0; i < petDataList.Count; ++i) 
        {
            PetData petData = petDataList [i];

            monsterCard = new MonsterCard();

            monsterCard.monsterUniqueId = petData.Id.ToString();

            monsterCard.monsterIllustId = petData.Index.ToString();

			// In the list, a pet can be sold only when it is unlocked and has no assigned card
			// (Card is 0). The detail panel checks the lock alone.
			monsterCard.Sell_Possibility = !petData.Lock && (0 == petData.Card);
            
            // Giant is the only size that cannot be upgraded.
            monsterCard.Upgrade_Possibility = !(Type_MonsterSize.Giant == petData.SizeType);

            monsterCard.isLock = petData.Lock;

            monsterCard.monsterCardName = petData.Name;

            monsterCard.hp = petData.Hp;

            monsterCard.attack = petData.Attack;

            monsterCard.size = petData.Size;

            monsterCard.grade = petData.Class;

            monsterCard.attribute = petData.Attribute;

            monsterCard.mp = petData.SummonMp;

            monsterCard.cooldown = petData.SkillCoolTime;

            // The skill is found in two steps, effect row first and then skill row; if either is
            // missing, the skill fields stay unset.
            MonsterSkillEffectData monsterSkillEffectData = LocalDataManager.Instance.TryGetData<MonsterSkillEffectData>(LocalDataManager.Type.MonsterSkillEffect, petData.SkillEffect);

            if(monsterSkillEffectData != null)
            {
                MonsterSkillData monsterSkillData = LocalDataManager.Instance.TryGetData<MonsterSkillData>(LocalDataManager.Type.MonsterSkill, monsterSkillEffectData.SkillDataIndex);

                if(monsterSkillData != null)
                {
                    monsterCard.skillName = monsterSkillData.Name;

                    monsterCard.skillDetail = monsterSkillData.Introduce;

                    int value = 0;

                    // Picks the effect value for the pet's size: Small uses Small_1, Medium uses
                    // Medium_1, Large uses Big_1 and Giant uses Large_1. Any other size leaves the
                    // value at 0.
                    switch(petData.SizeType)
                    {
                        case Type_MonsterSize.Small:
                        {
                            value = monsterSkillEffectData.Small_1;
                        }break;

                        case Type_MonsterSize.Medium:
                        {
                            value = monsterSkillEffectData.Medium_1;
                        }break;

                        case Type_MonsterSize.Large:
                        {
                            value = monsterSkillEffectData.Big_1;
                        }break;

                        case Type_MonsterSize.Giant:
                        {
                            value = monsterSkillEffectData.Large_1;
                        }break;
                    }

                    // Fills the {0} in the short description with that value; for example, a
                    // Medium pet whose Medium_1 is 15 turns {0} into 15.
                    monsterCard.skillSimpleDescription = monsterSkillData.Introduce2.Replace("{0}", value.ToString());
                }
            }

            // Cleared so that a pet with no matching owned card shows no card name; level and
            // grade then keep their defaults.
            monsterCard.userCardName = null;

            CardData cardData = Singleton<UserManager>.Instance.GetCardData(petData.Card);

            if(cardData != null)
            {
                monsterCard.userCardName = cardData.Name;

                monsterCard.userCardLevel = cardData.Level;

                monsterCard.userCardGrade = cardData.Class;
            }

            data.monsterCard.Add(monsterCard);
        }

        // Send message to child
        transform.root.BroadcastMessage(MessageID.MonsterCardManagementMsg.SetMonsterListData.ToString(), data);
    }

    #endregion monster list logic

    #region Monster detail panel logic

    /// <summary>
    /// Both detail requests build the same data and differ only in the message they broadcast. An
    /// unknown id broadcasts null.
    /// </summary>
    void RequestMonsterDetailData(string monsterId)
    {
        // Send message to child
        transform.root.BroadcastMessage(MessageID.MonsterCardManagementMsg.SetMonsterDetailData.ToString(), MonsterDetailDataGenerator(monsterId));
    }

    void RequestRefreshMonsterDetailData(string monsterId)
    {
        // Send message to child
        transform.root.BroadcastMessage(MessageID.MonsterCardManagementMsg.RefreshMonsterDetailData.ToString(), MonsterDetailDataGenerator(monsterId));
    }

    /// <summary>
    /// Parses the id as UInt64 and returns null when the user has no such pet. Otherwise it copies
    /// the pet's stats, skill, origins and assigned card, plus the table-wide maxima, into one
    /// object.
    /// </summary>
    MonsterDetailInformation MonsterDetailDataGenerator(string id)
    {
        PetData petData = Singleton<UserManager>.Instance.GetPetData(Convert.ToUInt64(id));

        if (petData != null)
        {
            MonsterDetailInformation monsterData = new MonsterDetailInformation();

            monsterData.locked = petData.Lock;

            monsterData.monsterCardIllustId = petData.Index.ToString();

            monsterData.monsterCardUniqueId = petData.Id.ToString();

            monsterData.monsterCardName = petData.Name;

            monsterData.monsterCardDetail = petData.Introduce;

            monsterData.grade = petData.Class;

            monsterData.attribute = petData.Attribute;

            monsterData.sizeText = petData.SizeType.ToString();

            monsterData.skin = petData.SkinTypeStr;

            monsterData.summonMP = petData.SummonMp;

            monsterData.coolTime = petData.SkillCoolTime;

            monsterData.multipleAttack = petData.MultipleAttackCount;

            monsterData.hp = petData.Hp;

            monsterData.attack = petData.Attack;

            // Move speed and attack range are scaled by 100 and truncated to int; for example,
            // 1.257 becomes 125.
            monsterData.moveSpeed = (int)(petData.MoveSpeed * 100);

            monsterData.attackRate = petData.AttackSpeed;

            monsterData.attackRange = (int)(petData.AttackRange * 100);

            monsterData.toughness = petData.Toughness;

            // The correction array is indexed by each Type_Attribute value.
            monsterData.versusFire = petData.AttributeCorrection[(int)Type_Attribute.Fire];

            monsterData.versusWater = petData.AttributeCorrection[(int)Type_Attribute.Water];

            monsterData.versusWind = petData.AttributeCorrection[(int)Type_Attribute.Wind];

            monsterData.versusLight = petData.AttributeCorrection[(int)Type_Attribute.Light];

            monsterData.versusDark = petData.AttributeCorrection[(int)Type_Attribute.Dark];

            MonsterSkillEffectData monsterSkillEffectData = LocalDataManager.Instance.TryGetData<MonsterSkillEffectData>(LocalDataManager.Type.MonsterSkillEffect, petData.SkillEffect);

            if(monsterSkillEffectData != null)
            {
                MonsterSkillData monsterSkillData = LocalDataManager.Instance.TryGetData<MonsterSkillData>(LocalDataManager.Type.MonsterSkill, monsterSkillEffectData.SkillDataIndex);

                if(monsterSkillData != null)
                {
                    monsterData.skillName = monsterSkillData.Name;

                    monsterData.skillDetail = monsterSkillData.Introduce;
                }
            }

            monsterData.place = new List<string>();

            monsterData.profile = petData.Introduce;

            // Origin1 to Origin4 are added in order, so place always has four entries, whatever
            // their content.
            monsterData.place.Add(petData.Origin1);

            monsterData.place.Add(petData.Origin2);

            monsterData.place.Add(petData.Origin3);

            monsterData.place.Add(petData.Origin4);

            monsterData.cardAnimationPrefabId = petData.Index.ToString();

            // Write max data

            StatusMaxValueData statusMaxValueData = LocalDataManager.Instance.TryGetData<StatusMaxValueData>(LocalDataManager.Type.StatusMaxValue, 0);

            // The bar maxima come from StatusMaxValue row 0, which is shared by every pet.
            monsterData.maxHP = statusMaxValueData.Hp;

            monsterData.maxAttack = statusMaxValueData.Attack;

            monsterData.maxAttackRate = statusMaxValueData.Rate;

            monsterData.maxMoveSpeed = statusMaxValueData.Speed;

            monsterData.maxAttackRange = statusMaxValueData.Range;

            monsterData.maxToughness = statusMaxValueData.Toughness;

            monsterData.maxVsFire = statusMaxValueData.Fire;

            monsterData.maxVsWater = statusMaxValueData.Water;

            monsterData.maxVsWind = statusMaxValueData.Wind;

            monsterData.maxVsLight = statusMaxValueData.Light;

            monsterData.maxVsDark = statusMaxValueData.Dark;

            monsterData.userCardName = null;

            // The assigned card's fields are filled only when the user owns a card with the pet's
            // Card index.
            CardData cardData = Singleton<UserManager>.Instance.GetCardData(petData.Card);

            if(cardData != null)
            {
                monsterData.userCardAttribute = cardData.Attribute;

                monsterData.userCardIllustId = cardData.Index.ToString();

                monsterData.userCardName = cardData.Name;

                monsterData.userCardLevel = cardData.Level;

                monsterData.userCardMaxLevel = cardData.MaxLevel;

                monsterData.userCardGrade = cardData.Class;
            }

			monsterData.Sell_Possibility = !petData.Lock;
            
            monsterData.Upgrade_Possibility = !(Type_MonsterSize.Giant == petData.SizeType);

            return monsterData;
        }

        return null;
    }

    #endregion Monster detail panel logic


    #region Sell monster panel logic

    /// <summary>
    /// Each pet adds its class's Price times its Size, divided by 1000 and truncated per pet. For
    /// example, Price 30 and Size 1250 give 37500 / 1000 = 37.5, which adds 37. Unknown ids and
    /// classes without a price row add nothing, and an empty list yields 0.
    /// </summary>
    void RequestCardsPrice(List<string> monsterIdList)
    {
        int price = 0;

        for (int i = 0; i < monsterIdList.Count; ++i) 
        {
            PetData petData = Singleton<UserManager>.Instance.GetPetData(Convert.ToUInt64(monsterIdList[i]));

            if(petData != null)
            {
                MonsterPricePerClassData monsterPricePerClassData = LocalDataManager.Instance.TryGetData<MonsterPricePerClassData>(LocalDataManager.Type.MonsterPricePerClass, petData.Class);

                if(monsterPricePerClassData != null)
                {
                    int rawPrice = monsterPricePerClassData.Price * petData.Size;

                    price += (int)(rawPrice / 1000f);
                }
            }
        }

        // Send message to child
        transform.root.BroadcastMessage(MessageID.MonsterCardManagementMsg.SetCardsPrice.ToString(), price);
    }



    /// <summary>
    /// The UInt32 list built here stays on the packet, and the reply reads it back to know which
    /// monsters to remove.
    /// </summary>
    void RequestCardsSell(List<string> monserIdList)
    {

        PacketMonsterSell packet = new PacketMonsterSell();

        packet.Send.MonsterIdList = new List<UInt32>();

        for (int i = 0; i < monserIdList.Count; i++)
        {
            packet.Send.MonsterIdList.Add(Convert.ToUInt32(monserIdList[i]));
        }

        Singleton<NetworkManager>.Instance.SendPacket(packet, NetRecvMonsterSell);

    }





    /// <summary>
    /// On a zero Result, removes each id sent in the request, takes the server's gold total and
    /// broadcasts the gold earned. Any other Result changes nothing and broadcasts nothing.
    /// </summary>
    void NetRecvMonsterSell(PacketBase packet)
    {

        PacketMonsterSell Res = (PacketMonsterSell)packet;


        if (Res.Recv.Result == 0)
        {
            for (int i = 0; i < Res.Send.MonsterIdList.Count; ++i)
            {
                Singleton<UserManager>.Instance.RemoveMonster(Res.Send.MonsterIdList[i]);

            }

            Singleton<UserManager>.Instance.UserData.Gold = Res.Recv.UserGold;

			// Send message to child
			transform.root.BroadcastMessage(MessageID.MonsterCardManagementMsg.EarnedGold.ToString(),Res.Recv.EarnedGold);

        }
    }
    #endregion Sell monster panel logic





    #region Upgrade monster panel logic
    /// <summary>
    /// Builds the upgrade preview. The pet's size type picks both the MonsterUpgrade row and the
    /// upgrade stone class, and the table lists the current size followed by each size reached by
    /// repeated increases.
    /// </summary>
    void RequestMonsterUpgradeData(string monsterId)
    {
        PetData petData = Singleton<UserManager>.Instance.GetPetData(Convert.ToUInt64(monsterId));

        if (petData != null)
        {
            MonsterUpgradeValueData monsterUpgradeValueData = LocalDataManager.Instance.TryGetData<MonsterUpgradeValueData>(LocalDataManager.Type.MonsterUpgrade, (int)petData.SizeType);

            if (monsterUpgradeValueData != null)
            {
                MonsterUpgradeData monsterUpgradeData = new MonsterUpgradeData();

                monsterUpgradeData.monsterUniqueId = petData.Id.ToString();

                monsterUpgradeData.monsterIllustId = petData.Index.ToString();

                monsterUpgradeData.monsterAttribute = petData.Attribute;

                monsterUpgradeData.monsterName = petData.Name;

                monsterUpgradeData.grade = petData.Class;

                Type_UpgradeStone sizeType;

                // Small needs Normal stones, Medium needs Advanced and Large needs Premium. Any
                // other size, Giant included, returns without broadcasting.
                switch (petData.SizeType)
                {
                    case Type_MonsterSize.Small:
                        {
                            sizeType = Type_UpgradeStone.Normal;
                        }break;

                    case Type_MonsterSize.Medium:
                        {
                            sizeType = Type_UpgradeStone.Advanced;
                        }break;

                    case Type_MonsterSize.Large:
                        {
                            sizeType = Type_UpgradeStone.Premium;
                        }break;

                    default: return;
                }

                UpgradeStoneData upgradeStoneData = null;

                Dictionary<int, BaseData> data = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.UpgradeStone);

                // Takes the first stone in table order that has the pet's attribute and the chosen
                // class. Without one, the data is still broadcast, but with no stone name, stone
                // count or size table.
                foreach(System.Collections.Generic.KeyValuePair<int, BaseData> pair in data)
                {
                    if(((UpgradeStoneData)pair.Value).Attribute == petData.Attribute && ((UpgradeStoneData)pair.Value).Class == sizeType)
                    {
                        upgradeStoneData = (UpgradeStoneData)pair.Value;

                        break;
                    }
                }

                if(upgradeStoneData != null)
                {
                    monsterUpgradeData.needItemIllust = upgradeStoneData.Index.ToString();

                    monsterUpgradeData.needItemName = upgradeStoneData.Name;

                    monsterUpgradeData.itemCount = Singleton<UserManager>.Instance.GetUpgradeStoneCount(upgradeStoneData.Index);

                    monsterUpgradeData.UpgradeTable = new List<MonsterStatusTable>();

                    // current
                    MonsterStatusTable monsterValue = new MonsterStatusTable();

                    // The first row is the current size, shown divided by 1000.
                    monsterValue.Size = petData.Size / 1000f;

                    monsterValue.SizeText = petData.SizeType.ToString();

                    monsterUpgradeData.UpgradeTable.Add(monsterValue);

                    // Each step adds Increase, and the loop runs while the size is at most MaxSize
                    // + Increase. So at most one row passes MaxSize, and that row is labelled with
                    // the next size type. For example, Size 1000, Increase 200 and MaxSize 1500
                    // give rows 1.0, 1.2 and 1.4 (same type) and 1.6 (next type); 1.8 ends the
                    // loop.
                    float targetSize = petData.Size + monsterUpgradeValueData.Increase;

                    while (monsterUpgradeValueData.MaxSize + monsterUpgradeValueData.Increase >= targetSize)
                    {
                        monsterValue = new MonsterStatusTable();

                        monsterValue.Size = targetSize / 1000f;

                        monsterValue.SizeText = petData.SizeType.ToString();

                        if (monsterUpgradeValueData.MaxSize < targetSize)
                        {
                            switch (petData.SizeType)
                            {
                                case Type_MonsterSize.Small:
                                    {
                                        monsterValue.SizeText = Type_MonsterSize.Medium.ToString();
                                    }break;

                                case Type_MonsterSize.Medium:
                                    {
                                        monsterValue.SizeText = Type_MonsterSize.Large.ToString();
                                    }break;

                                case Type_MonsterSize.Large:
                                    {
                                        monsterValue.SizeText = Type_MonsterSize.Giant.ToString();
                                    }break;

                                case Type_MonsterSize.Giant:
                                    {
                                        monsterValue = null;
                                    }break;
                            }
                        }

                        targetSize += monsterUpgradeValueData.Increase;

                        if (monsterValue != null)
                        {
                            monsterUpgradeData.UpgradeTable.Add(monsterValue);
                        }
                    }
                }

                // Send message to child
                transform.root.BroadcastMessage(MessageID.MonsterCardManagementMsg.SetMonsterUpgradeData.ToString(), monsterUpgradeData);
            }
        }
    }

    void RequestMonsterUpgrade(MonsterUpgradeRequestData monsterUpgradeRequestData)
    {
        PacketMonsterUpgrade packet = new PacketMonsterUpgrade();
        packet.Send.MonsterId = Convert.ToInt32(monsterUpgradeRequestData.monsterUniqueId);

        packet.Send.UpgradeStoneCount = monsterUpgradeRequestData.usedMaterialItemCount;

        // NetRecvMonsterUpgrade handles the reply.
        Singleton<NetworkManager>.Instance.SendPacket(packet, NetRecvMonsterUpgrade);
    }

    /// <summary>
    /// Only a successful reply updates the local size and stone count.
    /// </summary>
    void NetRecvMonsterUpgrade(PacketBase packet)
    {
        PacketMonsterUpgrade res = (PacketMonsterUpgrade)packet;


        if (res.Recv.Result == 0)
        {           

            // The new size and the stone count from the server replace the local values rather
            // than adding to them. The stone count is set even when the pet is not found locally.
            PetData petData = Singleton<UserManager>.Instance.GetPetData(res.Recv.MonsterId);

            if (petData != null)
            {
                petData.Size = res.Recv.MonsterSize;
            }

            Singleton<UserManager>.Instance.SetUpgradeStone(res.Recv.UpgradeStoneIndex, res.Recv.UpgradeStoneCount);

            // Send message to child
            transform.root.BroadcastMessage(MessageID.MonsterCardManagementMsg.SuccessMonsterUpgrade.ToString(), true);

        }
        else
        {
            // Unlike the sell reply, a failure here is still broadcast, with false.
            transform.root.BroadcastMessage(MessageID.MonsterCardManagementMsg.SuccessMonsterUpgrade.ToString(), false);
        }


    }

    #endregion Upgrade monster panel logic

    #region Lock monster logic

    /// <summary>
    /// Flips the lock on the local pet object only, since no packet is sent here, and broadcasts
    /// the new state. An unknown id does nothing.
    /// </summary>
    void RequestToggleLock(string monsterId)
    {
        PetData petData = Singleton<UserManager>.Instance.GetPetData(Convert.ToUInt64(monsterId));

        if (petData != null)
        {
            petData.Lock = !petData.Lock;

            transform.root.BroadcastMessage("ChangeLockTexture", petData.Lock);
		}
	}

	#endregion Lock monster logic

}
