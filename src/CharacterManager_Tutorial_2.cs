
/// <summary>
/// Drives the second tutorial stage. When IsTutorial is set, waves 1 and 2 stop all characters
/// right after they start. FinishActionBossWarning arms the CardStop check, and UpdateImpl
/// broadcasts once when any card passes x -2.5, then resets to None. ArrivedGoal stops monster
/// checks on each call and clears the field once per wave, with _arrivedGoal reset at each wave
/// start.
/// </summary>
public class CharacterManager_Tutorial_2 : CharacterManager
{
#region Variables
    private bool _arrivedGoal = false;
	
    /// <summary>
    /// Setting this false skips the wave 1–2 stops and keeps the boss warning from arming CardStop.
    /// </summary>
    public bool IsTutorial = true;

	public Tutorial TutorialCheck { get; set;}

	public enum Tutorial
	{
		None = 0,
		CardStop = 1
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
				// The first card past x -2.5 triggers the report, and the check is disarmed.
				if(-2.5f < _cardCharacterList[i].Position.x)
				{
					gameObject.transform.root.BroadcastMessage(MessageID.TutorialSceneMsg.ResponseStageTutorial_2Check.ToString(), TutorialCheck);
					TutorialCheck = Tutorial.None;
					break;
				}
			}
		}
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

	protected override void StartGameImpl(int waveNumber)
	{
		_arrivedGoal = false;

        for (int i = 0; i < _cardCharacterList.Count; i++)
        {
            if (_cardCharacterList[i].IsEnable)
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

		// Monsters are activated before the stop, so StopCharacters runs on a fully started wave.
		ActiveMonsters();

		if (IsTutorial)
		{
			switch (waveNumber)
			{
			// Only waves 1 and 2 stop; any other wave number runs normally.
			case 1:
			case 2:
				StopCharacters ();
				break;
			}
		}
	}

	private void AllMonsterRemoved()
	{
        for (int i = 0; i < _cardCharacterList.Count; i++)
        {
            if (_cardCharacterList[i].IsEnable)
            {
                _cardCharacterList[i].ChangeState(BaseCharacter.State.Wait, true);
            }
        }
	}

	/// <summary>
	/// Unlike the normal manager, every card waits regardless of IsEnable, and every monster, alive
	/// or not, gets MonsterRemoved and a 0.1 s despawn before the list is cleared.
	/// </summary>
	private void ArrivedGoal()
	{
		StopCheckActiveMonsters(true);

		UnityEngine.Debug.Log ("ArrivedGoal");
		if(!_arrivedGoal)
		{
	        for (int i = 0; i < _cardCharacterList.Count; i++)
	        {
		        _cardCharacterList[i].ChangeState(BaseCharacter.State.Wait, true);
	        }

	        for (int i = 0; i < _monsterCharacterList.Count; i++)
	        {
				((MonsterCharacter)_monsterCharacterList[i]).MonsterRemoved(_monsterCharacterList[i]);
				Singleton<ResourceManager>.Instance.Despawn(ResourceType.GameObjectPool.MonsterCharacter, _monsterCharacterList[i].transform, 0.1f);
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
            _user.SetBasePosition(UnityEngine.Vector3.zero, basePos);
        }

		UnityEngine.Vector3 pos = GetCardCharacterStartRevisionPos ();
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
	/// Arms the one-shot CardStop position check only in tutorial mode.
	/// </summary>
	private void FinishActionBossWarning()
	{
		if (IsTutorial)
		{
			TutorialCheck = Tutorial.CardStop;
		}
	}
}
