/*
 * Serves the rune management screen. Each handler builds view data from the user's runes, cards
 * and local tables, or sends an upgrade or sell packet, and answers by broadcasting to every
 * component under the root transform. The list, upgrade preview, price and lock handlers use only
 * local data. Upgrade and sell wait for the server, whose network callbacks write the reply into
 * the local user data before broadcasting the result. On start it asks for sub tutorial step 4_10,
 * which only shows if that step has not been played.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RuneManagementScene : MonoBehaviour
{
    /// <summary>
    /// StartTutorial returns false once this step's pref flag is 1, so the tutorial dialogue
    /// appears only on the first visit.
    /// </summary>
    void Start()
    {
        Singleton<SceneManager>.Instance.StartTutorial(TutorialManager.Index.Tutorial_Sub_4_10);
    }

    /// <summary>
    /// Builds one row per owned rune in list order and sends them all in one broadcast, so a user
    /// with no runes yields an empty list.
    /// </summary>
    void RequestRuneListData()
    {
        List<Rune_RuneListScene> rune_data = new List<Rune_RuneListScene>();

        for (int i = 0; i < Singleton<UserManager>.Instance.GetRuneList().Count; i++)
        {
            RuneData runeData = Singleton<UserManager>.Instance.GetRuneList()[i];
            Rune_RuneListScene data = new Rune_RuneListScene();

            data.runeUniqueId = runeData.Id.ToString();
            data.isLockedRune = runeData.Lock;
            // Every class except Exotic can be upgraded.
            data.upgradePossibility = Type_RuneClass.Exotic == runeData.Class ? false : true;
            // A locked rune cannot be sold, and an unlocked one only when Card is 0: unlocked with
            // Card 0 gives true, unlocked with Card 7 gives false.
            data.sellPossibility = runeData.Lock ? false : 0 == runeData.Card ? true : false;
            data.runeIllustId = runeData.Index.ToString();
            data.runeName = runeData.Name;
            data.runeDetail = runeData.Introduce;
            data.EquippedCardIllust = null;

            // With no card data the illustration stays null and EquippedCardAttribute keeps its
            // default.
            CardData cardData = Singleton<UserManager>.Instance.GetCardData(runeData.Card);
            
            if (null != cardData)
            {
                data.EquippedCardIllust = cardData.Index.ToString();
                data.EquippedCardAttribute = cardData.Attribute;
            }
            
            data.RunePower = runeData.Power;
            data.Class = runeData.Class;
            
            rune_data.Add(data);
        }

        transform.root.BroadcastMessage(MessageID.RuneListManagementMsg.SetRuneListData.ToString(), rune_data);
    }

    /// <summary>
    /// Builds the upgrade preview from the class's upgrade row and the stone matching the rune's
    /// attribute and that row's stone class. If the rune, the row or the stone is missing, nothing
    /// is broadcast.
    /// </summary>
    void RequestRuneUpgradeData(string runeId)
    {
        RuneData runeData = Singleton<UserManager>.Instance.GetRuneData(Convert.ToUInt64(runeId));

        if (null != runeData)
        {
            RuneUpgradeValueData runeUpgradeValueData = LocalDataManager.Instance.TryGetData<RuneUpgradeValueData>(LocalDataManager.Type.RuneUpgrade, (int)runeData.Class);

            if (null != runeUpgradeValueData)
            {
                UpgradeStoneData upgradeStoneData = null;
                Dictionary<int, BaseData> getCollection = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.UpgradeStone);

                // The first stone in dictionary order that matches both attribute and class is
                // used.
                foreach (KeyValuePair<int, BaseData> collection in getCollection)
                {
                    if (((UpgradeStoneData)collection.Value).Attribute == runeData.Attribute && ((UpgradeStoneData)collection.Value).Class == runeUpgradeValueData.UpgradeStoneClass)
                    {
                        upgradeStoneData = (UpgradeStoneData)collection.Value;
                        break;
                    }
                }

                if (null != upgradeStoneData)
                {
                    RuneUpgradeData upgradeTable = new RuneUpgradeData();
                    upgradeTable.runeUniqueId = runeData.Id.ToString();
                    upgradeTable.runeName = runeData.Name;
                    upgradeTable.runeIllustId = runeData.Index.ToString();
                    upgradeTable.needItemIllustId = upgradeStoneData.Index.ToString();
                    upgradeTable.needItemName = upgradeStoneData.Name;
                    upgradeTable.currentItemCount = Singleton<UserManager>.Instance.GetUpgradeStoneCount(upgradeStoneData.Index);
                    upgradeTable.runeUpgradeTable = new List<RuneUpgradeTable>();

                    // Row zero is the current power, shown divided by 1000, so Power 3000 shows as
                    // 3.0.
                    RuneUpgradeTable runeUpgradeTable = new RuneUpgradeTable();
                    runeUpgradeTable.runePower = runeData.Power / 1000f;
                    runeUpgradeTable.runePowerText = runeData.ClassStr;
                    upgradeTable.runeUpgradeTable.Add(runeUpgradeTable);

                    float power = runeData.Power + runeUpgradeValueData.Increase;

                    // Rows step by Increase until power passes MaxPower + Increase, so one row can
                    // lie past MaxPower. With Power 3000, Increase 500 and MaxPower 4000 the rows
                    // are 3.0, 3.5, 4.0 and 4.5, the last labelled with the next class; 5000 ends
                    // the loop.
                    while (runeUpgradeValueData.MaxPower + runeUpgradeValueData.Increase >= power)
                    {
                        runeUpgradeTable = new RuneUpgradeTable();
                        runeUpgradeTable.runePower = power / 1000f;
                        runeUpgradeTable.runePowerText = runeData.ClassStr;

                        // A step past MaxPower takes the next class's label: Common to Rare, Rare
                        // to Unique, Unique to Exotic. For Exotic the row is set to null and not
                        // added, since no higher class exists.
                        if (runeUpgradeValueData.MaxPower < power)
                        {
                            switch (runeData.Class)
                            {
                                case Type_RuneClass.Common:
                                    {
                                        runeUpgradeTable.runePowerText = Type_RuneClass.Rare.ToString();
                                    }
                                    break;
                                case Type_RuneClass.Rare:
                                    {
                                        runeUpgradeTable.runePowerText = Type_RuneClass.Unique.ToString();
                                    }
                                    break;
                                case Type_RuneClass.Unique:
                                    {
                                        runeUpgradeTable.runePowerText = Type_RuneClass.Exotic.ToString();
                                    }
                                    break;
                                case Type_RuneClass.Exotic:
                                    {
                                        runeUpgradeTable = null;
                                    }
                                    break;
                            }
                        }

                        power += runeUpgradeValueData.Increase;

                        if (null != runeUpgradeTable)
                        {
                            upgradeTable.runeUpgradeTable.Add(runeUpgradeTable);
                        }
                    }

                    transform.root.BroadcastMessage(MessageID.RuneListManagementMsg.SetRuneUpgradeData.ToString(), upgradeTable);
                }
            }
        }
    }

    /// <summary>
    /// Sends the stone count to spend, and NetRecvRuneUpgrade handles the reply.
    /// </summary>
    void RequestRuneUpgrade(RuneUpgradeRequestData runeUpgradeRequestData)
    {
        PacketRuneUpgrade packet = new PacketRuneUpgrade();
        packet.Send.RuneId = Convert.ToInt32(runeUpgradeRequestData.runeUniqueId);
        packet.Send.UpgradeStoneCount = runeUpgradeRequestData.materialItemCount;
        Singleton<NetworkManager>.Instance.SendPacket(packet, NetRecvRuneUpgrade);
    }

    /// <summary>
    /// A Result of 0 counts as success: the server's power and stone count overwrite the local
    /// values before true is broadcast. Any other Result only broadcasts false.
    /// </summary>
    void NetRecvRuneUpgrade(PacketBase packet)
    {
        PacketRuneUpgrade packetData = (PacketRuneUpgrade)packet;

        if (0 == packetData.Recv.Result)
        {
            RuneData runeData = Singleton<UserManager>.Instance.GetRuneData(packetData.Recv.RuneId);
            
            if (null != runeData)
            {
                runeData.Power = packetData.Recv.RunePower;
            }

            Singleton<UserManager>.Instance.SetUpgradeStone(packetData.Recv.UpgradeStoneIndex, packetData.Recv.UpgradeStoneCount);

            transform.root.BroadcastMessage(MessageID.RuneListManagementMsg.SuccessRuneUpgrade.ToString(), true);
        }
        else
        {
            transform.root.BroadcastMessage(MessageID.RuneListManagementMsg.SuccessRuneUpgrade.ToString(), false);
        }
    }

    /// <summary>
    /// Sums a sale price, skipping ids with no rune or no price row. Each rune adds its class price
    /// plus five per thousand power, truncated: price 100 and Power 2500 give 100 + (int)12.5 =
    /// 112. An empty list broadcasts 0.
    /// </summary>
    void RequestRuneCardsPrice(List<string> runeIdList)
    {
        int price = 0;

        for (int i = 0; i < runeIdList.Count; i++)
        {
            RuneData runeData = Singleton<UserManager>.Instance.GetRuneData(Convert.ToUInt64(runeIdList[i]));

            if (null != runeData)
            {
                RunePricePerClassData runePrice = LocalDataManager.Instance.TryGetData<RunePricePerClassData>(LocalDataManager.Type.RunePricePerClass, (int)runeData.Class);

                if (null != runePrice)
                {
                    price += (runePrice.Price + (int)((runeData.Power / 1000f) * 5f));
                }
            }
        }

        transform.root.BroadcastMessage(MessageID.RuneListManagementMsg.SetRunePrice.ToString(), price);

    }

    void RequestRuneSell(List<string> runeIdList)
    {
        PacketRuneSell packet = new PacketRuneSell();
        packet.Send.RuneIdList = new List<ulong>();

        for (int i = 0; i < runeIdList.Count; i++)
        {
            packet.Send.RuneIdList.Add(Convert.ToUInt64(runeIdList[i]));
        }

        Singleton<NetworkManager>.Instance.SendPacket(packet, NetRecvRuneSell);
    }

    /// <summary>
    /// On Result 0, removes every id on the packet's Send list, sets gold to the server's total and
    /// broadcasts the gold earned. Any other Result broadcasts nothing.
    /// </summary>
    void NetRecvRuneSell(PacketBase packet)
    {
        PacketRuneSell packetData = (PacketRuneSell) packet;

        if (0 == packetData.Recv.Result)
        {
            for (int i = 0; i < packetData.Send.RuneIdList.Count; i++)
            {
                Singleton<UserManager>.Instance.RemoveRune(packetData.Send.RuneIdList[i]);
            }

            Singleton<UserManager>.Instance.UserData.Gold = packetData.Recv.UserGold;
            transform.root.BroadcastMessage(MessageID.RuneListManagementMsg.EarnedGold.ToString(), packetData.Recv.EarnedGold);
        }
    }

    /// <summary>
    /// Flips the lock only on the local rune, with no packet sent, and broadcasts the new state
    /// with the string id.
    /// </summary>
    void RequestToggleLock(string runeId)
    {
        RuneData runeData = Singleton<UserManager>.Instance.GetRuneData(Convert.ToUInt64(runeId));

        if (null != runeData)
        {
            runeData.Lock = !runeData.Lock;
        }

        RunePrefab.LockedRuneData data = new RunePrefab.LockedRuneData();
        data.id = runeId;
        data.locked = runeData.Lock;
        transform.root.BroadcastMessage("LockState", data);
    }
}
