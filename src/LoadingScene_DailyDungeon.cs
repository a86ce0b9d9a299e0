/*
 * Starts a daily dungeon run from a loading scene. Start sends a start request with the selected
 * card group and difficulty, and NetRecvStageStart handles the reply. On success the reply writes
 * the server's Bp, Gp and ChargeBp into the user data, builds a StagePlayData with the monster and
 * rune drops zeroed, and passes it to StageInfoManager. A coroutine then asks for the stage scene
 * one frame later. On failure an error popup sends the player to the lobby.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingScene_DailyDungeon : MonoBehaviour
{
    /// <summary>
    /// Only sends the request; the stage is set up later in NetRecvStageStart, which is registered
    /// as the receive callback.
    /// </summary>
    void Start()
    {
        PacketDailyDungeonStart packet = new PacketDailyDungeonStart();
        packet.Send.CardIndexList = Singleton<UserManager>.Instance.GetPlayCardGroupList(StageInfoManager.Instance.SelectedUserCardGroupIndex);
        packet.Send.Difficulty = (int)(StageInfoManager.Instance.SelectedDifficultyLevelIndex);
        Singleton<NetworkManager>.Instance.SendPacket(packet, new NetworkManager.NetReceiveMessage(NetRecvStageStart));
    }

    /// <summary>
    /// The packet is cast directly, so a packet of another type throws InvalidCastException here.
    /// </summary>
    void NetRecvStageStart(PacketBase packet)
    {
        PacketDailyDungeonStart recvPacket = (PacketDailyDungeonStart)packet;
        if (recvPacket.Recv.Result == (int)(ResultID.Succeed))
        {
            Singleton<UserManager>.Instance.UserData.Bp = recvPacket.Recv.UserBp;
            Singleton<UserManager>.Instance.UserData.Gp = recvPacket.Recv.UserGp;
            Singleton<UserManager>.Instance.UserData.ChargeBp = recvPacket.Recv.ChargeBp;

            StagePlayData stagePlayData = new StagePlayData();
            stagePlayData.BossMonster = recvPacket.Recv.Boss;
            stagePlayData.MonsterDropGoldList = recvPacket.Recv.StageGoldList;
            stagePlayData.MonsterDropGuildStuffList = recvPacket.Recv.StageGuildStuffList;
            stagePlayData.WaveMonsterInfo = recvPacket.Recv.StageMonsterList;
            stagePlayData.WaveTimeInfo = recvPacket.Recv.StageFeverList;
            stagePlayData.DropMonster = 0;
            stagePlayData.DropMonsterSize = 0;
            stagePlayData.DropRune = 0;
            stagePlayData.DropRunePower = 0;
            // Each DropUpgradeStoneList entry is read as a [key, value] pair, e.g. [[5, 2], [8,
            // 1]] gives {5: 2, 8: 1}; Dictionary.Add throws on a repeated key.
            stagePlayData.DropUpgradeStone = new Dictionary<int, int>();
            for (int i = 0; i < recvPacket.Recv.DropUpgradeStoneList.Count; i++)
            {
                stagePlayData.DropUpgradeStone.Add(recvPacket.Recv.DropUpgradeStoneList[i][0], recvPacket.Recv.DropUpgradeStoneList[i][1]);
            }

            // The card list is read back from the packet's Send part rather than asked from
            // UserManager again.
            stagePlayData.UserCardIndexList = recvPacket.Send.CardIndexList;
			// Group settings come from table row 0; if that row is missing, the four random
			// min/max fields keep StagePlayData's defaults.
			StageMonsterGroupData stageMonsterGroupData = LocalDataManager.Instance.TryGetData<StageMonsterGroupData>(LocalDataManager.Type.StageMonsterGroup, 0);
			if (stageMonsterGroupData != null)
			{
				stagePlayData.MonsterGroupCountRandomMin = stageMonsterGroupData.GroupCountMin;
				stagePlayData.MonsterGroupCountRandomMax = stageMonsterGroupData.GroupCountMax;
				stagePlayData.MonsterGroupDelayRandomMin = stageMonsterGroupData.SummonDelayMin;
				stagePlayData.MonsterGroupDelayRandomMax = stageMonsterGroupData.SummonDelayMax;
			}


            // Cards are resolved in index order, so userCardList lines up one-to-one with
            // UserCardIndexList.
            List<CardData> userCardList = new List<CardData>();
            for (int i = 0; i < stagePlayData.UserCardIndexList.Count; i++)
            {
                userCardList.Add(Singleton<UserManager>.Instance.GetCardData(stagePlayData.UserCardIndexList[i]));
            }
            StageInfoManager.Instance.SetStageData(stagePlayData, userCardList);

            StartCoroutine( StartStage() );
        }
        else
        {
            // Any result other than Succeed shows the error, and the callback loads the lobby
            // whatever the bool answer is.
            Singleton<PopupManager>.Instance.ShowErrorMessage(packet.PacketId, recvPacket.Recv.Result, delegate (bool yes) {
                Singleton<SceneManager>.Instance.LoadScene(SceneIndex.Lobby);
            });
        }
    }

    /// <summary>
    /// Sets WorldmapScene.StageView before loading the world map scene.
    /// </summary>
    void DelegateErrorNotEnoughBp(bool yes)
    {
        WorldmapScene.StageView = true;
        Singleton<SceneManager>.Instance.LoadScene(SceneIndex.Worldmap);
    }

    IEnumerator StartStage()
    {
        // Waits one frame, so the scene message goes out on the next frame rather than inside the
        // network callback.
        yield return null;
        // SendMessage invokes the method named by NextScene on the components of this GameObject,
        // passing the stage scene.
        transform.SendMessage(MessageID.LoadingMsg.NextScene.ToString(), SceneIndex.Stage);
    }
}
