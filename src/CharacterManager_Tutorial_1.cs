
/// <summary>
/// Drives the first tutorial stage. Card and user movement starts at wave start, while monsters
/// start only through ActiveTutorialMonster. UpdateImpl runs whichever check TutorialCheck selects:
/// once any card passes an x threshold, it broadcasts the check that was reached and resets to
/// None, so each check fires once. CardAndMonsterStop also freezes every card and monster before
/// reporting. Here TutorialCheck is only ever assigned None.
/// </summary>
public class CharacterManager_Tutorial_1 : CharacterManager
{
#region Variables
	public Tutorial TutorialCheck { get; set;}

	/// <summary>
	/// Selects which position check UpdateImpl runs.
	/// </summary>
	public enum Tutorial
	{
		None = 0,
		CardStop = 1,
		CardAndMonsterStop = 2,
	}
#endregion Variables

	protected override void StartImpl ()
	{
		TutorialCheck = Tutorial.None;
	}

	/// <summary>
	/// Clears the support delegate, although this class never registers one.
	/// </summary>
	protected override void OnDisableImpl ()
	{
		LogManager.Instance.SetSupportDelegate (null);
	}

	protected override void UpdateImpl ()
	{
		if(TutorialCheck == Tutorial.CardStop)
		{
			for (int i = 0; i < _cardCharacterList.Count; i++)
			{
				// CardStop fires as soon as the first card passes x -2.3.
				if(-2.3f < _cardCharacterList[i].Position.x)
				{
					// The value is sent before it is reset, so the receiver learns which check was
					// reached.
					gameObject.transform.root.BroadcastMessage(MessageID.TutorialSceneMsg.ResponseStageTutorial_1Check.ToString(), TutorialCheck);
					TutorialCheck = Tutorial.None;
					break;
				}
			}
		}
		else if(TutorialCheck == Tutorial.CardAndMonsterStop)
		{
	        for (int i = 0; i < _cardCharacterList.Count; i++)
	        {
				// This check uses a larger threshold (-2.1), then makes every card and monster
				// wait, whether or not it is enabled.
				if(-2.1f < _cardCharacterList[i].Position.x)
				{
			        for (int j = 0; j < _cardCharacterList.Count; j++)
			        {
			            _cardCharacterList[j].ChangeState(BaseCharacter.State.Wait, true);
			        }

			        for (int j = 0; j < _monsterCharacterList.Count; j++)
			        {
			            _monsterCharacterList[j].ChangeState(BaseCharacter.State.Wait, true);
			        }

					gameObject.transform.root.BroadcastMessage(MessageID.TutorialSceneMsg.ResponseStageTutorial_1Check.ToString(), TutorialCheck);
					TutorialCheck = Tutorial.None;
					break;
				}
	        }
		}
	}

	/// <summary>
	/// Reactivates and stops the user, then stops every card.
	/// </summary>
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
	/// Unlike the normal manager, monsters are not activated here and no supporters are rolled.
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
	/// Reaching the goal has no effect in this tutorial.
	/// </summary>
	private void ArrivedGoal()
	{
	}

	void ResetCardCharacterPosition(bool basePos)
	{
        if(null != _user)
        {
            _user.SetBasePosition(UnityEngine.Vector3.zero, basePos);
        }

		UnityEngine.Vector3 pos = GetCardCharacterStartRevisionPos ();
        for (int i = 0; i < _cardCharacterList.Count; i++)
        {
            _cardCharacterList[i].SetBasePosition(pos, basePos);
        }
	}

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
	/// Ignores cardDataList and broadcasts each existing card character so its slot button gets its
	/// data.
	/// </summary>
	protected override void CreateCardCharactersImpl(System.Collections.Generic.List<CardData> cardDataList)
	{
		for (int i = 0; i < _cardCharacterList.Count; i++)
		{
            gameObject.transform.root.BroadcastMessage(MessageID.StageMsg.SetSlotButton_Data.ToString(), _cardCharacterList[i]);
		}
	}

	/// <summary>
	/// The only point in this class where monsters become active.
	/// </summary>
	void ActiveTutorialMonster()
	{
		ActiveMonsters ();
	}
}
