/*
 * Starts a guild attack from a loading scene. Start sends the target guild id and the difficulty.
 * On success the battle is built locally from the GuildBattleStageData row for that difficulty:
 * one wave of randomly picked monsters, no boss, no drops, and group ranges taken from that row.
 * After SetStageData, the reply's prayer count, defence monsters, enemy name and cheer count, plus
 * the row's gold, are written to StageGuild. The NextScene message is then sent at once. A failed
 * reply shows an error popup and returns to the lobby.
 */
using UnityEngine;
public class LoadingScene_Guild : MonoBehaviour
{
    void Start()
    {
        Singleton<UserManager>.Instance.GetPlayCardGroupList(StageInfoManager.Instance.SelectedUserCardGroupIndex);

        PacketGuildAttackStart packet = new PacketGuildAttackStart();
        packet.Send.TargetGuildId = StageInfoManager.Instance.StageGuild.SelectedTargetGuildId;
        packet.Send.Difficulty = (int)(StageInfoManager.Instance.SelectedDifficultyLevelIndex);
        Singleton<NetworkManager>.Instance.SendPacket(packet, new NetworkManager.NetReceiveMessage(NetRecvGuildAttackStart));
    }

    void NetRecvGuildAttackStart(PacketBase packet)
    {
        // The `as` cast yields null rather than throwing when the packet has another type.
        PacketGuildAttackStart recvPacket = packet as PacketGuildAttackStart;
        if (recvPacket.Recv.Result == (int)(ResultID.Succeed))
        {
            // Only Gp is updated from this reply; Bp and ChargeBp are not touched.
            Singleton<UserManager>.Instance.UserData.Gp = recvPacket.Recv.UserGp;

            // The difficulty index doubles as the row key of the guild battle stage table.
            GuildBattleStageData guildData = LocalDataManager.Instance.TryGetData<GuildBattleStageData>(LocalDataManager.Type.GuildBattleStage, (int)StageInfoManager.Instance.SelectedDifficultyLevelIndex);

            // The shape is waves, then entries, then [monsterIndex, count]; here there is a single
            // wave holding MonsterCount entries.
            System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<int>>> waveMonsterInfo = new System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<int>>>();
            waveMonsterInfo.Add(new System.Collections.Generic.List<System.Collections.Generic.List<int>>());
            System.Collections.Generic.List<int> monsterInfo = null;
            for (int i = 0; i < guildData.MonsterCount; i++)
            {
                monsterInfo = new System.Collections.Generic.List<int>();
                // The integer Random.Range excludes its upper bound, so with 3 monsters the picked
                // index is 0, 1 or 2; repeats are possible.
                monsterInfo.Add(guildData.MonsterList[UnityEngine.Random.Range(0, guildData.MonsterList.Count)]);
                // Each entry spawns one of the picked monster.
                monsterInfo.Add(1);
                waveMonsterInfo[0].Add(monsterInfo);
            }

            StagePlayData stagePlayData = new StagePlayData();
            stagePlayData.BossMonster = 0;
            stagePlayData.MonsterDropGoldList = new System.Collections.Generic.List<int>(0);
            stagePlayData.MonsterDropGuildStuffList = new System.Collections.Generic.List<int>(0);
            stagePlayData.WaveMonsterInfo = waveMonsterInfo;
            // A single wave time entry to go with the single wave.
            System.Collections.Generic.List<int> waveTimeInfo = new System.Collections.Generic.List<int>();
            waveTimeInfo.Add(1);
            stagePlayData.WaveTimeInfo = waveTimeInfo;
            stagePlayData.DropMonster = 0;
            stagePlayData.DropMonsterSize = 0;
            stagePlayData.DropRune = 0;
            stagePlayData.DropRunePower = 0;
            stagePlayData.DropUpgradeStone = new System.Collections.Generic.Dictionary<int, int>();
            // The card list is read from UserManager when the reply arrives; the reply itself
            // carries no cards.
            stagePlayData.UserCardIndexList = Singleton<UserManager>.Instance.GetPlayCardGroupList(StageInfoManager.Instance.SelectedUserCardGroupIndex);
            stagePlayData.MonsterGroupCountRandomMin = guildData.GroupCountMin;
            stagePlayData.MonsterGroupCountRandomMax = guildData.GroupCountMax;
            stagePlayData.MonsterGroupDelayRandomMin = guildData.SummonDelayMin;
            stagePlayData.MonsterGroupDelayRandomMax = guildData.SummonDelayMax;

            System.Collections.Generic.List<CardData> userCardList = new System.Collections.Generic.List<CardData>();
            for (int i = 0; i < stagePlayData.UserCardIndexList.Count; i++)
            {
                userCardList.Add(Singleton<UserManager>.Instance.GetCardData(stagePlayData.UserCardIndexList[i]));
            }

            StageInfoManager.Instance.SetStageData(stagePlayData, userCardList);

            // The guild-specific results go to StageGuild after SetStageData.
            StageInfoManager.Instance.StageGuild.TargetGuildPrayerCount = recvPacket.Recv.PrayerCount;
            StageInfoManager.Instance.StageGuild.DefenceMonsterList = recvPacket.Recv.MonsterList;
            StageInfoManager.Instance.StageGuild.EnemyGuildName = recvPacket.Recv.EnemyGuildName;
            StageInfoManager.Instance.StageGuild.MyGuildCheerCount = recvPacket.Recv.CheerCount;
            StageInfoManager.Instance.StageGuild.GoldCompensation = guildData.Gold;
            // Sent straight from the callback, with no one-frame delay.
            transform.SendMessage(MessageID.LoadingMsg.NextScene.ToString(), (SceneIndex.Stage).ToString());
        }
        else
        {
            // Every failure result shows the error, then loads the lobby regardless of the answer.
            Singleton<PopupManager>.Instance.ShowErrorMessage(packet.PacketId, recvPacket.Recv.Result, delegate (bool yes) {
                Singleton<SceneManager>.Instance.LoadScene(SceneIndex.Lobby);
            });
        }
    }    

}
