/*
 * Starts an event dungeon run from a loading scene. Start sends the selected card group, the
 * selected event stage index and the difficulty. NetRecvStageStart turns a successful reply into
 * StagePlayData, fills the monster and rune drops only when the server sent them, and stores the
 * event card index. It then calls StageInfoManager.SetStageData and starts a coroutine that
 * requests the stage scene one frame later. A failed reply shows an error popup that leads back to
 * the lobby.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingScene_EventDungeon : MonoBehaviour
{
    void Start()
    {
        PacketEventDungeonStart packet = new PacketEventDungeonStart();
        packet.Send.CardIndexList = Singleton<UserManager>.Instance.GetPlayCardGroupList(StageInfoManager.Instance.SelectedUserCardGroupIndex);
        // Unlike the daily dungeon request, this one also carries the event stage chosen in
        // StageEventDungeon.
        packet.Send.StageIndex = StageInfoManager.Instance.StageEventDungeon.SelectedIndex;
        packet.Send.Difficulty = (int)(StageInfoManager.Instance.SelectedDifficultyLevelIndex);
        Singleton<NetworkManager>.Instance.SendPacket(packet, new NetworkManager.NetReceiveMessage(NetRecvStageStart));
    }

    void NetRecvStageStart(PacketBase packet)
    {
        // A direct cast, so a reply of another packet type throws here.
        PacketEventDungeonStart recvPacket = (PacketEventDungeonStart)packet;
        if (recvPacket.Recv.Result == (int)(ResultID.Succeed))
        {
            // The server values replace the local currency fields outright; no local arithmetic is
            // done.
            Singleton<UserManager>.Instance.UserData.Bp = recvPacket.Recv.UserBp;
            Singleton<UserManager>.Instance.UserData.Gp = recvPacket.Recv.UserGp;
            Singleton<UserManager>.Instance.UserData.ChargeBp = recvPacket.Recv.ChargeBp;

            StagePlayData stagePlayData = new StagePlayData();
            stagePlayData.BossMonster = recvPacket.Recv.Boss;
            stagePlayData.MonsterDropGoldList = recvPacket.Recv.StageGoldList;
            stagePlayData.MonsterDropGuildStuffList = recvPacket.Recv.StageGuildStuffList;
            stagePlayData.WaveMonsterInfo = recvPacket.Recv.StageMonsterList;
            stagePlayData.WaveTimeInfo = recvPacket.Recv.StageFeverList;
            // DropMonster is read as [monster, size]. An empty list means no drop, and the fields
            // keep StagePlayData's defaults.
            if (0 < recvPacket.Recv.DropMonster.Count)
            {
                stagePlayData.DropMonster = recvPacket.Recv.DropMonster[0];
                stagePlayData.DropMonsterSize = recvPacket.Recv.DropMonster[1];
            }

            // DropRune follows the same pattern as [rune, power]; when the list is empty, the rune
            // fields are left untouched.
            if (0 < recvPacket.Recv.DropRune.Count)
            {
                stagePlayData.DropRune = recvPacket.Recv.DropRune[0];
                stagePlayData.DropRunePower = recvPacket.Recv.DropRune[1];
            }

            stagePlayData.DropUpgradeStone = new Dictionary<int, int>();
            // Pairs become dictionary entries, e.g. [[3, 4]] gives {3: 4}; a duplicate key makes
            // Add throw.
            for (int i = 0; i < recvPacket.Recv.DropUpgradeStoneList.Count; i++)
            {
                stagePlayData.DropUpgradeStone.Add(recvPacket.Recv.DropUpgradeStoneList[i][0], recvPacket.Recv.DropUpgradeStoneList[i][1]);
            }

            stagePlayData.UserCardIndexList = recvPacket.Send.CardIndexList;
            // Row 0 of the monster group table supplies the group count and summon delay ranges;
            // if the row is absent, the defaults stay.
            StageMonsterGroupData stageMonsterGroupData = LocalDataManager.Instance.TryGetData<StageMonsterGroupData>(LocalDataManager.Type.StageMonsterGroup, 0);
            if (stageMonsterGroupData != null)
            {
                stagePlayData.MonsterGroupCountRandomMin = stageMonsterGroupData.GroupCountMin;
                stagePlayData.MonsterGroupCountRandomMax = stageMonsterGroupData.GroupCountMax;
                stagePlayData.MonsterGroupDelayRandomMin = stageMonsterGroupData.SummonDelayMin;
                stagePlayData.MonsterGroupDelayRandomMax = stageMonsterGroupData.SummonDelayMax;
            }

            List<CardData> userCardList = new List<CardData>();
            for (int i = 0; i < stagePlayData.UserCardIndexList.Count; i++)
            {
                userCardList.Add(Singleton<UserManager>.Instance.GetCardData(stagePlayData.UserCardIndexList[i]));
            }

            // EventCardIndex is stored on StageEventDungeon before SetStageData, so it is already
            // in place when the stage data is handed over.
            StageInfoManager.Instance.StageEventDungeon.EventCardIndex = recvPacket.Recv.EventCardIndex;
            StageInfoManager.Instance.SetStageData(stagePlayData, userCardList);

            StartCoroutine(StartStage());
        }
        else
        {
            // The bool from the popup is ignored; every failure ends in the lobby.
            Singleton<PopupManager>.Instance.ShowErrorMessage(packet.PacketId, recvPacket.Recv.Result, delegate (bool yes) {
                Singleton<SceneManager>.Instance.LoadScene(SceneIndex.Lobby);
            });
        }
    }

    /// <summary>
    /// Sets WorldmapScene.StageView, then loads the world map.
    /// </summary>
    void DelegateErrorNotEnoughBp(bool yes)
    {
        WorldmapScene.StageView = true;
        Singleton<SceneManager>.Instance.LoadScene(SceneIndex.Worldmap);
    }

    IEnumerator StartStage()
    {
        // Defers the scene request by one frame, out of the receive callback.
        yield return null;
        transform.SendMessage(MessageID.LoadingMsg.NextScene.ToString(), 
            SceneIndex.Stage);
    }
}
