/*
 * Manages the battle's characters: one user character, one list holding cards and summoned
 * supporters, and one list of monsters. Each character is spawned from a ResourceManager pool and
 * parented under CharacterParent. To set up a wave, CreateMonsterCharacter spawns every monster
 * inactive, ActiveMonsters gives each a delay, and Update counts those delays down before
 * EnableMonster places and starts each monster. Range and distance queries select characters with
 * a CharacterType bit mask and compare DamagePoint.x. Stage events go to other components through
 * transform.root.BroadcastMessage, and subclasses hook in through the virtual *Impl methods.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CharacterManager : MonoBehaviour
{
	#region Sub Classes
	/// <summary>
	/// A pending supporter spawn. SummonSupporterCharacter queues it and CreateSupporterCharacter
	/// takes it off in FIFO order, so an async spawn callback gets the data it was requested with.
	/// </summary>
	public class SupportInfo
	{
		public CardData			CardData;
		public string			Name;
		public SupportCharacter.SupportCharacterType	SupportType;
	}

	/// <summary>
	/// Schedule entry for one monster of the current wave. Delay is in seconds after
	/// ActiveMonsters, Summon is set when Update enables the monster, and Die is set by
	/// MonsterRemoved once a released monster is removed.
	/// </summary>
	public class ActiveMonsterInfo
	{
		public MonsterCharacter Monster;
		public float Delay;
		public bool Die;
		public bool Summon;
	}

	/// <summary>
	/// Child indices of CardCharacterPositions: 0 to 4 are the five card slots, followed by the
	/// user, back, front and three continue MP drop anchors. That transform needs at least 11
	/// children in this order.
	/// </summary>
	public enum CardCharacterPos
	{
		Pos_1 = 0,
		Pos_2 = 1,
		Pos_3 = 2,
		Pos_4 = 3,
		Pos_5 = 4,
		User = 5,
		Back = 6,
		Front = 7,
		ContinueDropMp1 = 8,
		ContinueDropMp2 = 9,
		ContinueDropMp3 = 10,
	}

	/// <summary>
	/// Bit flags combined into the int characterType mask of the query methods. For example, Card |
	/// Monster = 12 selects both lists but not the user.
	/// </summary>
	public enum CharacterType
	{
		User = 2,
		Card = 4,
		Monster = 8,
	}
	#endregion


	/// <summary>
	/// Scene references set from outside; StageMinimap must be assigned before Start, which uses it
	/// straight away.
	/// </summary>
	public GameObject					CharacterParent			{ get; set; }
	public Transform					CardCharacterPositions	{ get; set; }
	public Transform					MonsterCharacterPositions { get; set; }
	public DropAnimationController		DropAnimationController	{ get; set; }
	public StageMinimap					StageMinimap { get; set; }

	protected UserCharacter				_user						= null;
	public UserCharacter				UserCharacter
	{
		get	{ return _user; }
	}
	/// <summary>
	/// Holds CardCharacter slots and SupportCharacter summons together, since supporters are also
	/// added through AddCardCharacter; EndCharacterSupport removes supporters.
	/// </summary>
	protected List<BaseCharacter>		_cardCharacterList			= new List<BaseCharacter>();
	public List<BaseCharacter>			CardCharacterList
	{
		get	{ return _cardCharacterList; }
		set	{ _cardCharacterList = value; }
	}
	/// <summary>
	/// Monsters of the current wave in spawn order, including ones not yet released. ActiveMonsters
	/// relies on this order matching the non-null slots of the wave's group lists.
	/// </summary>
	protected List<BaseCharacter>		_monsterCharacterList		= new List<BaseCharacter>();
	public List<BaseCharacter>			MonsterCharacterList
	{
		get	{ return _monsterCharacterList; }
		set	{ _monsterCharacterList = value; }
	}
	/// <summary>
	/// Child indices of MonsterCharacterPositions already handed out in the current cycle;
	/// GetMonsterPosition clears it once it holds as many entries as there are children.
	/// </summary>
	protected Dictionary<int, bool>		_monsterPositionCheck		= new Dictionary<int, bool>();
	/// <summary>
	/// Set by StartCharacters and cleared by StopCharacters; EnableMonster reads it so a monster
	/// released late matches the current running or stopped state.
	/// </summary>
	protected bool						_IsUpdate					= true;
	/// <summary>
	/// Card slot indices (0 to 4) already used as supporter entry points; cleared after all five
	/// are taken.
	/// </summary>
	private Dictionary<int, bool>		_summonPosCheck				= new Dictionary<int, bool>();
	/// <summary>
	/// Update advances the timer and releases monsters only while this is true; ActiveMonsters sets
	/// it and resets the time to zero.
	/// </summary>
	private bool						_activeMonsterDelayCheck	= false;
	private float						_activeMonsterDelayCheckTime = 0;
	/// <summary>
	/// One entry per MonsterDataList slot of the wave, with null for empty slots, so positions
	/// mirror the wave layout that ContinueStage walks through.
	/// </summary>
	private List<ActiveMonsterInfo>		_activeMonsterInfo			= new List<ActiveMonsterInfo>();
	private Queue<SupportInfo>			_supportInfoQueue			= new Queue<SupportInfo>();
	/// <summary>
	/// Unscaled localScale per monster data index, saved the first time that index is seen so the
	/// size multipliers never compound on pooled objects that come back already scaled.
	/// </summary>
	private Dictionary<int, Vector3>	_monsterScaleSave			= new Dictionary<int, Vector3>();
	protected StageInfoManager.WaveInfo	_currentWaveInfo			= null;
	/// <summary>
	/// Flips on each GetMonsterPosition call so x jitter alternates between the right and the left.
	/// </summary>
	private bool						_monsterPositionRandomCheck = true;
	/// <summary>
	/// Latest MP passed to UpdateMp; ContinueDropMp tops up from this value.
	/// </summary>
	private int							_currentMp					= 0;
	/// <summary>
	/// Becomes true once any created card has a Sacrifice rune value above zero, and then stays
	/// true; lets GetSacrificeRuneEffectValue return null without scanning.
	/// </summary>
	private bool						_isSacrificeRuneEquip		= false;
	/// <summary>
	/// True from a supporter request until its spawn completes, which may be a later frame when the
	/// spawn is async.
	/// </summary>
	protected bool						_summonSupporterLoading		= false;

	#region Unity Method
	private void Start()
	{
		// The minimap buffer is prepared before the subclass initialises in StartImpl.
		StageMinimap.SetBuffer();
		StartImpl();
	}

	private void OnDisable()
	{
		OnDisableImpl();
	}

	private void Update()
	{
		// Releases each scheduled monster once the elapsed time reaches its delay. Summon keeps a
		// monster from being enabled twice, and null entries stand for empty wave slots. Delays at
		// or below zero, which the jitter in ActiveMonsters can produce, fire on the first frame.
		if(true == _activeMonsterDelayCheck)
		{
			_activeMonsterDelayCheckTime += Time.deltaTime;
			for(int index = 0; index < _activeMonsterInfo.Count; index++)
			{
				if(_activeMonsterInfo[index] == null)
					continue;
				
				if(false == _activeMonsterInfo[index].Summon &&
				   _activeMonsterInfo[index].Delay <= _activeMonsterDelayCheckTime)
				{
					_activeMonsterInfo[index].Summon = true;
					EnableMonster(_activeMonsterInfo[index].Monster);
				}
			}
		}

		// Subclass per-frame work runs after the release step.
		UpdateImpl();
	}

	private void FixedUpdate()
	{
	}
	#endregion

	#region Login
	private void StartGame(int waveNumber)
	{
		StartGameImpl(waveNumber);
	}
	#endregion

	#region Character Method
	/// <summary>
	/// The request is queued before spawning, so CreateSupporterCharacter dequeues the matching
	/// data whether it runs now or later as the async callback. A null cardData does nothing, and
	/// no request is queued.
	/// </summary>
	public void SummonSupporterCharacter(CardData cardData, string name, SupportCharacter.SupportCharacterType supportType, bool async = false)
	{
		Debug.Log("SummonSupporterCharacter:" + name + " supportType:" + supportType);

		if(cardData != null)
		{
			_summonSupporterLoading = true;
			SupportInfo supportInfo = new SupportInfo();
			supportInfo.CardData = cardData;
			supportInfo.Name = name;
			supportInfo.SupportType = supportType;
			_supportInfoQueue.Enqueue(supportInfo);

			if(true == async)
			{
				// In async mode the callback runs when the pool finishes, so
				// _summonSupporterLoading stays true across frames until then.
				Singleton<ResourceManager>.Instance.SpawnAsync(ResourceType.GameObjectPool.CardCharacter, cardData.Index.ToString(), CreateSupporterCharacter);
			}
			else
			{
				CreateSupporterCharacter(Singleton<ResourceManager>.Instance.Spawn(ResourceType.GameObjectPool.CardCharacter, cardData.Index.ToString()));
			}
		}
	}
	
	/// <summary>
	/// Attaches SupportCharacter to the spawned object, copies the dequeued request onto it, sets
	/// it running and registers it as a card and on the minimap. Placement needs at least one
	/// character already in the card list to copy a base position from.
	/// </summary>
	private void CreateSupporterCharacter(Transform character)
	{
		Debug.Log("CreateSupporterCharacter:" + character.name);
		SupportInfo supportInfo = _supportInfoQueue.Dequeue();
		SupportCharacter supportCharacter = null;
		supportCharacter = character.gameObject.AddComponent<SupportCharacter>();
		supportCharacter.SupportType = supportInfo.SupportType;
		supportCharacter.CardData = supportInfo.CardData;
		supportCharacter.transform.parent = CharacterParent.transform;
		supportCharacter.ChangeState(BaseCharacter.State.Run);
		// The base position is a random card's base with y lowered by 0.1 to 0.2 units: Range(0,
		// 0.1) - 0.2 gives a value from -0.2 to -0.1.
		Vector3 pos = _cardCharacterList[UnityEngine.Random.Range(0, _cardCharacterList.Count)].BasePosition;
		pos.y += UnityEngine.Random.Range(0f, 0.1f) - 0.2f;
		supportCharacter.BasePosition = pos;
		// The start x comes from a card slot not yet used this cycle, and the y is aligned with
		// the base position so the supporter walks level.
		Vector3 charPos = GetCharacterRandomPosition();
		charPos.y = pos.y;
		supportCharacter.Position = charPos;
		// Registered as a card, so range queries, StartCharacters and StopCharacters treat it like
		// the other cards.
		AddCardCharacter(supportCharacter);
		character.name = supportInfo.Name;
		supportCharacter.UserName = supportInfo.Name;
		StageMinimap.AddMinimapUnit(supportCharacter);
		_summonSupporterLoading = false;
	}

	/// <summary>
	/// Activates a card that CreateCardCharacters left inactive, moves it to the child position of
	/// its slot, and plays the summon on both the card and the user.
	/// </summary>
	public void SummonCharacter(CardCharacter character)
	{
		character.gameObject.SetActive(true);
		character.Position = CardCharacterPositions.GetChild(character.SlotIndex).position;
		character.Summon();
		if(null != _user)
		{
			_user.Summon();
		}
		StageMinimap.AddMinimapUnit(character);
	}

	/// <summary>
	/// 영역 내의 적 리스트 반환.
	/// </summary>
	public List<BaseCharacter> GetRange(int characterType, float min, float max, bool descending = false)
	{
		// Collects enabled characters whose DamagePoint.x lies in [min, max] inclusive, from each
		// list selected by the mask: cards first, then monsters, then the user. The result is
		// sorted by transform.position.x, ascending unless descending is set. For example, mask 8
		// with min 2 and max 5 returns enabled monsters with DamagePoint.x from 2 to 5.
		List<BaseCharacter> characterList = new List<BaseCharacter>();
		List<BaseCharacter> tempCardCharacterList = null;
		List<BaseCharacter> tempMonsterCharacterList = null;

		bool tempUserCharacter = false;	// state UserCharacter

		// A flag is selected when its bit is set in the mask; for example, 6 & 2 == 2 selects the
		// user.
		if((int)CharacterType.User == (characterType & (int)CharacterType.User))
		{
			tempUserCharacter = true;
		}
		if((int)CharacterType.Card == (characterType & (int)CharacterType.Card))
		{
			tempCardCharacterList = _cardCharacterList;
		}
		if((int)CharacterType.Monster == (characterType & (int)CharacterType.Monster))
		{
			tempMonsterCharacterList = _monsterCharacterList;
		}

		if(null != tempCardCharacterList)
		{
			for(int index = 0; index < tempCardCharacterList.Count; index++)
			{
				if(false == tempCardCharacterList[index].IsEnable)
				{
					continue;
				}

				if(min <= tempCardCharacterList[index].DamagePoint.x)
				{
					if(max >= tempCardCharacterList[index].DamagePoint.x)
					{
						characterList.Add(tempCardCharacterList[index]);
					}
				}
			}
		}

		if(null != tempMonsterCharacterList)
		{
			for(int index = 0; index < tempMonsterCharacterList.Count; index++)
			{
				if(false == tempMonsterCharacterList[index].IsEnable)
				{
					continue;
				}

				if(min <= tempMonsterCharacterList[index].DamagePoint.x)
				{
					if(max >= tempMonsterCharacterList[index].DamagePoint.x)
					{
						characterList.Add(tempMonsterCharacterList[index]);
					}
				}
			}
		}

		// The user is only considered when selected, present and enabled.
		if(true == tempUserCharacter && null != _user && true == _user.IsEnable)
		{
			if(min <= _user.DamagePoint.x)
			{
				if(max >= _user.DamagePoint.x)
				{
					characterList.Add(_user);
				}
			}
		}

		// 정렬
		if(0 < characterList.Count)
		{
			// An empty result is returned unsorted as a new empty list, never null.
			if(true == descending)
			{
				// The filter uses DamagePoint.x but the sort key is transform.position.x; the two
				// can differ for the same character.
				characterList.Sort(delegate(BaseCharacter x, BaseCharacter y)
				{
					return y.transform.position.x.CompareTo(x.transform.position.x);
				});
			}
			else
			{
				characterList.Sort(delegate(BaseCharacter x, BaseCharacter y)
				{
					return x.transform.position.x.CompareTo(y.transform.position.x);
				});
			}
		}

		return characterList;
	}

	public BaseCharacter GetFurthermostCharacter(int characterType, float basePosX)
	{
		// Returns the enabled, mask-selected character whose DamagePoint.x is farthest from
		// basePosX. The best distance starts at 0 and the comparison is strict, so ties keep the
		// earlier candidate (cards, then monsters, then user), and null is returned when nothing
		// is selected or every distance is 0. For example, basePosX 3 with monsters at 1 and 6
		// gives distances 2 and 3, so the monster at 6 is returned.
		BaseCharacter character = null;
		List<BaseCharacter> tempCardCharacterList = null;
		List<BaseCharacter> tempMonsterCharacterList = null;

		bool tempUserCharacter = false;	// state UserCharacter

		if((int)CharacterType.User == (characterType & (int)CharacterType.User))
		{
			tempUserCharacter = true;
		}
		if((int)CharacterType.Card == (characterType & (int)CharacterType.Card))
		{
			tempCardCharacterList = _cardCharacterList;
		}
		if((int)CharacterType.Monster == (characterType & (int)CharacterType.Monster))
		{
			tempMonsterCharacterList = _monsterCharacterList;
		}

		float temp = 0;
		float temp2 = 0;

		if(null != tempCardCharacterList)
		{
			for(int index = 0; index < tempCardCharacterList.Count; index++)
			{
				if(false == tempCardCharacterList[index].IsEnable)
				{
					continue;
				}

				temp= Mathf.Abs(basePosX - tempCardCharacterList[index].DamagePoint.x);
				if(temp2 < temp)
				{
					temp2 = temp;
					character = tempCardCharacterList[index];
				}
			}
		}

		if(null != tempMonsterCharacterList)
		{
			for(int index = 0; index < tempMonsterCharacterList.Count; index++)
			{
				if(false == tempMonsterCharacterList[index].IsEnable)
				{
					continue;
				}
				
				temp = Mathf.Abs(basePosX - tempMonsterCharacterList[index].DamagePoint.x);
				if(temp2 < temp)
				{
					temp2 = temp;
					character = tempMonsterCharacterList[index];
				}
			}
		}

		if(true == tempUserCharacter && null != _user && true == _user.IsEnable)
		{
			temp = Mathf.Abs(basePosX - _user.DamagePoint.x);
			if(temp2 < temp)
			{
				temp2 = temp;
				character = _user;
			}
		}

		return character;
	}

	public List<BaseCharacter> GetCharacterList(int characterType)
	{
		// Unlike the range queries, this list includes disabled and inactive characters. Order is
		// user, cards, then monsters, and a new list is built on each call.
		List<BaseCharacter> characterList = new List<BaseCharacter>();

		if((int)CharacterType.User == (characterType & (int)CharacterType.User))
		{
			if(null != _user)
				characterList.Add(_user);
		}
		if((int)CharacterType.Card == (characterType & (int)CharacterType.Card))
		{
			for(int index = 0; index < _cardCharacterList.Count; index++)
			{
				characterList.Add(_cardCharacterList[index]);
			}
		}
		if((int)CharacterType.Monster == (characterType & (int)CharacterType.Monster))
		{
			for(int index = 0; index < _monsterCharacterList.Count; index++)
			{
				characterList.Add(_monsterCharacterList[index]);
			}
		}
		return characterList;
	}

	public float GetCardOutPositionX()
	{
		// An x two units to the left of the first card slot.
		return CardCharacterPositions.GetChild((int)CharacterManager.CardCharacterPos.Pos_1).position.x - 2f; 
	}

	public Vector3 GetEscapeDestinationPosition()
	{
		// The Back and Front anchors are fixed children of CardCharacterPositions, read fresh on
		// each call so they follow that transform's movement.
		return CardCharacterPositions.GetChild((int)CharacterManager.CardCharacterPos.Back).position;
	}

	public Vector3 GetCureCharacterPosition()
	{
		return CardCharacterPositions.GetChild((int)CharacterManager.CardCharacterPos.Front).position;
	}

	/// <summary>
	/// Inactive monsters are skipped here; EnableMonster starts them when they are released, using
	/// the _IsUpdate set at the end.
	/// </summary>
	public void StartCharacters()
	{
		if(null != _user)
		{
			_user.StartCharacter();
		}

		for(int index = 0; index < _cardCharacterList.Count; index++)
		{
			_cardCharacterList[index].StartCharacter();
		}

		for(int index = 0; index < _monsterCharacterList.Count; index++)
		{
			if(true == _monsterCharacterList[index].gameObject.activeSelf)
			{
				_monsterCharacterList[index].StartCharacter();
			}
		}

		_IsUpdate = true;
	}

	/// <summary>
	/// Clears _IsUpdate so monsters released later start in the stopped state.
	/// </summary>
	public void StopCharacters()
	{
		if(null != _user)
		{
			_user.StopCharacter();
		}

		for(int index = 0; index < _cardCharacterList.Count; index++)
		{
			_cardCharacterList[index].StopCharacter();
		}

		for(int index = 0; index < _monsterCharacterList.Count; index++)
		{
			if(true == _monsterCharacterList[index].gameObject.activeSelf)
			{
				_monsterCharacterList[index].StopCharacter();
			}
		}
		_IsUpdate = false;
	}
	#endregion

	/// <summary>
	/// Sets the back-reference before listing, so the character can reach this manager.
	/// </summary>
	public void AddCardCharacter(CardCharacter card)
	{
		card.CharacterManager = this;
		_cardCharacterList.Add(card);
	}

	/// <summary>
	/// Each addition broadcasts the new count, so CreateMonsterCharacter sends one message per
	/// monster plus a final one.
	/// </summary>
	public void AddMonsterCharacter(MonsterCharacter monster)
	{
		monster.CharacterManager = this;
		_monsterCharacterList.Add(monster);
		SendMonsterCount();
	}

	public void SetUserCharacter(UserCharacter user)
	{
		user.CharacterManager = this;
		_user = user;
	}

	/// <summary>
	/// Does nothing when there is no user data or the pool spawn returns null. Otherwise it
	/// attaches UserCharacter, sets its base at the User anchor and points both the main camera
	/// follower and CardCharacterPositions' follower at it. Both followers get an x margin equal to
	/// the negated anchor x, so an anchor at x = 2 gives a margin of -2.
	/// </summary>
	public void CreateUserCharacter()
	{
		if(null == Singleton<UserManager>.Instance.UserData)
			return;

		Transform character = null;
		character = Singleton<ResourceManager>.Instance.Spawn(ResourceType.GameObjectPool.User, Singleton<UserManager>.Instance.UserData.CharacterIndex.ToString());
		if(null == character)
			return;

		UserCharacter userCharacter = character.gameObject.AddComponent<UserCharacter>();
		userCharacter.UserData = Singleton<UserManager>.Instance.UserData;
		userCharacter.transform.parent = CharacterParent.transform;
		userCharacter.BasePosition = CardCharacterPositions.GetChild((int)CharacterManager.CardCharacterPos.User).position;
		
		SetUserCharacter(userCharacter);
		Camera.main.GetComponent<CameraFollow>().XMargin = CardCharacterPositions.GetChild((int)CharacterManager.CardCharacterPos.User).position.x*-1f;
		Camera.main.GetComponent<CameraFollow>().Target = character.transform;
		CardCharacterPositions.GetComponent<CharacterPositon>().XMargin = CardCharacterPositions.GetChild((int)CharacterManager.CardCharacterPos.User).position.x*-1f;
		CardCharacterPositions.GetComponent<CharacterPositon>().Target = character.transform;
		// The user is left inactive after creation, although it is already registered with the
		// minimap.
		userCharacter.gameObject.SetActive(false);
		StageMinimap.AddMinimapUnit(UserCharacter);
	}

	/// <summary>
	/// Each non-null entry becomes a CardCharacter whose slot is its list index, so entry n uses
	/// child n of CardCharacterPositions. A null entry leaves that slot empty while later entries
	/// keep their own index. Each card is sent to the UI through the SetSlotButton broadcast.
	/// </summary>
	public void CreateCardCharacters(List<CardData> cardDataList)
	{
		Transform character = null;
		for(int index = 0; index < cardDataList.Count; index++)
		{
			CardData cardData = cardDataList[index];
			if(null != cardData)
			{
				character = Singleton<ResourceManager>.Instance.Spawn(ResourceType.GameObjectPool.CardCharacter, cardData.Index.ToString());
				character.gameObject.SetActive(false);
				CardCharacter cardCharacter = character.gameObject.AddComponent<CardCharacter>();
				cardCharacter.CardData = cardData;
				cardCharacter.transform.parent = CharacterParent.transform;
				cardCharacter.SlotIndex = index;
				cardCharacter.BasePosition = CardCharacterPositions.GetChild(index).position;
				AddCardCharacter(cardCharacter);
				// UI 제어를 위해 데이터 전송.
				transform.root.BroadcastMessage(MessageID.StageMsg.SetSlotButton.ToString(), cardCharacter);
				
				// Only checked until the first card with a positive Sacrifice rune value is found.
				if(false == _isSacrificeRuneEquip)
				{
					_isSacrificeRuneEquip = 0 < cardCharacter.CardData.GetRuneValue(Type_RuneSkill.Sacrifice);
				}
			}
		}
		// Subclass hook runs after every card has been created and registered.
		CreateCardCharactersImpl(cardDataList);
	}

	/// <summary>
	/// Spawns one monster per non-null MonsterData, group by group and slot by slot; a pool failure
	/// is logged and skipped. Each monster gets size scaling, a size icon, drop values, the Wait
	/// state and a name such as 12_W3G1N2 (data index, wave index, one-based group and slot). The
	/// name gets a _BOSS suffix and Boss is set when its data index equals the wave's BossMonster.
	/// Afterwards every monster is hidden and the drops are assigned.
	/// </summary>
	public void CreateMonsterCharacter(StageInfoManager.WaveInfo waveInfo)
	{
		_currentWaveInfo = waveInfo;
		Transform monster = null;
		for(int groupdIndex = 0; groupdIndex < _currentWaveInfo.MonsterGroupList.Count; groupdIndex++)
		{
			for(int monsterIndex = 0; monsterIndex < _currentWaveInfo.MonsterGroupList[groupdIndex].MonsterDataList.Count; monsterIndex++)
			{
				if(waveInfo.MonsterGroupList[groupdIndex].MonsterDataList[monsterIndex] == null)
					continue;

				monster = Singleton<ResourceManager>.Instance.Spawn(ResourceType.GameObjectPool.MonsterCharacter, waveInfo.MonsterGroupList[groupdIndex].MonsterDataList[monsterIndex].Index.ToString());
				if(null == monster)
				{
					Debug.LogError("CreateMonster Index:" + waveInfo.MonsterGroupList[groupdIndex].MonsterDataList[monsterIndex].Index);
					continue;
				}

				// Pooled objects may already carry a MonsterCharacter, which is reused rather than
				// added twice.
				MonsterCharacter monsterChar = monster.gameObject.GetComponent<MonsterCharacter>();
				if(null == monsterChar)
				{
					monsterChar = monster.gameObject.AddComponent<MonsterCharacter>();
				}
				monsterChar.StageDifficultyLevelIndex = StageInfoManager.Instance.SelectedDifficultyLevelIndex;
				monsterChar.transform.parent = CharacterParent.transform;
				monsterChar.MonsterData = waveInfo.MonsterGroupList[groupdIndex].MonsterDataList[monsterIndex];

				Vector3 originScale = Vector3.zero;
				// Scaling starts from the saved original scale for this data index. Medium
				// multiplies x and y by 1.1 and Large by 1.2, so an original of (2, 2, 1) becomes
				// (2.4, 2.4, 1) for Large; other sizes keep the original scale.
				if(false == _monsterScaleSave.TryGetValue(monsterChar.MonsterData.Index, out originScale))
				{
					originScale = monsterChar.transform.localScale;
					_monsterScaleSave.Add(monsterChar.MonsterData.Index, originScale);
				}
				Sprite sizeSprite = null;
				switch(monsterChar.MonsterData.SizeType)
				{
				case Type_MonsterSize.Medium:
					originScale.x *= 1.1f;
					originScale.y *= 1.1f;
					sizeSprite = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.UI_Image, StringConst.MonsterIcon_Medium);
					break;
				case Type_MonsterSize.Large:
					originScale.x *= 1.2f;
					originScale.y *= 1.2f;
					sizeSprite = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.UI_Image, StringConst.MonsterIcon_Large);
					break;
				}
				monsterChar.transform.localScale = originScale;
				if(null != sizeSprite)
				{
					SpriteRenderer sprite = null;
					// A child named Size shows the size icon; it is created on first use and
					// reused when the pooled object comes back.
					Transform sizeTransform = monsterChar.transform.FindChild("Size");
					if(null == sizeTransform)
					{
						GameObject stateObject = new GameObject();
						stateObject.name = "Size";
						sizeTransform = stateObject.transform;
						sizeTransform.parent = monsterChar.transform;
						sprite = stateObject.AddComponent<SpriteRenderer>();
					}
					else
					{
						sprite = sizeTransform.GetComponent<SpriteRenderer>();
					}
					sizeTransform.gameObject.SetActive(true);
					sprite.sprite = sizeSprite;
					Vector3 localScale = Vector3.one;
					// The inverse scale cancels the parent's enlargement so the icon keeps its own
					// size; a parent x of 2.4 gives a child x of about 0.4167.
					localScale.x = 1f / monsterChar.transform.localScale.x;
					localScale.y = 1f / monsterChar.transform.localScale.y;
					sizeTransform.localScale = localScale;
				}
				else
				{
					// Sizes without an icon hide any Size child left over from an earlier use of
					// the pooled object.
					Transform sizeTransform = monsterChar.transform.FindChild("Size");
					if(null != sizeTransform)
					{
						sizeTransform.gameObject.SetActive(false);
					}
				}

				monsterChar.DropGold = waveInfo.MonsterDropGold;
				monsterChar.DropGuildStuff = waveInfo.MonsterDropGuildStuff;
				monsterChar.ChangeState(BaseCharacter.State.Wait, true);
				monsterChar.name = string.Format("{0}_W{1}G{2}N{3}", monsterChar.MonsterData.Index, waveInfo.WaveIndex, groupdIndex + 1, monsterIndex + 1);
				if(monsterChar.MonsterData.Index == waveInfo.BossMonster)
				{
					monsterChar.name = string.Format("{0}_W{1}G{2}N{3}_BOSS", monsterChar.MonsterData.Index, waveInfo.WaveIndex, groupdIndex + 1, monsterIndex + 1);
					monsterChar.Boss = true;
				}
				AddMonsterCharacter(monsterChar);
			}
		}

		// Every monster stays hidden until ActiveMonsters schedules it and Update enables it.
		for(int index = 0; index < _monsterCharacterList.Count; index++)
		{
			_monsterCharacterList[index].gameObject.SetActive(false);
		}

		// 카드와 룬 드랍 몬스터 설정.
		int tempMonsterCard = waveInfo.MonsterDropMonsterCard;
		// The wave's card drop and rune drop are copied into counters, which are set to zero once
		// placed.
		Type_Attribute tempMonsterCardAttribute = waveInfo.MonsterDropMonsterCardAttribute;
		int tempMonsterRune = waveInfo.MonsterDropRune;
		// Picks random monsters until the card drop and the rune drop are each placed on a monster
		// that holds no drop of that kind. Each drop goes to one monster; the card is tried first
		// on every pick, so the same monster can receive both on different picks. A pick that
		// cannot take a pending drop is simply retried.
		while(0 != tempMonsterCard || 0 != tempMonsterRune)
		{
			int randomIndex = UnityEngine.Random.Range(0, _monsterCharacterList.Count);
			if(0 < tempMonsterCard && 0 == ((MonsterCharacter)_monsterCharacterList[randomIndex]).DropMonster)
			{
				((MonsterCharacter)_monsterCharacterList[randomIndex]).DropMonster = tempMonsterCard;
				((MonsterCharacter)_monsterCharacterList[randomIndex]).DropMonsterAttribute = tempMonsterCardAttribute;
				tempMonsterCard = 0;
			}
			else if(0 < tempMonsterRune && 0 == ((MonsterCharacter)_monsterCharacterList[randomIndex]).DropRune)
			{
				((MonsterCharacter)_monsterCharacterList[randomIndex]).DropRune = tempMonsterRune;
				tempMonsterRune = 0;
			}
			else
			{
			}
		}

		// Upgrade drops go to monsters by list position, the first entry to the first monster;
		// entries beyond the monster count are ignored.
		for(int index = 0; index < waveInfo.MonsterDropUpgrade.Count; index++)
		{
			if(_monsterCharacterList.Count <= index)
			{
				break;
			}
			((MonsterCharacter)_monsterCharacterList[index]).DropUpgrade = waveInfo.MonsterDropUpgrade[index];
		}
		
		SendMonsterCount();
	}

	/// <summary>
	/// Builds the release schedule in the same group and slot order CreateMonsterCharacter spawned
	/// in, so the running index into _monsterCharacterList follows the non-null slots. The first
	/// group's DelayTime is not added; each later group adds its own once a monster has been
	/// scheduled. Each monster gets the running time plus a jitter in [-0.5, 0.5]. For example,
	/// groups with DelayTime 4, 2 and 3 are released at about 0, 2 and 5 seconds.
	/// </summary>
	public void ActiveMonsters()
	{
		if(0 < _monsterCharacterList.Count)
		{
			_activeMonsterInfo.Clear();
			int index = 0;
			float activeWaitTime = 0f;
			bool first = false;
			for(int groupIndex = 0; groupIndex < _currentWaveInfo.MonsterGroupList.Count; groupIndex++)
			{
				if(true == first)
				{
					activeWaitTime += _currentWaveInfo.MonsterGroupList[groupIndex].DelayTime;
				}

				for(int monsterIndex = 0; monsterIndex < _currentWaveInfo.MonsterGroupList[groupIndex].MonsterDataList.Count; monsterIndex++)
				{
					if(_currentWaveInfo.MonsterGroupList[groupIndex].MonsterDataList[monsterIndex] != null)
					{
						ActiveMonster(_monsterCharacterList[index] as MonsterCharacter, (activeWaitTime + (UnityEngine.Random.Range(0f,1f) - 0.5f)));
						first = true;
						index++;
					}
					else
					{
						// Placeholders keep the schedule aligned with the wave slots that
						// ContinueStage counts through.
						_activeMonsterInfo.Add(null);
					}
				}
				// Stops once every monster in the list has been scheduled.
				if(_monsterCharacterList.Count <= index)
				{
					break;
				}
			}

			// The timer restarts at zero, so all delays count from this call.
			_activeMonsterDelayCheck = true;
			_activeMonsterDelayCheckTime = 0;
		}
	}

	/// <summary>
	/// Passing reset as false keeps the schedule, so ContinueStage can still read which monsters
	/// died.
	/// </summary>
	public void StopCheckActiveMonsters(bool reset)
	{
		_activeMonsterDelayCheck = false;
		if(true == reset)
		{
			_activeMonsterInfo.Clear();
		}
	}

	/// <summary>
	/// The count includes monsters that are spawned but not yet released.
	/// </summary>
	public void SendMonsterCount()
	{
		transform.root.BroadcastMessage(MessageID.StageMsg.SetMonsterCount.ToString(), _monsterCharacterList.Count);
	}

	// 스테이지 종료후 다음 웨이브 대기 상태 처리.
	private void FinishActionStageTime()
	{
		// Only enabled cards go back to Wait, but every card is restarted; the user, if present,
		// is always reset and restarted.
		for(int j = 0; j < _cardCharacterList.Count; j++)
		{
			if(true == _cardCharacterList[j].IsEnable)
			{
				_cardCharacterList[j].ChangeState(BaseCharacter.State.Wait);
			}
			_cardCharacterList[j].StartCharacter();
		}
		if(null != _user)
		{
			_user.ChangeState(BaseCharacter.State.Wait);
			_user.StartCharacter();
		}
	}

	public void FinishActionWaveNotice()
	{
	}

	/// <summary>
	/// Only records the schedule entry; Update enables the monster once its delay has passed.
	/// </summary>
	private void ActiveMonster(MonsterCharacter monster, float delay)
	{
		ActiveMonsterInfo info = new ActiveMonsterInfo();
		info.Monster = monster;
		info.Delay = delay;
		_activeMonsterInfo.Add(info);
	}

	/// <summary>
	/// Activates and runs the monster. A boss gets an HP bar and the Boss anchor; others get a
	/// random free spot. The monster is then started or stopped to match _IsUpdate. Monsters other
	/// than Small trigger AppearBigMonster, and the size icon position is updated by a coroutine
	/// that runs on this manager.
	/// </summary>
	private void EnableMonster(MonsterCharacter monster)
	{
		monster.gameObject.SetActive(true);
		monster.ChangeState(BaseCharacter.State.Run, true);
		if(true == monster.Boss)
		{
			monster.CreateHpBar();
			monster.BasePosition = GetBossMonsterPosition();
		}
		else
		{
			monster.BasePosition = GetMonsterPosition(monster.MonsterData.Index);
		}
		// DontRequireReceiver lets the broadcast go out even when no component handles it.
		transform.root.BroadcastMessage(MessageID.StageMsg.ActivatedMonster.ToString(), SendMessageOptions.DontRequireReceiver);

		if(true == _IsUpdate)
		{
			monster.StartCharacter();
		}
		else
		{
			monster.StopCharacter();
		}

		if(Type_MonsterSize.Small != monster.MonsterData.SizeType)
		{
			transform.root.BroadcastMessage(MessageID.StageMsg.AppearBigMonster.ToString(), SendMessageOptions.DontRequireReceiver);
		}
		StartCoroutine(monster.UpdateSizeMarkPosition());
		StageMinimap.AddMinimapUnit(monster);
	}

	/// <summary>
	/// Picks a random child of MonsterCharacterPositions not yet used this cycle. For the data
	/// indices listed below, the draw starts at child 5 instead of 0. After childCount + 1 draws
	/// that all hit used spots, it clears the set and returns the first allowed child. The x then
	/// gets a jitter that alternates between [0, 0.5] and [-0.5, 0] on successive calls.
	/// </summary>
	protected Vector3 GetMonsterPosition(int monsterIndex)
	{
		int index = 0;
		// The used set is cleared before drawing once it holds as many entries as there are
		// children.
		if(MonsterCharacterPositions.childCount <= _monsterPositionCheck.Count)
		{
			_monsterPositionCheck.Clear();
		}
		int tempCheckCount = MonsterCharacterPositions.childCount;
		int startPosIndex = 0;
		switch(monsterIndex)
		{
		case 12000094:
		case 12000095:
		case 12000096:
		case 12000097:
		case 12000098:
		case 12000108:
		case 12000109:
		case 12000110:
		case 12000111:
		case 12000112:
		case 12000174:
		case 12000175:
		case 12000176:
		case 12000177:
		case 12000178:
		case 12000179:
		case 12000180:
		case 12000181:
		case 12000182:
		case 12000183:
		case 12000046:
		case 12000047:
		case 12000048:
		case 12000049:
		case 12000050:
			startPosIndex = 5;
			break;
		}
		while(true)
		{
			index = UnityEngine.Random.Range(startPosIndex, MonsterCharacterPositions.childCount);
			if(false == _monsterPositionCheck.ContainsKey(index))
			{
				_monsterPositionCheck.Add(index, true);
				break;
			}
			// The retry budget starts at childCount and the loop gives up once it drops below
			// zero.
			tempCheckCount--;
			if(0 > tempCheckCount)
			{
				_monsterPositionCheck.Clear();
				index = startPosIndex;
				break;
			}
		}
		Vector3 pos = MonsterCharacterPositions.GetChild(index).position;
		if(true == _monsterPositionRandomCheck)
		{
			pos.x += UnityEngine.Random.Range(0f, 0.5f);
		}
		else
		{
			pos.x += UnityEngine.Random.Range(-0.5f, 0f);
		}
		_monsterPositionRandomCheck = !_monsterPositionRandomCheck;

		return pos;
	}

	/// <summary>
	/// Uses a child named Boss when one exists; otherwise falls back to a normal spot with index 0,
	/// which matches none of the listed cases and so draws from child 0 upward.
	/// </summary>
	protected Vector3 GetBossMonsterPosition()
	{
		Transform bossPosition = MonsterCharacterPositions.FindChild("Boss");
		if(null == bossPosition)
		{
			return GetMonsterPosition(0);
		}
		return bossPosition.position;
	}

	/// <summary>
	/// Marks the schedule entry of an already released monster as dead, runs the subclass hook,
	/// then defers the despawn to the next frame.
	/// </summary>
	public void MonsterRemoved(BaseCharacter character)
	{
		for(int index = 0; index < _activeMonsterInfo.Count; index++)
		{
			if(_activeMonsterInfo[index] == null)
				continue;

			if(_activeMonsterInfo[index].Monster == character && true == _activeMonsterInfo[index].Summon)
			{
				_activeMonsterInfo[index].Die = true;
				break;
			}
		}

		RemoveMonsterImpl(character);
		StartCoroutine(RemoveMonsterCoroutine(character));
	}

	/// <summary>
	/// Despawn and list removal happen one frame after MonsterRemoved. When the list becomes empty,
	/// AllMonsterRemoved is broadcast before the new count.
	/// </summary>
	private IEnumerator RemoveMonsterCoroutine(BaseCharacter character)
	{
		yield return null;

		Singleton<ResourceManager>.Instance.Despawn(ResourceType.GameObjectPool.MonsterCharacter, character.transform);
		_monsterCharacterList.Remove(character);
		if(_monsterCharacterList.Count == 0)
		{
			Debug.Log("AllMonsterRemoved");
			transform.root.BroadcastMessage(MessageID.StageMsg.AllMonsterRemoved.ToString());
		}
		SendMonsterCount();
		yield return null;
	}

	/// <summary>
	/// Deals value divided by FormulaManager.GetAttackRandomValue(), truncated to int, as Dark
	/// damage with no attacker to each active, enabled monster. For example, value 100 with a
	/// divisor of 1.2 gives 83 per monster.
	/// </summary>
	private void SetMonsterSkillAttackDamage(int value)
	{
		float random = (float)value;
		float devide = FormulaManager.GetAttackRandomValue();
		float minimumDamageValue = random / devide;

		Debug.Log("  SetMonsterSkillAttackDamage:" + value);

		for(int index = 0; index < _monsterCharacterList.Count; index++)
		{
			if(true == _monsterCharacterList[index].gameObject.activeSelf && _monsterCharacterList[index].IsEnable)
				_monsterCharacterList[index].Damage(null, (int)minimumDamageValue, Type_Attribute.Dark, string.Empty);
		}
	}

	/// <summary>
	/// Halts monster release while keeping the schedule, forces every card and monster into Wait,
	/// then runs the subclass hook.
	/// </summary>
	private void UserDied()
	{
		StopCheckActiveMonsters(false);
		for(int i = 0; i < _cardCharacterList.Count; i++)
		{
			_cardCharacterList[i].ChangeState(BaseCharacter.State.Wait, true);
		}
		for(int i = 0; i < _monsterCharacterList.Count; i++)
		{
			_monsterCharacterList[i].ChangeState(BaseCharacter.State.Wait, true);
		}
		UserDiedImpl();
	}

	/// <summary>
	/// Returns a finished supporter to the card pool and removes it from the card list.
	/// </summary>
	private void EndCharacterSupport(BaseCharacter supporter)
	{
		Singleton<ResourceManager>.Instance.Despawn(ResourceType.GameObjectPool.CardCharacter, supporter.transform);
		_cardCharacterList.Remove(supporter);
	}
	#region protected Method
	/// <summary>
	/// Draws a random card slot 0 to 4 not yet used. After the fifth distinct slot the set is
	/// cleared, so five calls in a row cover every slot once before any repeats. A draw always
	/// starts with at most four slots used, so the loop always finds a free one.
	/// </summary>
	protected Vector3 GetCharacterRandomPosition()
	{
		int index = 0;
		while(true)
		{
			index = UnityEngine.Random.Range(0, 5);
			if(false == _summonPosCheck.ContainsKey(index))
			{
				_summonPosCheck.Add(index, true);
				break;
			}
		}

		if(_summonPosCheck.Count == 5)
		{
			_summonPosCheck.Clear();
		}
		return CardCharacterPositions.GetChild(index).position;
	}

	/// <summary>
	/// Always returns the zero vector.
	/// </summary>
	protected Vector3 GetCardCharacterStartRevisionPos()
	{
		Vector3 pos = Vector3.zero;
		return pos;
	}

	/// <summary>
	/// Empty hooks for subclasses. Start and OnDisable call their hooks as their final step, and
	/// the other base methods call theirs after their own work.
	/// </summary>
	protected virtual void StartImpl()
	{}

	protected virtual void UserDiedImpl()
	{}

	protected virtual void OnDisableImpl()
	{}

	protected virtual void UpdateImpl()
	{}

	protected virtual void RemoveMonsterImpl(BaseCharacter character)
	{}

	protected virtual void CreateCardCharactersImpl(List<CardData> cardDataList)
	{}

	protected virtual void StartGameImpl(int waveNumber)
	{}

	#endregion

	/// <summary>
	/// Returns the positive Sacrifice rune values of enabled cards whose DamagePoint.x lies from
	/// posX up to 10000, in ascending x order. Returns null when no card was created with the rune
	/// or none qualifies, never an empty list.
	/// </summary>
	public List<float> GetSacrificeRuneEffectValue(float posX)
	{
		if(true == _isSacrificeRuneEquip)
		{
			List<float> runeValueList = new List<float>();
			List<BaseCharacter> cardCharacterList = GetRange((int)CharacterType.Card, posX, 10000f, false);
			CardCharacter cardCharacter = null;
			float runeValue = 0;
			for(int index = 0; index < cardCharacterList.Count; index++)
			{
				cardCharacter = cardCharacterList[index] as CardCharacter;
				if(null != cardCharacter)
				{
					runeValue = cardCharacter.CardData.GetRuneValue(Type_RuneSkill.Sacrifice);
					if(0 < runeValue)
					{
						runeValueList.Add(runeValue);
					}
				}
			}
			if(0 < runeValueList.Count)
			{
				return runeValueList;
			}
		}
		return null;
	}

	public void UpdateMp(int mp)
	{
		// Only stored here; ContinueDropMp reads it to work out the shortfall.
		_currentMp = mp;
	}

	/// <summary>
	/// Rebuilds the wave for a continue. It collects the data of each scheduled monster not marked
	/// dead, clears those slots, destroys every current monster and packs the survivors into the
	/// first slots. It then respawns them through CreateMonsterCharacter, kills supporters,
	/// restarts all cards in Ready and drops bonus MP. Play starts again after 1 second, or 3
	/// seconds when MP was dropped.
	/// </summary>
	private void ContinueStage()
	{
		_user.ChangeState(BaseCharacter.State.Wait);
		List<MonsterData> monsterDataList = new List<MonsterData>();
		if(0 < _monsterCharacterList.Count)
		{
			int monsterIndex = 0;
			for(int data = 0; data < _currentWaveInfo.MonsterGroupList.Count; data++)
			{
				for(int i = 0; i < _currentWaveInfo.MonsterGroupList[data].MonsterDataList.Count; i++)
				{
					// Null entries are empty slots. Die is only set for monsters that were
					// released and then removed, so monsters never released count as survivors.
					if(null != _activeMonsterInfo[monsterIndex])
					{
						if(false == _activeMonsterInfo[monsterIndex].Die && null != _currentWaveInfo.MonsterGroupList[data].MonsterDataList[i])
						{
							monsterDataList.Add(_currentWaveInfo.MonsterGroupList[data].MonsterDataList[i]);
						}
						_currentWaveInfo.MonsterGroupList[data].MonsterDataList[i] = null;
					}
					monsterIndex++;
				}
				// Stops once every schedule entry has been visited.
				if(_activeMonsterInfo.Count <= monsterIndex)
				{
					break;
				}
			}

			for(int i = 0; i < _monsterCharacterList.Count; i++)
			{
				((MonsterCharacter)_monsterCharacterList[i]).MonsterRemoved(_monsterCharacterList[i]);
				// Each monster is notified and then destroyed outright instead of being returned
				// to the pool; the list is cleared after the loop because the loop reads it by
				// index.
				DestroyImmediate(_monsterCharacterList[i].gameObject);
			}
			_monsterCharacterList.Clear();

			if(0 < monsterDataList.Count)
			{
				// Survivors fill slots from the first group onward. For example, survivors A and B
				// with groups of sizes 3 and 2 land in group 0, slots 0 and 1, and later slots
				// keep what the first pass left.
				int index = 0;
				for(int data = 0; data < _currentWaveInfo.MonsterGroupList.Count; data++)
				{
					for(int i = 0; i < _currentWaveInfo.MonsterGroupList[data].MonsterDataList.Count; i++)
					{
						_currentWaveInfo.MonsterGroupList[data].MonsterDataList[i] = monsterDataList[index];
						index++;
						if(index == monsterDataList.Count)
							break;
					}
					if(index == monsterDataList.Count)
						break;
				}
			}
		}
		CreateMonsterCharacter(_currentWaveInfo);

		for(int i = 0; i < _cardCharacterList.Count; i++)
		{
			// Supporters are sent to Die first; then every card, supporters included, is restarted
			// in Ready.
			if(_cardCharacterList[i] is SupportCharacter)
				_cardCharacterList[i].ChangeState(BaseCharacter.State.Die, true);
		}

		for(int i = 0; i < _cardCharacterList.Count; i++)
		{
			_cardCharacterList[i].StartCharacter();
			_cardCharacterList[i].ChangeState(BaseCharacter.State.Ready, true);
		}

		// The longer wait gives the three staggered MP drops time to play.
		float nextActionTime = 1f;
		if(true == ContinueDropMp())
		{
			nextActionTime = 3f;
		}

		StartCoroutine(ContinueStageStart(nextActionTime));
	}

	/// <summary>
	/// Tops MP up to StartMp times a continue multiplier. The table is scanned from its end for the
	/// first entry whose ContinueNumber is at or below the continue count; if none qualifies, the
	/// scan ends on the first entry and uses that one. For example, StartMp 100, multiplier 1.5 and
	/// current MP 20 give 130, split 43, 43 and 44 across the three anchors, 0.3 s apart. Returns
	/// whether anything was dropped.
	/// </summary>
	private bool ContinueDropMp()
	{
		List<Vector3> posList = new List<Vector3>();
		posList.Add(CardCharacterPositions.GetChild((int)CharacterManager.CardCharacterPos.ContinueDropMp1).position);
		posList.Add(CardCharacterPositions.GetChild((int)CharacterManager.CardCharacterPos.ContinueDropMp2).position);
		posList.Add(CardCharacterPositions.GetChild((int)CharacterManager.CardCharacterPos.ContinueDropMp3).position);
		
		List<StageContinueBonusData> list = LocalDataManager.Instance.TryGetList<StageContinueBonusData>(LocalDataManager.Type.StageContinueBonus) as List<StageContinueBonusData>;
		float multiMp = 1f;

		if(0 < Singleton<UserManager>.Instance.CountinueCount)
		{
			StageContinueBonusData multipleData = null;
			for(int index = list.Count - 1; 0 <= index; index--)
			{
				multipleData = list[index];
				if(multipleData.ContinueNumber <= Singleton<UserManager>.Instance.CountinueCount)
					break;
			}
			if(null != multipleData)
			{
				multiMp = multipleData.MpMultiple;
			}
		}
		Debug.Log("StartMp:" + StageInfoManager.Instance.StartMp);
		Debug.Log("Multiple:" + multiMp);
		// A result of zero or less means MP is already at the target and nothing is dropped.
		int bonusMp = (int)(StageInfoManager.Instance.StartMp * multiMp) - _currentMp;
		if(0 < bonusMp)
		{
			Debug.Log("BonusMp:" + bonusMp);

			int divisionStartMp = bonusMp / posList.Count;
			for(int index = 0; index < posList.Count; index++)
			{
				StartCoroutine(PlayDropMp(posList.Count - 1 == index, divisionStartMp, bonusMp % posList.Count, posList[index], index * 0.3f));
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// After its delay, drops an MP-only item at pos; only the last anchor adds the remainder of
	/// the division.
	/// </summary>
	private IEnumerator PlayDropMp(bool last, int divisionStartMp, int remainder, Vector3 pos, float delay)
	{
		yield return new WaitForSeconds(delay);
		int bonusMp = 0;
		if(true == last)
		{
			bonusMp = divisionStartMp + remainder;
		}
		else
		{
			bonusMp = divisionStartMp;
		}
		Debug.Log("bonusMp:" + bonusMp);
		
		DropAnimationController.DropInfo dropInfo = new DropAnimationController.DropInfo()
		{
			Gold = 0,
			GuildStuff = 0,
			Mp = bonusMp,
			RuneId = 0,
			MonsterId = 0,
			MonsterClass = 0,
			MonsterAttribute = Type_Attribute.Error,
			UpgradeId = 0,
			StartPos = pos
		};
		
		DropAnimationController.PlayDropItem(dropInfo);
	}

	/// <summary>
	/// One frame after ContinueStage, broadcasts the position resets, then after delay sends
	/// StartGame with the current wave index.
	/// </summary>
	private IEnumerator ContinueStageStart(float delay)
	{
		yield return null;

		// 앞몹 재배치 및 상태 보정.
		transform.root.BroadcastMessage(MessageID.StageMsg.ResetStagePosition.ToString());
		transform.root.BroadcastMessage(MessageID.StageMsg.ResetCardCharacterPosition.ToString(), true);

		yield return new WaitForSeconds(delay);
		
		transform.root.BroadcastMessage(MessageID.StageMsg.StartGame.ToString(), _currentWaveInfo.WaveIndex);
	}

	private void NetSendStageFail()
	{
		// Only halts every character, which also clears _IsUpdate.
		StopCharacters();
	}
}
