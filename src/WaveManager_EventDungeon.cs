/*
 * Event dungeon stage built on WaveManager_Normal and set up like the daily dungeon: potential
 * from level 1, then Mp and characters, then the first wave, with the background named by the
 * event dungeon's resource number. On a successful clear it also adds the first-clear gems and
 * medals to the cached user data. It passes the new monster and rune ids from the reply on to
 * compensation.
 */
using UnityEngine;

public class WaveManager_EventDungeon : WaveManager_Normal {

	/// <summary>
	/// The clear, and leaving after a fail, are reported with the event dungeon's packets.
	/// </summary>
	private void QuestClear() {
		// NetRecvEventDungeonClear handles the reply.
		Singleton<NetworkManager>.Instance.SendPacket(new PacketEventDungeonClear(), NetRecvEventDungeonClear);
	}

	private void NetRecvEventDungeonClear(PacketBase packet) {
		PacketEventDungeonClear.RecvData recv = ((PacketEventDungeonClear)packet).Recv;
		// A nonzero Result skips both the cached currency update and compensation.
		if (0 == recv.Result) {
			// The reply carries no gem or medal totals: the first clear's, staged at the start, are added here.
			Singleton<UserManager>.Instance.UserData.Diamond += StageInfoManager.Instance.StageEventDungeon.FirstClearDiamond;
			Singleton<UserManager>.Instance.UserData.Medal += StageInfoManager.Instance.StageEventDungeon.FirstClearMedal;
			Compensate(recv.UserGold, recv.UserLevel, recv.UserExp, recv.UserBp, recv.UserMaxBp, recv.UserGuildStuff, recv.NewMonsterId, recv.NewRuneId);
		}
	}

	private void NetSendStageFail() {
		Singleton<NetworkManager>.Instance.SendPacket(new PacketEventDungeonFail());
	}
	protected override void StartImpl() {
		PathologicalGames.PoolManager.Pools["DamageLabel"].Spawn("DamageLabel");
		// Rows 1 and 2 must both exist: row 1 gives the starting gain rate and row 2 the first
		// upgrade cost.
		PotentialUpgradeData data = LocalDataManager.Instance.TryGetData<PotentialUpgradeData>(LocalDataManager.Type.PotentialUpgrade, 1);
		PotentialUpgradeData nextData = LocalDataManager.Instance.TryGetData<PotentialUpgradeData>(LocalDataManager.Type.PotentialUpgrade, 2);
		PotentialLevel = 1;
		PotentialGainMpRate = data.GainMpRate;
		PotentialCost = nextData.CostMp;
		PotentialMax = false;

		// Sent with DontRequireReceiver as the option, so a missing handler raises no error,
		// unlike the broadcasts that follow.
		transform.root.BroadcastMessage(MessageID.StageMsg.OnPotentialButton.ToString(), SendMessageOptions.DontRequireReceiver);
		transform.root.BroadcastMessage(MessageID.StageMsg.SetPotentialLevel.ToString(), PotentialLevel);
		transform.root.BroadcastMessage(MessageID.StageMsg.SetPotentialMp.ToString(), PotentialGainMpRate);
		transform.root.BroadcastMessage(MessageID.StageMsg.SetPotentialCost.ToString(), PotentialCost);

		Mp = StageInfoManager.Instance.StartMp;
		transform.root.BroadcastMessage(MessageID.StageMsg.CreateUserCharacter.ToString());
		transform.root.BroadcastMessage(MessageID.StageMsg.CreateCardCharacters.ToString(), StageInfoManager.Instance.CardCharacterDataList);
		transform.root.BroadcastMessage(MessageID.StageMsg.SetMaxWave.ToString(), StageInfoManager.Instance.WaveCount);

		transform.root.BroadcastMessage(MessageID.StageMsg.SetDifficultyLevel.ToString(), StageInfoManager.Instance.SelectedDifficultyLevelIndex);

		transform.root.BroadcastMessage(MessageID.StageMsg.OnCard.ToString());
		// StartWave has to store the wave info before Start calls LoadingStage, since SetWaveBegin
		// reads it.
		StartWave(StageInfoManager.Instance.GetWaveInfo(_currentWaveIndex));
		StageInfoManager.Instance.StageEventDungeon.ResourceNumber.ToString();
		Singleton<SoundManager>.Instance.PlayBGM(SoundManager.BGM.BGM_Stage_01, SoundManager.BGM.NONE, true, false);
	}

	protected override void LoadingStageImple() {
		// The 1-based wave number picks the suffix, so index 0 loads the _1 background for the
		// wave's time of day.
		SetWaveBegin(StageInfoManager.Instance.StageEventDungeon.ResourceNumber.ToString(), _currentWaveIndex+1);
	}

	/// <summary>
	/// Continuing resets only the potential level, rate and cost. Mp, coins and drops carry over.
	/// </summary>
	protected override void ContinueStageImpl() {
		PotentialUpgradeData data = LocalDataManager.Instance.TryGetData<PotentialUpgradeData>(LocalDataManager.Type.PotentialUpgrade, 1);
		PotentialUpgradeData nextData = LocalDataManager.Instance.TryGetData<PotentialUpgradeData>(LocalDataManager.Type.PotentialUpgrade, 2);
		PotentialLevel = 1;
		PotentialGainMpRate = data.GainMpRate;
		PotentialCost = nextData.CostMp;
		PotentialMax = false;

		transform.root.BroadcastMessage(MessageID.StageMsg.OnPotentialButton.ToString(), SendMessageOptions.DontRequireReceiver);
		transform.root.BroadcastMessage(MessageID.StageMsg.SetPotentialLevel.ToString(), PotentialLevel);
		transform.root.BroadcastMessage(MessageID.StageMsg.SetPotentialMp.ToString(), PotentialGainMpRate);
		transform.root.BroadcastMessage(MessageID.StageMsg.SetPotentialCost.ToString(), PotentialCost);
	}

	protected override void ActionWaveNoticeCoroutineImpl() { 
		// Music changes only on a boss wave.
		if(_bossWave) {
			Singleton<SoundManager>.Instance.PlayBGM(SoundManager.BGM.BGM_Stage_Boss_01, SoundManager.BGM.NONE, true, false);
		}
	}
}
