/*
 * Runs a guild battle stage in which defence monsters come one at a time, each with its own size
 * and stat bonuses. StartImpl reads the summon delay for the selected difficulty, shuffles the
 * supporter cards, builds the defence monster queue and summons the first monster. After that, a
 * new monster is summoned either when the previous defence monster dies (RemoveMonsterImpl) or
 * when the _checkDelay countdown in UpdateImpl runs out. When the last defence monster dies, or
 * none could be built, the RemoveAllDefenceMonster broadcast stops the timer and despawns every
 * monster. Supporters are the user's cards that are not in the stage team, handed out in shuffled
 * order one per SummonSupporter call.
 */
using System.Collections.Generic;

using UnityEngine;


public class CharacterManager_Guild : CharacterManager
{
	#region Variables
	/// <summary>
	/// Pending defence monsters, consumed from index 0 by SummonDefenceMonster.
	/// </summary>
	private List<MonsterData> _defenceMonsterDataList = new List<MonsterData>();
    /// <summary>
    /// Summoned defence monsters keyed by GameObject name, so RemoveMonsterImpl can tell them apart
    /// from other monsters.
    /// </summary>
    private Dictionary<string, MonsterCharacter> _defenceMonster = new Dictionary<string, MonsterCharacter>();
	private List<CardData> _supporterDataList;
	private float _defenceMonsterSummonDelay = 0f;
	/// <summary>
	/// Countdown to the next timed summon. It is reset to the full delay on each summon and set to
	/// -1 to stop for good, because UpdateImpl only counts while it is positive.
	/// </summary>
	private float _checkDelay = 0f;
	/// <summary>
	/// Defence monsters not yet killed, counting both queued and live ones; reaching zero ends the
	/// defence phase.
	/// </summary>
	private int _defenceMonsterCount = 0;
	#endregion

	#region Methods
	/// <summary>
	/// Builds a random permutation by retrying draws until each slot 0..n-1 gets a distinct key,
	/// then places the n-th eligible card at randomList[n]. For example, draws 2,0,1 give {2:0,
	/// 0:1, 1:2}, so cards A,B,C land as [C,A,B]. supporterCount matches the number of eligible
	/// cards only when every stage team card is in the user's card list.
	/// </summary>
	private void SetSupportData()
	{
		var userCardCount = Singleton<UserManager>.Instance.GetCardList().Count;

		Dictionary<int, int> randomList = new Dictionary<int, int> ();
		int supporterCount = userCardCount - StageInfoManager.Instance.CardCharacterDataList.Count;

		int temp = 0;
		for (int i = 0; i < supporterCount; i++)
		{
			do 
			{
				temp = Random.Range (0, supporterCount);
			} 
			while(randomList.ContainsKey (temp));

			randomList.Add (temp, i);
		}

		var supporterList = new CardData[supporterCount];
		bool isAdd = false;
		var cardDataList = Singleton<UserManager>.Instance.GetCardList ();
		int step = 0;
		for (int i = 0; i < cardDataList.Count; i++) 
		{
			isAdd = true;
			for(int j = 0; j < StageInfoManager.Instance.CardCharacterDataList.Count; j++)
			{
				if(cardDataList[i].Index == StageInfoManager.Instance.CardCharacterDataList[j].Index)
				{	
					isAdd = false;
					break;
				}
			}

			if(isAdd)
			{
				supporterList[randomList[step]] = cardDataList[i];
				step++;
			}
		}

		_supporterDataList = new List<CardData>(supporterList);

        // At the start the current count and the maximum count are the same value.
        gameObject.transform.root.BroadcastMessage(MessageID.StageMsg.SetSupporterCount.ToString(), _supporterDataList.Count);
        gameObject.transform.root.BroadcastMessage(MessageID.StageMsg.SetSupporterMaxCount.ToString(), _supporterDataList.Count);
	}

	/// <summary>
	/// Each DefenceMonsterList entry holds a monster index and a size. Entries whose monster data
	/// is missing are skipped, but bonus arrays are still indexed by entry position. A wave bonus
	/// of 20 gives AttackBonusRate 1.2; HpBonusRate adds TargetGuildPrayerCount ×
	/// DefenceMonsterPrayerHpBonus on top of the same 1.2.
	/// </summary>
	private void SetDefenceMonsterData()
	{
		var dataInfo = LocalDataManager.Instance.TryGetData<GuildBattleStageData>(LocalDataManager.Type.GuildBattleStage, (int)StageInfoManager.Instance.SelectedDifficultyLevelIndex);

		MonsterData monsterData = null;
		MonsterData bossData = null;
		_defenceMonsterCount = 0;

		for (int i = 0; i < StageInfoManager.Instance.StageGuild.DefenceMonsterList.Count; i++)
		{
			monsterData = LocalDataManager.Instance.TryGetData<MonsterData>(LocalDataManager.Type.Monster, StageInfoManager.Instance.StageGuild.DefenceMonsterList[i][0]);

			if(null != monsterData)
			{
				bossData = monsterData.Copy();
				bossData.Size = StageInfoManager.Instance.StageGuild.DefenceMonsterList[i][1];

				bossData.AttackBonusRate = 1 + (dataInfo.DefenceMonsterWaveAbilityBonus[i] / 100f);
				bossData.HpBonusRate = 1 + (dataInfo.DefenceMonsterWaveAbilityBonus[i] / 100f) + (StageInfoManager.Instance.StageGuild.TargetGuildPrayerCount * dataInfo.DefenceMonsterPrayerHpBonus);

				_defenceMonsterDataList.Add(bossData);
				_defenceMonsterCount++;
			}
		}
	}

	/// <summary>
	/// Returns false only when the queue is empty. The entry is removed before spawning, so a
	/// failed spawn does not retry it and still returns true.
	/// </summary>
	private bool SummonDefenceMonster()
	{
		if(0 == _defenceMonsterDataList.Count)
		{
			Debug.Log("SummonDefenceMonster End");
			return false;
		}

		Debug.Log("SummonDefenceMonster");
		// Resetting the countdown here means every summon, whether from the timer or from a death,
		// pushes the next timed summon a full delay away.
		_checkDelay = _defenceMonsterSummonDelay;

        MonsterData monsterData = _defenceMonsterDataList[0];

		_defenceMonsterDataList.Remove(monsterData);

        var monsterTransform = Singleton<ResourceManager>.Instance.Spawn(ResourceType.GameObjectPool.MonsterCharacter, monsterData.Index.ToString());

        if(null != monsterTransform)
        {
            var character = monsterTransform.gameObject.GetComponent<MonsterCharacter>();
            if(null == character)
            {
                character = monsterTransform.gameObject.AddComponent<MonsterCharacter>();
            }

            character.transform.parent = CharacterParent.transform;
            character.MonsterData = monsterData;
			// Defence monsters drop no gold and no guild stuff.
			character.DropGold = 0;
			character.DropGuildStuff = 0;

            character.ChangeState(BaseCharacter.State.Run, true);
            character.gameObject.SetActive(true);
            character.Position = GetBossMonsterPosition();

            // The name uses the remaining queue count, so names stay distinct (with three queued:
            // _2, then _1, then _0). This matters because _defenceMonster.Add rejects duplicate
            // keys.
            character.name = "DefenceMonster_" + _defenceMonsterDataList.Count;

            character.CreateHpBar();
            AddMonsterCharacter(character);
			_defenceMonster.Add(character.name, character);
        }

		return true;
	}

	/// <summary>
	/// Reactivates and stops the user character; unlike the normal manager, card characters are not
	/// stopped here.
	/// </summary>
	private void ActionStageTime(Type_StageTime time)
	{
        if(null != _user)
        {
            _user.gameObject.SetActive(true);
            _user.StopCharacter();
        }
	}
	#endregion

    #region Unity callback methods
	/// <summary>
	/// Enabled cards start running, every card gets StartCharacter, and the user waits.
	/// </summary>
	protected override void StartGameImpl(int waveNumber)
	{
        for (int i = 0; i < _cardCharacterList.Count; i++)
        {
            if(_cardCharacterList[i].IsEnable)
            {
                _cardCharacterList[i].ChangeState(BaseCharacter.State.Run, false);
            }
            _cardCharacterList[i].StartCharacter();
        }

        if(null != _user)
        {
            _user.ChangeState(BaseCharacter.State.Wait, false);
            _user.StartCharacter();
        }

		ActiveMonsters();

		// If no defence monster data was built, the defence phase ends at once.
		if(0 == _defenceMonsterCount)
		{
            gameObject.transform.root.BroadcastMessage(MessageID.StageMsg.RemoveAllDefenceMonster.ToString());
		}
    }

	/// <summary>
	/// Summons the front supporter of the shuffled list and broadcasts the remaining count; does
	/// nothing when the list is empty.
	/// </summary>
	private void SummonSupporter()
	{
		if (0 == _supporterDataList.Count)
		{
			return;
		}

		SummonSupporterCharacter (_supporterDataList[0], _supporterDataList[0].Name, SupportCharacter.SupportCharacterType.User_Guild, false);
		_supporterDataList.RemoveAt (0);

		gameObject.transform.root.BroadcastMessage(MessageID.StageMsg.SetSupporterCount.ToString(), _supporterDataList.Count);
	}

	private void RemoveAllDefenceMonster()
	{
		// Stopping checks and setting the timer negative first prevents UpdateImpl from summoning
		// again after the cleanup.
		StopCheckActiveMonsters(true);
		_checkDelay = -1;

		Debug.Log ("RemoveAllDefenceMonster");
        for (int i = 0; i < _cardCharacterList.Count; i++)
        {
            _cardCharacterList[i].ChangeState(BaseCharacter.State.Wait, true);
        }

        for (int i = 0; i < _monsterCharacterList.Count; i++)
        {
			((MonsterCharacter)_monsterCharacterList[i]).MonsterRemoved(_monsterCharacterList[i]);
			// Each monster is notified with MonsterRemoved before it is despawned with a 0.1 s
			// delay. The list is cleared only after the loop, because the loop indexes into it.
			Singleton<ResourceManager>.Instance.Despawn(ResourceType.GameObjectPool.MonsterCharacter, _monsterCharacterList[i].transform, 0.1f);
        }

		_monsterCharacterList.Clear();
	}

	/// <summary>
	/// Order matters here: the delay must be set before SummonDefenceMonster copies it into
	/// _checkDelay, and the monster data must be built before the first summon.
	/// </summary>
	protected override void StartImpl ()
	{
		var dataInfo = LocalDataManager.Instance.TryGetData<GuildBattleStageData>(LocalDataManager.Type.GuildBattleStage, (int)StageInfoManager.Instance.SelectedDifficultyLevelIndex);

		_defenceMonsterSummonDelay = dataInfo.DefenceMonsterSummonDelay;
		_checkDelay = _defenceMonsterSummonDelay;

		SetSupportData();
		SetDefenceMonsterData ();
		SummonDefenceMonster ();
	}

	/// <summary>
	/// With a delay of 10, the timer counts down and summons on crossing zero, which resets it to
	/// 10. If the queue is empty, the summon does not reset the timer, so it stays at or below zero
	/// and stops.
	/// </summary>
	protected override void UpdateImpl ()
	{
		if (0 < _checkDelay)
		{
			_checkDelay -= Time.deltaTime;
			if (0 >= _checkDelay)
			{				
				SummonDefenceMonster ();
			}
		}
	}

	/// <summary>
	/// Only monsters registered in _defenceMonster count here. Each death either summons the next
	/// monster at once or, when none remain, broadcasts the end of the defence phase.
	/// </summary>
	protected override void RemoveMonsterImpl(BaseCharacter character)
	{
		if (_defenceMonster.ContainsKey(character.name))
		{
			_defenceMonster.Remove (character.name);
			Debug.Log ("RemoveMonsterImpl:" + character.name);
			_defenceMonsterCount -=1;

			if (0 >= _defenceMonsterCount)
			{
                gameObject.transform.root.BroadcastMessage(MessageID.StageMsg.RemoveAllDefenceMonster.ToString());
			}
			else
			{
				SummonDefenceMonster ();
			}
		}
	}
	#endregion Unity callback methods
}
