/*
 * Starts a normal stage from a loading scene. Start turns the selected local, area, stage and
 * difficulty into one stage index. It resets the weapon type amplifiers, applies that stage's
 * weapon rates when a row exists, and sends the start request. NetRecvStageStart updates the
 * user's currencies, builds StagePlayData from the reply and hands it to StageInfoManager. A
 * coroutine then checks the story table: the first story tied to this stage that is not yet marked
 * in PlayerPrefs sends the player to the dialogue scene instead of the stage. Failures show an
 * error popup and return to the lobby.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingScene_Normal : MonoBehaviour
{
    void Start()
    {
        // The combined index is the key for both the weapon rate lookup and the request below.
        StageInfoManager.Instance.StageNormal.SelectedIndex = StageInfoManager.Instance.GetStageIndex(
            StageInfoManager.Instance.StageNormal.SelectedLocalIndex,
            StageInfoManager.Instance.StageNormal.SelectedAreaIndex,
            StageInfoManager.Instance.StageNormal.SelectedStageIndex,
            (int)StageInfoManager.Instance.SelectedDifficultyLevelIndex
            );

        // The reset runs before the optional lookup, so a stage without a rate row ends up with
        // whatever the reset leaves.
        StageInfoManager.Instance.ResetWeaponTypeAmplifier();

        StageWeaponRateData stageWeaponRateData = LocalDataManager.Instance.TryGetData<StageWeaponRateData>(LocalDataManager.Type.StageWeaponRate, StageInfoManager.Instance.StageNormal.SelectedIndex);
        if (stageWeaponRateData != null)
        {
            // Each of the seven job types gets the matching rate from this stage's row.
            StageInfoManager.Instance.WeaponTypeAmplifier[Type_Job.Slash] = stageWeaponRateData.Slash;
            StageInfoManager.Instance.WeaponTypeAmplifier[Type_Job.Pierce] = stageWeaponRateData.Pierce;
            StageInfoManager.Instance.WeaponTypeAmplifier[Type_Job.Impact] = stageWeaponRateData.Impact;
            StageInfoManager.Instance.WeaponTypeAmplifier[Type_Job.Bow] = stageWeaponRateData.Bow;
            StageInfoManager.Instance.WeaponTypeAmplifier[Type_Job.Gun] = stageWeaponRateData.Gun;
            StageInfoManager.Instance.WeaponTypeAmplifier[Type_Job.Magic] = stageWeaponRateData.Magic;
            StageInfoManager.Instance.WeaponTypeAmplifier[Type_Job.Healer] = stageWeaponRateData.Healer;
        }

        PacketStageStart packet = new PacketStageStart();
        packet.Send.CardIndexList = Singleton<UserManager>.Instance.GetPlayCardGroupList(StageInfoManager.Instance.SelectedUserCardGroupIndex);
        // Difficulty is not sent on its own; it is already folded into StageIndex.
        packet.Send.StageIndex = StageInfoManager.Instance.StageNormal.SelectedIndex;
        Singleton<NetworkManager>.Instance.SendPacket(packet, new NetworkManager.NetReceiveMessage(NetRecvStageStart));
    }

    void NetRecvStageStart(PacketBase packet)
    {
        // A direct cast, so a different packet type throws here.
        PacketStageStart recvPacket = (PacketStageStart)packet;
        if (recvPacket.Recv.Result == (int)(ResultID.Succeed))
        {
            Singleton<UserManager>.Instance.UserData.Bp = recvPacket.Recv.UserBp;
            Singleton<UserManager>.Instance.UserData.ChargeBp = recvPacket.Recv.ChargeBp;
            Singleton<UserManager>.Instance.UserData.Gp = recvPacket.Recv.UserGp;

            StagePlayData stagePlayData = new StagePlayData();
            stagePlayData.BossMonster = recvPacket.Recv.Boss;
            stagePlayData.MonsterDropGoldList = recvPacket.Recv.StageGoldList;
            stagePlayData.MonsterDropGuildStuffList = recvPacket.Recv.StageGuildStuffList;
            stagePlayData.WaveMonsterInfo = recvPacket.Recv.StageMonsterList;
            stagePlayData.WaveTimeInfo = recvPacket.Recv.StageFeverList;
            // DropMonster is read as [monster, size]; when the list is empty, the defaults stay.
            if (0 < recvPacket.Recv.DropMonster.Count)
            {
                stagePlayData.DropMonster = recvPacket.Recv.DropMonster[0];
                stagePlayData.DropMonsterSize = recvPacket.Recv.DropMonster[1];
            }

            // DropRune is read as [rune, power] and only applied when the list is non-empty.
            if (0 < recvPacket.Recv.DropRune.Count)
            {
                stagePlayData.DropRune = recvPacket.Recv.DropRune[0];
                stagePlayData.DropRunePower = recvPacket.Recv.DropRune[1];
            }

            stagePlayData.DropUpgradeStone = new Dictionary<int, int>();
            // Pairs become dictionary entries, e.g. [[2, 6]] gives {2: 6}; Add throws on a
            // repeated key.
            for (int i = 0; i < recvPacket.Recv.DropUpgradeStoneList.Count; i++)
            {
                stagePlayData.DropUpgradeStone.Add(recvPacket.Recv.DropUpgradeStoneList[i][0], recvPacket.Recv.DropUpgradeStoneList[i][1]);
            }

            // The cards are looked up again from the selected group at reply time, not read from
            // the packet.
            stagePlayData.UserCardIndexList = Singleton<UserManager>.Instance.GetPlayCardGroupList(StageInfoManager.Instance.SelectedUserCardGroupIndex);
            // Row 0 of the monster group table supplies the spawn ranges; when it is missing,
            // StagePlayData's defaults remain.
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
            
	        StageInfoManager.Instance.SetStageData(stagePlayData, userCardList);
            // The next scene is chosen by the coroutine after the stage data is set.
            StartCoroutine(CheckDialogScene());
        }
        else
        {
            Singleton<PopupManager>.Instance.ShowErrorMessage(packet.PacketId, recvPacket.Recv.Result, delegate (bool yes) {
                Singleton<SceneManager>.Instance.LoadScene(SceneIndex.Lobby);
            });
        }
    }

    /// <summary>
    /// Besides StageView, this also passes the selected local index to WorldmapScene before loading
    /// the map.
    /// </summary>
    void DelegateErrorNotEnoughBp(bool yes)
    {
        WorldmapScene.StageView = true;
        WorldmapScene.LocalIndex = StageInfoManager.Instance.StageNormal.SelectedLocalIndex;
        Singleton<SceneManager>.Instance.LoadScene(SceneIndex.Worldmap);
    }

    /// <summary>
    /// Decides between the dialogue and stage scenes after a one-frame wait, and records the chosen
    /// story in PlayerPrefs.
    /// </summary>
    IEnumerator CheckDialogScene()
    {
        yield return null;
        List<StoryInfoData> storyList = LocalDataManager.Instance.TryGetList<StoryInfoData>(LocalDataManager.Type.StoryInfo);
        // The PlayerPrefs keys are this prefix plus a story index; e.g. story 7 uses the prefix
        // followed by "7".
        string questInfo = StringConst.CurrentQuest;
        string sceneName = SceneIndex.Stage;
        // The scan stops at the first story matching all three selections whose flag is still 0
        // (absent keys read as 0); later matches wait for a later visit.
        for ( int i = 0; i < storyList.Count; ++i )
        {
            if( storyList[i].Local == StageInfoManager.Instance.StageNormal.SelectedLocalIndex &&
                storyList[i].Area == StageInfoManager.Instance.StageNormal.SelectedAreaIndex &&
                storyList[i].Stage == StageInfoManager.Instance.StageNormal.SelectedStageIndex &&
                PlayerPrefs.GetInt(questInfo + storyList[i].Index, 0) == 0 )
            {
                // The bare prefix key holds the chosen story index. The per-story key is set to 1,
                // so the same story is skipped next time and the stage loads directly.
                PlayerPrefs.SetInt(questInfo, storyList[i].Index);
                sceneName = SceneIndex.Dialogue;
                PlayerPrefs.SetInt(questInfo + storyList[i].Index, 1);
                break;
            }
        }
        Singleton<DebugManager>.Instance.Log("AddLoadingScene:" + StageInfoManager.Instance.CurrentStageType.ToString());
        // sceneName is Dialogue when a story matched and Stage otherwise.
        transform.SendMessage(MessageID.LoadingMsg.NextScene.ToString(), sceneName);
    }
}
