/*
 * Runs a normal stage by overriding WaveManager's hooks for setup, wave end, wave notice, next
 * wave and continue; each hook answers mostly by broadcasting named messages to every component
 * under the scene root. Clearing the last wave broadcasts QuestClear, which also reaches this
 * component's QuestClear, sends the clear packet, and on a successful reply Compensate turns the
 * server's totals into a StageCompensationData and updates the cached user. Boss waves add a
 * warning sound, a warning message and boss music.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class WaveManager_Normal : WaveManager
{
    /// <summary>
    /// Set per wave by NextWaveImpl from the wave's BossMonster; the notice hooks read it to add
    /// boss music and the warning.
    /// </summary>
    protected bool _bossWave = false;

    /// <summary>
    /// Reports failure with no server call; the payload comes from GetFailedCompensationData.
    /// </summary>
    private void UserDied()
	{
        transform.root.BroadcastMessage(MessageID.StageMsg.QuestFail.ToString(), GetFailedCompensationData());
	}

    /// <summary>
    /// The clear is reported to the server; its reply gives the totals the compensation is worked
    /// out from.
    /// </summary>
    private void QuestClear()
    {
        // NetRecvStageClear is the reply handler; nothing is paid out until it runs.
        Singleton<NetworkManager>.Instance.SendPacket(new PacketStageClear(), NetRecvStageClear);
    }

    private void NetRecvStageClear(PacketBase packet)
    {
        PacketStageClear.RecvData recv = ((PacketStageClear)packet).Recv;
        // Only a Result of 0 records the clear and pays out; any other code leaves user data
        // untouched and broadcasts no QuestCompensation.
        if (0 == recv.Result)
        {
            // Marks the selected stage cleared before Compensate, so the record is in place when
            // the compensation message goes out.
            Singleton<UserManager>.Instance.ClearStage(StageInfoManager.Instance.StageNormal.SelectedIndex);
            Compensate(recv.UserGold, recv.UserLevel, recv.UserExp, recv.UserBp, recv.UserMaxBp, recv.UserGuildStuff, recv.NewMonsterId, recv.NewRuneId);
        }
    }

    /// <summary>
    /// Gains are the server's new totals less the cached ones, so the cache is overwritten only
    /// after them; the drops decided at the start are kept under the ids the server gave them.
    /// </summary>
    protected void Compensate(long gold, int level, int exp, int bp, int maxBp, int guildStuff, ulong newMonsterId, ulong newRuneId)
    {
        UserData user = Singleton<UserManager>.Instance.UserData;
        StageInfoManager.StageDropInfo drop = StageInfoManager.Instance.DropInfo;
        StageCompensationData data = new StageCompensationData();
        int preMinExp, preNextMinExp, minExp, nextMinExp;
        // All four thresholds are looked up from the level the server sent.
        Util.User.GetExpData(level, out preMinExp, out preNextMinExp, out minExp, out nextMinExp);
        data.PreMinExp = preMinExp;
        data.PreNextMinExp = preNextMinExp;
        data.MinExp = minExp;
        data.NextMinExp = nextMinExp;
        // Example: cached Gold 1000 and server gold 1250 give EarnedGold 250; the long difference
        // is cast to int.
        data.EarnedGold = (int)(gold - user.Gold);
        data.EarnedExp = exp - user.Exp;
        data.PreExp = user.Exp;
        data.Exp = exp;
        // Cached level 5 and server level 7 give LevelUpCount 2; 0 means no level-up.
        data.LevelUpCount = level - user.Level;
        data.GuildStuff = guildStuff - user.GuildStuff;
        // A drop counts only when the server returned a nonzero id: newMonsterId 0 gives
        // MonsterIndex 0, otherwise the drop table's Monster index. The rune follows the same
        // rule.
        data.MonsterIndex = 0 < newMonsterId ? drop.Monster : 0;
        data.MonsterAttribute = drop.MonsterAttrubute;
        data.RundIndex = 0 < newRuneId ? drop.Rune : 0;
        // A new dictionary, so the broadcast data keeps its own stone counts apart from
        // drop.UpgradeStone.
        data.UpgradeStoneIndex = new Dictionary<int, int>(drop.UpgradeStone);

        user.Gold = gold;
        user.Level = level;
        user.Exp = exp;
        // Bp and MaxBp are stored but not reported in the compensation data.
        user.Bp = bp;
        user.MaxBp = maxBp;
        user.GuildStuff = guildStuff;
        // Size and power come from the drop info; only the id comes from the server.
        if (0 < newMonsterId)
            Singleton<UserManager>.Instance.AddPetData(newMonsterId, drop.Monster, drop.MonsterSize);
        if (0 < newRuneId)
            Singleton<UserManager>.Instance.AddRuneData(newRuneId, drop.Rune, drop.RunePower);
        // Stones add onto the owned count: owning 3 of a key and dropping 2 stores 5.
        foreach (KeyValuePair<int, int> stone in drop.UpgradeStone)
            Singleton<UserManager>.Instance.SetUpgradeStone(stone.Key, Singleton<UserManager>.Instance.GetUpgradeStoneCount(stone.Key) + stone.Value);

        // Broadcast last, after the user data is updated, so receivers reading UserManager see the
        // new totals.
        transform.root.BroadcastMessage(MessageID.StageMsg.QuestCompensation.ToString(), data);
    }

    /// <summary>
    /// Leaving after a fail, or giving up, reports the stage as failed.
    /// </summary>
    private void NetSendStageFail()
    {
        // Sent with no reply handler, so no local data changes here.
        Singleton<NetworkManager>.Instance.SendPacket(new PacketStageFail());
    }

    protected override void StartImpl()
    {
        PoolManager.Pools["DamageLabel"].Spawn("DamageLabel");

        // Row 1 of the PotentialUpgrade table gives the MP gain rate and row 2 gives the cost.
        PotentialUpgradeData potentialGainMpData = LocalDataManager.Instance.TryGetData<PotentialUpgradeData>(LocalDataManager.Type.PotentialUpgrade,
            1);
    	PotentialUpgradeData potentialLevelCostData = LocalDataManager.Instance.TryGetData<PotentialUpgradeData>(LocalDataManager.Type.PotentialUpgrade,
            2);

        // Potential restarts at level 1 and not maxed each time the stage starts.
        PotentialLevel = 1;
        PotentialGainMpRate = potentialGainMpData.GainMpRate;
        PotentialCost = potentialLevelCostData.CostMp;
        PotentialMax = false;

        // Each value is then pushed to listeners by message; only OnPotentialButton is sent with
        // DontRequireReceiver, so it alone logs nothing when no receiver exists.
        transform.root.BroadcastMessage(MessageID.StageMsg.OnPotentialButton.ToString(), SendMessageOptions.DontRequireReceiver);
        transform.root.BroadcastMessage(MessageID.StageMsg.SetPotentialLevel.ToString(), PotentialLevel);
        transform.root.BroadcastMessage(MessageID.StageMsg.SetPotentialMp.ToString(), PotentialGainMpRate);
        transform.root.BroadcastMessage(MessageID.StageMsg.SetPotentialCost.ToString(), PotentialCost);

        // Starting MP comes straight from the stage info, with no continue bonus applied here.
        Mp = StageInfoManager.Instance.StartMp;

		transform.root.BroadcastMessage(MessageID.StageMsg.CreateUserCharacter.ToString());
        transform.root.BroadcastMessage(MessageID.StageMsg.CreateCardCharacters.ToString(), StageInfoManager.Instance.CardCharacterDataList);

        transform.root.BroadcastMessage(MessageID.StageMsg.SetMaxWave.ToString(), StageInfoManager.Instance.WaveCount);
        transform.root.BroadcastMessage(MessageID.StageMsg.SetDifficultyLevel.ToString(), StageInfoManager.Instance.SelectedDifficultyLevelIndex);

        transform.root.BroadcastMessage(MessageID.StageMsg.OnCard.ToString());

        // Starts the wave at _currentWaveIndex only after the characters, cards, wave count and
        // difficulty have been announced.
        StartWave(StageInfoManager.Instance.GetWaveInfo(_currentWaveIndex));

        Singleton<SoundManager>.Instance.PlayStageBGM(StageInfoManager.Instance.StageNormal.SelectedLocalIndex,
            StageInfoManager.Instance.StageNormal.SelectedAreaIndex,
            StageInfoManager.Instance.StageNormal.SelectedStageIndex);
    }

    protected override void FinishWaveImpl()
	{
        // The stage is over once the index reaches WaveCount: with 3 waves, index 3 broadcasts
        // QuestClear and index 2 only ActionWaveClear.
        if (StageInfoManager.Instance.WaveCount <= _currentWaveIndex)
        {
            // The broadcast also reaches this component's QuestClear, which starts the server
            // report.
            transform.root.BroadcastMessage(MessageID.StageMsg.QuestClear.ToString());
        }
        else
        {
            transform.root.BroadcastMessage(MessageID.StageMsg.ActionWaveClear.ToString());
        }
	}

    protected override void FinishActionWaveNoticeImpl()
    {
        // Only boss waves get the warning; it runs as a coroutine, so this hook returns at once.
        if (_bossWave)
        {
            StartCoroutine(PlayBossWarning());
        }
    }

    protected override void ActionWaveNoticeCoroutineImpl()
    {
        // Boss music replaces the stage BGM for the same local, area and stage indices.
        if (_bossWave)
        {
            Singleton<SoundManager>.Instance.PlayBossStageBGM(StageInfoManager.Instance.StageNormal.SelectedLocalIndex,
                StageInfoManager.Instance.StageNormal.SelectedAreaIndex,
                StageInfoManager.Instance.StageNormal.SelectedStageIndex);
        }
    }

    protected override void NextWaveImpl()
    {
        StartWave(StageInfoManager.Instance.GetWaveInfo(_currentWaveIndex));
		// Read after StartWave, from _currentWaveInfo; a BossMonster above 0 marks a boss wave.
		_bossWave = 0 < _currentWaveInfo.BossMonster;
    }

    protected override void LoadingStageImple()
    {
        // Wave numbers are passed 1-based: index 0 passes 1.
        SetWaveBegin(StageInfoManager.Instance.StageNormal.ResourceNumber.ToString(), _currentWaveIndex + 1);
    }

    IEnumerator PlayBossWarning()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Boss_alert);
        // Half a second of scaled game time separates the alert sound from the warning message.
        yield return new WaitForSeconds(0.5f);
        transform.root.BroadcastMessage(MessageID.StageMsg.ActionBossWarning.ToString());
    }

    void FinishActionBossWarning()
    {

    }

    /// <summary>
    /// A continue redoes only the potential reset and its messages; characters, MP and the wave are
    /// left as they are.
    /// </summary>
    protected override void ContinueStageImpl()
    {
        PotentialUpgradeData potentialGainMpData = LocalDataManager.Instance.TryGetData<PotentialUpgradeData>(LocalDataManager.Type.PotentialUpgrade,
            1);
    	PotentialUpgradeData potentialLevelCostData = LocalDataManager.Instance.TryGetData<PotentialUpgradeData>(LocalDataManager.Type.PotentialUpgrade,
            2);

        PotentialLevel = 1;
        PotentialGainMpRate = potentialGainMpData.GainMpRate;
        PotentialCost = potentialLevelCostData.CostMp;
        PotentialMax = false;

        transform.root.BroadcastMessage(MessageID.StageMsg.OnPotentialButton.ToString(), SendMessageOptions.DontRequireReceiver);
        transform.root.BroadcastMessage(MessageID.StageMsg.SetPotentialLevel.ToString(), PotentialLevel);
        transform.root.BroadcastMessage(MessageID.StageMsg.SetPotentialMp.ToString(), PotentialGainMpRate);
        transform.root.BroadcastMessage(MessageID.StageMsg.SetPotentialCost.ToString(), PotentialCost);
    }

}
