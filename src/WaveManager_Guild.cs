/*
 * Guild attack stage built directly on WaveManager: a single wave, a win reported to the server
 * with the enemy guild's name, and a loss reported as a failed attack. It offers a support button
 * whose cost comes from the guild battle stage table, and it has no potential upgrade. It loads
 * its own background without wave or time suffix. Its wave-flow hooks are empty, so a finished
 * wave leads nowhere, and a clear is raised through the QuestClear message sent by
 * RemoveAllDefenceMonster.
 */
using UnityEngine;

public class WaveManager_Guild : WaveManager {

	private void UserDied() {
		StageCompensationData data = GetFailedCompensationData();
		// The drop lists still come from the base class, but gold is replaced by the stage's fixed
		// GoldCompensation instead of the coins picked up.
		data.EarnedGold = StageInfoManager.Instance.StageGuild.GoldCompensation;
		transform.root.BroadcastMessage(MessageID.StageMsg.QuestFail.ToString(), data);
	}

	/// <summary>
	/// The win is reported to the server; its reply gives the totals the compensation is worked
	/// out from.
	/// </summary>
	private void QuestClear() {
		PacketGuildAttackSuccess packet = new PacketGuildAttackSuccess();
		packet.Send.EnemyGuildName = StageInfoManager.Instance.StageGuild.EnemyGuildName;
		// NetRecvGuildAttackSuccess handles the reply.
		Singleton<NetworkManager>.Instance.SendPacket(packet, NetRecvGuildAttackSuccess);
	}

	private void NetRecvGuildAttackSuccess(PacketBase packet) {
		PacketGuildAttackSuccess.RecvData recv = ((PacketGuildAttackSuccess)packet).Recv;
		if (0 == recv.Result) {
			// Gains are the server's new totals less the cached ones.
			UserData user = Singleton<UserManager>.Instance.UserData;
			StageCompensationData data = new StageCompensationData();
			int preMinExp, preNextMinExp, minExp, nextMinExp;
			Util.User.GetExpData(recv.UserLevel, out preMinExp, out preNextMinExp, out minExp, out nextMinExp);
			data.PreMinExp = preMinExp;
			data.PreNextMinExp = preNextMinExp;
			data.MinExp = minExp;
			data.NextMinExp = nextMinExp;
			// The differences are taken before the cached user data is overwritten below.
			// Reversing that order would make every gain 0. Going from level 10 to 12 gives a
			// LevelUpCount of 2.
			data.EarnedGold = (int)(recv.UserGold - user.Gold);
			data.EarnedExp = recv.UserExp - user.Exp;
			data.PreExp = user.Exp;
			data.Exp = recv.UserExp;
			data.LevelUpCount = recv.UserLevel - user.Level;
			data.GuildCp = recv.GuildCp - user.GuildCp;
			// The dictionary is left empty.
			data.UpgradeStoneIndex = new System.Collections.Generic.Dictionary<int, int>();

			user.Gold = recv.UserGold;
			user.Level = recv.UserLevel;
			user.Exp = recv.UserExp;
			user.Bp = recv.UserBp;
			user.MaxBp = recv.UserMaxBp;
			user.GuildCp = recv.GuildCp;
			transform.root.BroadcastMessage(MessageID.StageMsg.GuildAttackCompensation.ToString(), data);
		}
	}

	/// <summary>
	/// Leaving after a loss, or giving up, reports the attack as lost.
	/// </summary>
	private void NetSendStageFail() {
		Singleton<NetworkManager>.Instance.SendPacket(new PacketGuildAttackFail());
	}

	protected override void StartImpl() {
		// The row is picked by the selected difficulty index and must exist, because its
		// SupporterSummonMp is read below.
		GuildBattleStageData data = LocalDataManager.Instance.TryGetData<GuildBattleStageData>(LocalDataManager.Type.GuildBattleStage, (int)StageInfoManager.Instance.SelectedDifficultyLevelIndex);

		PathologicalGames.PoolManager.Pools["DamageLabel"].Spawn("DamageLabel");
		Mp = StageInfoManager.Instance.StartMp;
		// A rate of 1 means DropMp scales drops only by the skill bonus.
		PotentialGainMpRate = 1;

		transform.root.BroadcastMessage(MessageID.StageMsg.OnSupportButton.ToString());
		transform.root.BroadcastMessage(MessageID.StageMsg.SetSupportCost.ToString(), data.SupporterSummonMp);
		transform.root.BroadcastMessage(MessageID.StageMsg.CreateUserCharacter.ToString());
		transform.root.BroadcastMessage(MessageID.StageMsg.CreateCardCharacters.ToString(), StageInfoManager.Instance.CardCharacterDataList);
		transform.root.BroadcastMessage(MessageID.StageMsg.SetMaxWave.ToString(), StageInfoManager.Instance.WaveCount);
		transform.root.BroadcastMessage(MessageID.StageMsg.SetDifficultyLevel.ToString(), StageInfoManager.Instance.SelectedDifficultyLevelIndex);
		transform.root.BroadcastMessage(MessageID.StageMsg.OnCard.ToString());
		// Always starts wave 0, and does so before LoadingStage reads _currentWaveInfo.
		StartWave(StageInfoManager.Instance.GetWaveInfo(0));
		Singleton<SoundManager>.Instance.PlayStageBGM(1, 1, 1);
	}
	
	private void RemoveAllDefenceMonster() {
		// QuestClear is also the name of this class's own handler, so it can receive this
		// broadcast along with any other listener.
		transform.root.BroadcastMessage(MessageID.StageMsg.QuestClear.ToString());
	}

	/// <summary>
	/// Empty like the base hook, so a finished wave starts nothing further.
	/// </summary>
	protected override void FinishWaveImpl() {

	}

	protected override void FinishActionWaveNoticeImpl() {
		
	}

	protected override void ActionWaveNoticeCoroutineImpl() { 
		
	}

	protected override void NextWaveImpl() {
		
	}

	/// <summary>
	/// Unlike SetWaveBegin, this keeps the name unsuffixed, places the background at z 1.5 and adds
	/// no collider checks. The wave shown is always 1.
	/// </summary>
	protected override void LoadingStageImple () {
		_stageBackground = Singleton<ResourceManager>.Instance.GetPreloadStageBackground(StageInfoManager.Instance.StageGuild.BackgroundResourceName);
		if(null == _stageBackground) {
			_stageBackground = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.GuildStageBackground, StageInfoManager.Instance.StageGuild.BackgroundResourceName);
		}
		_stageBackground.transform.position = new Vector3(0, 0, 1.5f);
		transform.root.BroadcastMessage(MessageID.StageMsg.CreateMonsterCharacter.ToString(), _currentWaveInfo);
        transform.root.BroadcastMessage(MessageID.StageMsg.SetCurWave.ToString(), 1);
		transform.root.BroadcastMessage(MessageID.StageMsg.ResetStagePosition.ToString());
		transform.root.BroadcastMessage(MessageID.StageMsg.ResetCardCharacterPosition.ToString(), false);
	}
}
