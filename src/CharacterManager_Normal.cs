/*
 * Runs an ordinary stage's characters and adds supporters from two sources. The first is support
 * responses from other users, received through a delegate registered with LogManager. The second
 * is random team supporters rolled at wave start and on every monster removal. Both sources feed
 * one FIFO queue, and UpdateImpl summons from it one at a time with a random 1–4 s gap. Summoning
 * happens only while a wave is active and no summon is loading. The user's death clears the queue
 * and blocks new supporters until the next wave start.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


public class CharacterManager_Normal : CharacterManager
{
#region Variables
    /// <summary>
    /// One queued supporter: the card to summon and the kind of supporter it becomes.
    /// </summary>
    private class SupporterInfo
    {
        public CardData CardData;
        public SupportCharacter.SupportCharacterType SupportType;
    }

    /// <summary>
    /// Makes ArrivedGoal's cleanup run once per wave; StartGameImpl clears it.
    /// </summary>
    private bool _arrivedGoal = false;

	/// <summary>
	/// True from wave start until FinishWave; SummonSupporter only summons while it is set.
	/// </summary>
	private bool _supportReady = false;
	/// <summary>
	/// User names already accepted, so each user's support response is used at most once.
	/// </summary>
	private Dictionary<string, bool> _supportCharacterCheck = new Dictionary<string, bool>();
	/// <summary>
	/// User support responses still accepted. It starts at 5 and is only ever decremented.
	/// </summary>
	private int _supportCharacterLimitCount = 5;
	/// <summary>
	/// Set when the user dies; AddSupporter drops new supporters while it is set.
	/// </summary>
	private bool _supportStop = false;

    private Queue<SupporterInfo> _supporterDataList = new Queue<SupporterInfo>();
    /// <summary>
    /// The first supporter waits 1 s of eligible frames; later ones wait a random 1–4 s.
    /// </summary>
    private float _supporterSummonDelay = 1f;
#endregion Variables

    /// <summary>
    /// The delegate is registered only if guild support or normal support requests are enabled;
    /// OnDisableImpl unregisters it.
    /// </summary>
    protected override void StartImpl ()
	{
		if (Singleton<UserManager>.Instance.IsEnableGuildSupportRequest || Singleton<UserManager>.Instance.IsEnableSupportRequest)
		{
			LogManager.Instance.SetSupportDelegate (SupportDelegate);
		}
	}

	protected override void OnDisableImpl ()
	{
		LogManager.Instance.SetSupportDelegate (null);
	}

	protected override void UpdateImpl ()
	{
		SummonSupporter ();
	}

	private void ActionStageTime(Type_StageTime time)
	{
        if(null != _user)
        {
            _user.gameObject.SetActive(true);
            _user.StopCharacter();
        }

        for (int i = 0; i < _cardCharacterList.Count; i++)
        {
            _cardCharacterList[i].StopCharacter();
        }
	}

	/// <summary>
	/// Clears the stop flags, starts the cards and the user, then opens supporter summoning.
	/// CheckTeamSupport runs before ActiveMonsters and reads the monster list as it stands at that
	/// point.
	/// </summary>
	protected override void StartGameImpl(int waveNumber)
	{
		_supportStop = false;
		_arrivedGoal = false;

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
			
		_supportReady = true;
		CheckTeamSupport ();

		ActiveMonsters();
	}

	/// <summary>
	/// Stops summoning; supporters already queued stay in the queue for the next wave.
	/// </summary>
	private void FinishWave()
	{		
		_supportReady = false;
	}

	private void AllMonsterRemoved()
	{
        for (int i = 0; i < _cardCharacterList.Count; i++)
        {
            if(_cardCharacterList[i].IsEnable)
            {
                _cardCharacterList[i].ChangeState(BaseCharacter.State.Wait, true);
            }
        }
	}

	/// <summary>
	/// StopCheckActiveMonsters runs on every call, but the cleanup runs only once per wave. Only
	/// monsters that are still alive are reported with MonsterDied and despawned; dead ones are
	/// just dropped from the list.
	/// </summary>
	private void ArrivedGoal()
	{
		StopCheckActiveMonsters(true);

		Debug.Log ("ArrivedGoal");
		if(!_arrivedGoal)
		{
	        for (int i = 0; i < _cardCharacterList.Count; i++)
	        {
                if(_cardCharacterList[i].IsEnable)
                {
		            _cardCharacterList[i].ChangeState(BaseCharacter.State.Wait, true);
                }
	        }

			MonsterCharacter monster = null;
	        for (int i = 0; i < _monsterCharacterList.Count; i++)
	        {
				monster = (MonsterCharacter)_monsterCharacterList[i];
				if(monster.CurrentState != BaseCharacter.State.Die)
				{
					gameObject.transform.root.BroadcastMessage(MessageID.StageMsg.MonsterDied.ToString(), monster);
					Singleton<ResourceManager>.Instance.Despawn(ResourceType.GameObjectPool.MonsterCharacter, _monsterCharacterList[i].transform, 0.1f);
				}
	        }

			_monsterCharacterList.Clear();
			_arrivedGoal = true;
		}
	}

	/// <summary>
	/// The user goes to the origin, and every card goes to the same start revision position.
	/// </summary>
	void ResetCardCharacterPosition(bool basePos)
	{
        if(null != _user)
        {
            _user.SetBasePosition(Vector3.zero, basePos);
        }

		Vector3 pos = GetCardCharacterStartRevisionPos ();
        for (int i = 0; i < _cardCharacterList.Count; i++)
        {
            _cardCharacterList[i].SetBasePosition(pos, basePos);
        }
	}

	/// <summary>
	/// Despawns immediately; the character lists are not cleared.
	/// </summary>
	public void RemoveCardAndMonster()
	{
		for (int i = 0; i < _cardCharacterList.Count; i++)
		{
			Singleton<ResourceManager>.Instance.Despawn(ResourceType.GameObjectPool.CardCharacter, _cardCharacterList[i].transform, 0f);
		}

		for (int i = 0; i < _monsterCharacterList.Count; i++)
		{
			Singleton<ResourceManager>.Instance.Despawn(ResourceType.GameObjectPool.MonsterCharacter, _monsterCharacterList[i].transform, 0f);
		}
	}

	/// <summary>
	/// The limit is checked before the duplicate check, and it is decremented before the card
	/// lookup. An unknown LeaderCard therefore uses up a slot without recording the name. The
	/// copied card takes the responder's leader level and user name.
	/// </summary>
	private void SupportDelegate(PacketRecvMsg.RecvData.Data_Support_Response data)
	{
		if (0 >= _supportCharacterLimitCount)
		{
			return;
		}

		if (_supportCharacterCheck.ContainsKey (data.UserName))
		{
			return;
		}

		_supportCharacterLimitCount--;

        var cardData = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, (int)data.LeaderCard);
        if(null != cardData)
        {
            var tempData = cardData.Copy();
            tempData.Level = data.LeaderLevel;
            tempData.Name = data.UserName;

            _supportCharacterCheck.Add (data.UserName, true);

            AddSupporter(tempData, SupportCharacter.SupportCharacterType.User_Guild);
        }
	}

	/// <summary>
	/// Ignored after the user dies; otherwise the supporter is appended to the end of the queue.
	/// </summary>
	void AddSupporter(CardData cardData, SupportCharacter.SupportCharacterType type)
	{
		if (_supportStop)
		{
			return;
		}
		Debug.Log ("AddSupporter:" + cardData.Name);
        SupporterInfo supporterInfo = new SupporterInfo();
        supporterInfo.CardData = cardData;
        supporterInfo.SupportType = type;
		_supporterDataList.Enqueue(supporterInfo);
	}

	void SummonSupporter()
	{
		// The countdown advances only while a wave is active, the queue is not empty and no
		// supporter is loading, so it pauses at any other time.
		if (_supportReady && 0 < _supporterDataList.Count && false == _summonSupporterLoading)
		{
            // The delay counts down on each eligible frame; when it runs out a supporter is
            // summoned and a new random 1–4 second delay begins.
            _supporterSummonDelay -= Time.deltaTime;
            if (0 > _supporterSummonDelay)
            {
                _supporterSummonDelay = UnityEngine.Random.Range(1f, 4f);

                var supporterInfo = _supporterDataList.Dequeue();
                SummonSupporterCharacter (supporterInfo.CardData, supporterInfo.CardData.Name, supporterInfo.SupportType, false);
            }
		}
	}

	/// <summary>
	/// A roll needs more than one monster and more than 5 owned cards. The chance in percent is
	/// half the card count: 40 cards give a 20% chance, and 200 or more always succeed.
	/// </summary>
	void CheckTeamSupport()
	{
		if (1 >= _monsterCharacterList.Count)
		{
			return;
		}

		if (5 >= Singleton<UserManager>.Instance.GetCardList().Count)
		{
			return;
		}

		float percent = Singleton<UserManager>.Instance.GetCardList().Count * 0.50f;
		float ratio = UnityEngine.Random.Range(0.0f, 100.0f);

		if (percent >= ratio)
		{
			CreateSupporter ();
		}
	}

	void CreateSupporter()
	{
		CardData cardData = null;
		// With 50 cards or fewer, it draws an index from a fixed range (the int Range excludes
		// max, so up to 11000085). Zero marks a draw that matches a team card, and the loop
		// retries.
		if (50 >= Singleton<UserManager>.Instance.GetCardList().Count)
		{
			var Cards = LocalDataManager.Instance.TryGetDic (LocalDataManager.Type.Card);

			int min = 11000001;
			int max = 11000086;
			int randomIndex;
			while(true)
			{
				randomIndex = UnityEngine.Random.Range (min, max);
				for (int i = 0; i < _cardCharacterList.Count; i++)
				{
					if (randomIndex == ((CardCharacter)_cardCharacterList [i]).CardData.Index)
					{
						randomIndex = 0;
						break;
					}
				}

				if (0 != randomIndex)
				{
					cardData = LocalDataManager.Instance.TryGetData<CardData> (LocalDataManager.Type.Card, randomIndex);
					break;
				}
			}
		} 
		else
		{
			// With more than 50 cards, it picks a random owned card, retrying while that card is
			// already in the team.
			var cardList = Singleton<UserManager>.Instance.GetCardList ();

			while(true)
			{
				int tempIndex = UnityEngine.Random.Range (0, cardList.Count);
				cardData = cardList [tempIndex];

				for (int i = 0; i < _cardCharacterList.Count; i++)
				{
					if (cardData.Index == ((CardCharacter)_cardCharacterList [i]).CardData.Index)
					{
						cardData = null;
						break;
					}
				}

				if (null != cardData)
				{
					break;
				}
			}
		}

		AddSupporter(cardData, SupportCharacter.SupportCharacterType.Team);
	}

    /// <summary>
    /// Every monster removal gives one more chance of a team supporter.
    /// </summary>
    protected override void RemoveMonsterImpl(BaseCharacter character)
    {
    	CheckTeamSupport ();
    }

	/// <summary>
	/// Dropping the queue and setting the stop flag keeps supporters from arriving after the user
	/// dies.
	/// </summary>
	protected override void UserDiedImpl()
	{
		_supporterDataList.Clear ();
		_supportStop = true;
	}
}
