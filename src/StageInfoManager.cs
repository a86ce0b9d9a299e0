using System.Collections.Generic;

public class StageInfoManager
{
	// 스테이지 타입
	public enum StageType
	{
		Normal,
		Guild,
		Editor,
		Tutorial_1,
		Tutorial_2,
		DailyDungeon,
		EventDungeon
	}
	// 스테이지 타입
	StageType _stageType;

	// 스테이지 드랍 리스트 정보
	StageDropInfo _stageDropInfo = new StageDropInfo();
	public StageDropInfo DropInfo
	{
		get
		{
			return _stageDropInfo;
		}
	}

	// 미리보기에서 선택한 카드리스트 정보
	List<CardData> _cardCharacterDataList = new List<CardData>();
	public List<CardData> CardCharacterDataList
	{
		get
		{
			return _cardCharacterDataList;
		}
	}

	// 웨이브 정보
	List<WaveInfo> _waveInfoList = new List<WaveInfo>();

	// 미리보기에서 설정한 정보
	// 스테이지 난이도
	public Type_StageDifficultyLevelIndex SelectedDifficultyLevelIndex{get ; set;}
	// 선택된 유저 카드 방덱 인덱스
	public int SelectedUserCardGroupIndex{get ; set;}
	// 선택된 배율
	public int SelectedBp{get ; set;}

	// 미리보기와 스테이지의 변동이 없는 직접적인 선택된 정보
	// 일반 스테이지 선택된 정보
	StageNormalInfo _stageNormalInfo = new StageNormalInfo();
	public StageNormalInfo StageNormal
	{
		get
		{
			return _stageNormalInfo;
		}
	}
	// 길드 스테이지 선택된 정보
	StageGuildInfo _stageGuildInfo = new StageGuildInfo();
	public StageGuildInfo StageGuild
	{
		get
		{
			return _stageGuildInfo;
		}
	}
	// 이벤트 스테이지 선택된 정보
	StageEventDungeonInfo _stageEventDungeonInfo = new StageEventDungeonInfo();
	public StageEventDungeonInfo StageEventDungeon
	{
		get
		{
			return _stageEventDungeonInfo;
		}
	}
	// 일일 던전 스테이지 선택된 정보
	StageDailyDungeonInfo _stageDailyDungeonInfo = new StageDailyDungeonInfo();
	public StageDailyDungeonInfo StageDailyDungeon
	{
		get
		{
			return _stageDailyDungeonInfo;
		}
	}

	// 시작시 보정된 MP
	public int StartMp
	{
		get
		{
			int cheerCount = 0;
			switch( CurrentStageType )
			{
			case StageType.Guild:
				// Only guild stages count cheers toward the start MP; every other type passes 0.
				cheerCount = _stageGuildInfo.MyGuildCheerCount;
				break;
			}

			int altarLevel = 0;
			// With no user data loaded, the altar level counts as 0.
			if( Singleton<UserManager>.Instance.UserData != null ) 
			{
				altarLevel = Singleton<UserManager>.Instance.UserData.GuildAltarLevel;
			}
			return FormulaManager.GetCardGroupBonusMp( CardCharacterDataList, altarLevel, cheerCount );
		}
	}

	// 무기 타입 별 증폭비 (스킬)
	public Dictionary<Type_Job,float> WeaponTypeAmplifier = new Dictionary<Type_Job,float>();

	// 스테이지 재시작을 했는가
	public bool IsRestart{set;get;}

	// 보스몬스터 유무 체크
	public int BossMonster{get;set;}

	// 웨이브 갯수
	public int WaveCount
	{
		get
		{
			return _waveInfoList.Count;
		}
	}

	// 현재 스테이지 타입
	public StageType CurrentStageType
	{
		get
		{
			return _stageType;
		}
		set
		{
			_stageType = value;
		}
	}

	// 이벤트던전-일일던전에서 시작하기 눌렀을때 넘어가는 컨텐츠 씬.
	public string DungeonBeginScene{get;set;}

	// 클래스 생성자
	public StageInfoManager()
	{
		// Add throws on a duplicate key; the constructor runs once per instance, so each job is
		// added only once.
		WeaponTypeAmplifier.Add( Type_Job.Slash, 1.0f );
		WeaponTypeAmplifier.Add( Type_Job.Pierce, 1.0f );
		WeaponTypeAmplifier.Add( Type_Job.Impact, 1.0f );
		WeaponTypeAmplifier.Add( Type_Job.Bow, 1.0f );
		WeaponTypeAmplifier.Add( Type_Job.Gun, 1.0f );
		WeaponTypeAmplifier.Add( Type_Job.Magic, 1.0f );
		WeaponTypeAmplifier.Add( Type_Job.Healer, 1.0f );
	}
	// 무기 타입 증폭 기본값 설정
	public void ResetWeaponTypeAmplifier()
	{
		WeaponTypeAmplifier[Type_Job.Slash] = 1.0f;
		WeaponTypeAmplifier[Type_Job.Pierce] = 1.0f;
		WeaponTypeAmplifier[Type_Job.Impact] = 1.0f;
		WeaponTypeAmplifier[Type_Job.Bow] = 1.0f;
		WeaponTypeAmplifier[Type_Job.Gun] = 1.0f;
		WeaponTypeAmplifier[Type_Job.Magic] = 1.0f;
		WeaponTypeAmplifier[Type_Job.Healer] = 1.0f;
	}

	public static readonly StageInfoManager Instance = new StageInfoManager();

	/// <summary>
	/// 한 웨이브 정보.
	/// </summary>
	public class WaveInfo
	{
		// 웨이브 인덱스
		public int WaveIndex{get;set;}
		// 웨이브 시간
		public Type_StageTime Time{get;set;}
		// 웨이브 몬스터 그룹 리스트
		List<MonsterGroup> _monsterGroupList = new List<MonsterGroup>();
		public List<MonsterGroup> MonsterGroupList
		{
			get
			{
				return _monsterGroupList;
			}
			set
			{
				_monsterGroupList = value;
			}
		}
		// 몬스터 처치시 드랍되는 골드량
		public int MonsterDropGold{get;set;}
		// 몬스터 처치시 드랍되는 길드 재료 갯수		
		public int MonsterDropGuildStuff{get;set;}
		// 몬스터 처치시 드랍되는 몬스터 카드
		public int MonsterDropMonsterCard{get;set;}
		// 몬스터 처치시 드랍되는 몬스터 카드의 클래스
		public int MonsterDropMonsterCardClass{get;set;}		
		// 몬스터 처치시 드랍되는 몬스터 카드의 속성
		public Type_Attribute MonsterDropMonsterCardAttribute{get;set;}
		// 몬스터 처치시 드랍되는 룬 번호
		public int MonsterDropRune{get;set;}
		// 몬스터 처치시 드랍되는 강화석의 확률리스트
		public List<int> MonsterDropUpgrade{get;set;}
		// 몬스터 숫자
		public int MonsterCount{get;set;}

		public int BossMonster{ get; set; }
	}

	/// <summary>
	/// 몬스터 한 그룹의 정보.
	/// </summary>
	public class MonsterGroup
	{		
		// 몬스터 생성 쿨타임
		public float DelayTime{get;set;}
		// 몬스터 데이터 리스트
		List<MonsterData> _monsterDataList = new List<MonsterData>();
		public List<MonsterData> MonsterDataList
		{
			get
			{
				return _monsterDataList;
			}
		}
	}

	// 스테이지 드랍 정보
	public class StageDropInfo
	{
		// 몬스터 처치시 드랍되는 몬스터카드 타입
		public int Monster{get;set;}
		// 몬스터 처치시 드랍되는 몬스터카드 클래스
		public int MonsterSize{get;set;}		
		// 몬스터 처치시 드랍되는 몬스터카드 속성
		public Type_Attribute MonsterAttrubute{get;set;}
		// 몬스터 처치시 드랍되는 몬스터 카드 클래스
		public int MonsterClass{get;set;}
		// 몬스터 처치시 드랍되는 룬타입
		public int Rune{get;set;}
		// 몬스터 처치시 드랍되는 룬의 위력
		public int RunePower{get;set;}		
		// 몬스터 처치시 드랍되는 강화석 리스트
		public Dictionary<int,int> UpgradeStone{get;set;}

	}

	#region 스테이지 진입시 선택된 정보

	/// <summary>
	/// 일반 스테이지를 sceneMediator에서 설정하기 위해 임시저장하는 정보 클래스 입니다. 
	/// 일반 스테이지 진입시 선택된 값들을 가지고 있습니다. 변동 사항은 없습니다.
	/// </summary>
	public class StageNormalInfo
	{
		public StageNormalInfo()
		{
		}
		// 스테이지 인덱스
		public int SelectedIndex{get;set;}
		// 스테이지 지역 인덱스
		public int SelectedLocalIndex{get;set;}
		// 스테이지 구역 인덱스
		public int SelectedAreaIndex{get;set;}
		// 스테이지 스테이지 인덱스
		public int SelectedStageIndex{get;set;}
		// 네트워크 처리용 고유번호.
		public int ResourceNumber
		{
			get
			{
				// Builds a number of the form 4LLAASS with two-digit zero padding, e.g. local 3,
				// area 12, stage 5 gives 4031205. An index of 100 or more spills into extra
				// digits.
				return System.Convert.ToInt32(string.Format("4{0:00}{1:00}{2:00}", SelectedLocalIndex, SelectedAreaIndex, SelectedStageIndex));
			}
		}
	}

	/// <summary>
	/// 길드 스테이지를 sceneMediator에서 설정하기 위해 임시저장하는 정보 클래스 입니다. 
	/// 길드 스테이지 진입시 선택된 값들을 가지고 있습니다. 변동 사항은 없습니다.
	/// </summary>
	public class StageGuildInfo
	{
		public StageGuildInfo()
		{
		}
		// 길드 스테이지 - 상대 길드의 uid 번호.
		public int SelectedTargetGuildId{get;set;}
		// 기원 횟수
		public int MyGuildCheerCount{get;set;}
		// 욕 횟수
		public int TargetGuildPrayerCount{get;set;}

		// 방어 몬스터 리스트
		public List<List<int>> DefenceMonsterList{get;set;}
		// 상대 길드의 길드 이름.
		public string EnemyGuildName{get;set;}
		// 골드 보상
		public int GoldCompensation{get;set;}

		// 예전 길드전 스테이지의 배경 리소스 이름.
		public string BackgroundResourceName
		{
			get
			{
				return "GuildStageBackground";
			}
		}

	}

	/// <summary>
	/// 이벤트 던젼 스테이지를 sceneMediator에서 설정하기 위해 임시저장하는 정보 클래스 입니다. 
	/// 이벤트 던젼 스테이지 진입시 선택된 값들을 가지고 있습니다. 변동 사항은 없습니다.
	/// </summary>
	public class StageEventDungeonInfo
	{
		public int FirstClearGold;
		public int FirstClearMedal;
		public int FirstClearDiamond;
		public StageEventDungeonInfo()
		{
		}
		// 스테이지 인덱스
		public int SelectedIndex{get;set;}
		// 이벤트카드 인덱스
		public int EventCardIndex{get;set;}
		public int ResourceNumber;
	}

	public class StageDailyDungeonInfo
	{
		public StageDailyDungeonInfo()
		{
		}
		public int ResourceNumber;
	}
	#endregion

	/// <summary>
	/// 스테이지 플레이 데이터로 웨이브별 몬스터 그룹과 드랍 정보를 설정합니다.
	/// 몬스터 그룹의 크기와 생성 딜레이는 설정된 범위 안에서 랜덤으로 정해집니다.
	/// </summary>
	/// <param name="stagePlayData">Stage play data.</param>
	/// <param name="cardList">Card list.</param>
	public void SetStageData( StagePlayData stagePlayData, List<CardData> cardList )
	{
		_waveInfoList.Clear();
		_stageDropInfo.Monster = stagePlayData.DropMonster;
		_stageDropInfo.MonsterSize = stagePlayData.DropMonsterSize;
		_stageDropInfo.MonsterAttrubute = stagePlayData.DropMonsterAttribute;
		_stageDropInfo.MonsterClass = stagePlayData.DropMonsterClass;
		_stageDropInfo.Rune = stagePlayData.DropRune;
		_stageDropInfo.RunePower = stagePlayData.DropRunePower;
		_stageDropInfo.UpgradeStone = stagePlayData.DropUpgradeStone;
		
		// 캐릭터 카드
		_cardCharacterDataList = cardList;

		// wave 별 몬스터 리스트
		int waveIndex = 0;
		int remainCount = 0;
		int monsterCount = 0;
		int insertWaveCount = stagePlayData.WaveInfos.Count;
		foreach( StagePlayData.WaveInfo iterWaveInfo in stagePlayData.WaveInfos.Values )
		{
			WaveInfo setWaveInfo = new WaveInfo();
			setWaveInfo.WaveIndex = waveIndex + 1;
			setWaveInfo.Time = iterWaveInfo.StageTime;
			setWaveInfo.MonsterDropGold = iterWaveInfo.MonsterDropGold;
			setWaveInfo.MonsterDropGuildStuff = iterWaveInfo.MonsterDropGuildStuff;
			setWaveInfo.MonsterCount = 0;
			setWaveInfo.BossMonster = 0;
			// Only the last wave, by the order of WaveInfos.Values, gets the boss number.
			if( waveIndex == insertWaveCount-1 )
			{
				setWaveInfo.BossMonster = stagePlayData.BossMonster;
			}

			// 나머지 처리
			remainCount = iterWaveInfo.MonsterList.Count;
			bool processTime = false;
			int remainIndex = 0;
			while( true )
			{
				MonsterGroup monsterGroup = new MonsterGroup();
				// Each pass cuts a group of MinCount..MaxCount monsters; the +1 is needed because
				// the int Random.Range excludes its upper bound.
				int monsterGroupCount = UnityEngine.Random.Range( stagePlayData.MonsterGroupCountRandomMin, stagePlayData.MonsterGroupCountRandomMax + 1 );
				int groupCount = 0;
				remainCount -= monsterGroupCount;
				if( remainCount <= 0 )
				{
					processTime = true;
					// The last group takes only what is left: with 7 monsters and a roll of 3
					// after two groups of 3, remainCount is -2 and this group gets 1.
					groupCount = monsterGroupCount + remainCount;
				}
				else
				{
					groupCount = monsterGroupCount;
				}
				// The first group of a wave always spawns at once; later groups wait a random
				// delay from the float Random.Range, which includes both ends.
				if( remainIndex == 0 )
				{
					monsterGroup.DelayTime = 0.0f;
				}
				else
				{
					monsterGroup.DelayTime = UnityEngine.Random.Range( stagePlayData.MonsterGroupDelayRandomMin, stagePlayData.MonsterGroupDelayRandomMax );
				}

				int remainIndexTemp = remainIndex;

				// Copies monsters remainIndex..remainIndex+groupCount-1 from the wave list, so
				// consecutive groups take consecutive, non-overlapping slices.
				for( int i = groupCount + remainIndex, count = remainIndexTemp; count < i; count++ )
				{
					monsterGroup.MonsterDataList.Add( stagePlayData.GetMonsterData( iterWaveInfo.MonsterList[count].MonsterIndex, iterWaveInfo.MonsterList[count].MonsterSizeType ) );
					setWaveInfo.MonsterCount ++;
					monsterCount ++;
					remainIndex ++;
				}

				// A wave with an empty monster list still runs one pass and makes an empty group;
				// it is dropped here so the wave can have no groups at all.
				if( 0 < monsterGroup.MonsterDataList.Count )
				{
					setWaveInfo.MonsterGroupList.Add( monsterGroup );
				}

				if( processTime )
				{
					break;
				}
			}
			_waveInfoList.Add( setWaveInfo );

			waveIndex++;
		}

		// 보스 몬스터 처리
		MonsterData bossMonster = stagePlayData.GetMonsterData( stagePlayData.BossMonster, Type_MonsterSize.Small );
		if( null != bossMonster )
		{
			// Assumes at least one wave; with no waves this index is -1 and throws.
			_waveInfoList[_waveInfoList.Count - 1].MonsterCount++;
			if( 0 < _waveInfoList[_waveInfoList.Count - 1].MonsterGroupList.Count )
			{
				_waveInfoList[_waveInfoList.Count - 1].MonsterGroupList[0].MonsterDataList.Insert( 0, bossMonster );
			}
			else
			{
				MonsterGroup monsterGroup = new MonsterGroup();
				monsterGroup.DelayTime = 0.0f;
				monsterGroup.MonsterDataList.Add( bossMonster );
				_waveInfoList[_waveInfoList.Count - 1].MonsterGroupList.Add( monsterGroup );
			}
			// Counts the boss too, so it can also be given an upgrade stone below.
			monsterCount ++;
		}

		// 드랍리스트 정보를 봐서 몬스터 드랍을 세팅
		int tempMonster = stagePlayData.DropMonster;
		Type_Attribute tempMonsterAttribute = stagePlayData.DropMonsterAttribute;
		int tempMonsterClass = stagePlayData.DropMonsterClass;
		int tempRune = stagePlayData.DropRune;
		// Places the card drop and the rune drop in randomly chosen waves, at most one of each per
		// wave slot. A wave that already holds one is skipped and the roll is repeated.
		while( 0 != tempMonster || 0 != tempRune )
		{
			int randomWaveIndex = UnityEngine.Random.Range( 0, _waveInfoList.Count );
			if( 0 < tempMonster && 0 == _waveInfoList[randomWaveIndex].MonsterDropMonsterCard )
			{
				_waveInfoList[randomWaveIndex].MonsterDropMonsterCard = tempMonster;
				_waveInfoList[randomWaveIndex].MonsterDropMonsterCardAttribute = tempMonsterAttribute;
				_waveInfoList[randomWaveIndex].MonsterDropMonsterCardClass = tempMonsterClass;
				tempMonster = 0;
			}
			else if( 0 < tempRune && 0 == _waveInfoList[randomWaveIndex].MonsterDropRune )
			{
				_waveInfoList[randomWaveIndex].MonsterDropRune = tempRune;
				tempRune = 0;
			}
			else
			{
			}
		}

		// 드랍 강화석 세팅
		Dictionary< int, int > dropUpgradeChatche = new Dictionary< int, int >( stagePlayData.DropUpgradeStone );
		for( int i = 0; i < _waveInfoList.Count; i++ )
		{
			_waveInfoList[i].MonsterDropUpgrade = new List<int>();
		}

		// 강화석 정보 가져옴
		int dropCount = monsterCount;
		int tempDropUpgradeCount = 0;
		foreach( int dropUpgradeCount in dropUpgradeChatche.Values )
		{
			tempDropUpgradeCount += dropUpgradeCount;
		}
		List< int > dropUpgradeKeys = new List<int>( dropUpgradeChatche.Keys );
		int upgradeIndex = 0;
		int randomIndex = 0;
		while( 0 < dropCount && 0 < tempDropUpgradeCount )
		{
			// 웨이브 하나를 가지고
			randomIndex = UnityEngine.Random.Range( 0, _waveInfoList.Count );
			// A wave takes no more stones than it has monsters. Full waves are rerolled, and the
			// outer condition makes sure some wave still has room.
			if( _waveInfoList[randomIndex].MonsterCount > _waveInfoList[randomIndex].MonsterDropUpgrade.Count )
			{
				// 강화석도 지정한다.
				upgradeIndex = 0;
				// Keys are rerolled until one with stones left comes up. This ends because
				// tempDropUpgradeCount > 0 means some count is still positive, as long as no count
				// in the table is negative.
				while( true )
				{
					upgradeIndex = dropUpgradeKeys[ UnityEngine.Random.Range( 0, dropUpgradeKeys.Count ) ];
					if( 0 < dropUpgradeChatche[upgradeIndex] )
					{
						dropUpgradeChatche[upgradeIndex]--;
						break;
					}
				}
				// 드랍할 목록에 강화석 추가
				_waveInfoList[randomIndex].MonsterDropUpgrade.Add( upgradeIndex );
				tempDropUpgradeCount--;
				dropCount --;
			}
		}
	}

	/// <summary>
	/// Waves the info.
	/// </summary>
	/// <returns>The info.</returns>
	/// <param name="index">Index.</param>
	public WaveInfo GetWaveInfo( int index )
	{
		if( _waveInfoList.Count > index )
		{
			return _waveInfoList[index];
		}
		return null;
	}

	/// <summary>
	/// 게임이 끝났을 때 결과를 위해 초기화 합니다.
	/// </summary>
	public void ClearData()
	{
		// On restart the stage settings are kept so the same stage can be set up again.
		if( IsRestart )
		{
			return;
		}
		_cardCharacterDataList.Clear();
		// MonsterClass and the guild cheer, enemy and defence data are not reset here.
		_waveInfoList.Clear();
		SelectedDifficultyLevelIndex = Type_StageDifficultyLevelIndex.Easy;
		SelectedBp = 0;
		SelectedUserCardGroupIndex = 0;
		_stageDropInfo.Monster = 0;
		_stageDropInfo.MonsterSize = 0;
		// Fire is the reset value for the drop attribute.
		_stageDropInfo.MonsterAttrubute = Type_Attribute.Fire;
		_stageDropInfo.Rune = 0;
		_stageDropInfo.RunePower = 0;
		_stageDropInfo.UpgradeStone = new Dictionary<int, int>();
		_stageNormalInfo.SelectedIndex = 0;
		_stageNormalInfo.SelectedLocalIndex = 0;
		_stageNormalInfo.SelectedAreaIndex = 0;
		_stageNormalInfo.SelectedStageIndex = 0;
		_stageGuildInfo.SelectedTargetGuildId = 0;
		_stageEventDungeonInfo.SelectedIndex = 0;
		_stageEventDungeonInfo.EventCardIndex = 0;
		_stageEventDungeonInfo.FirstClearGold = 0;
		_stageEventDungeonInfo.FirstClearMedal = 0;
		_stageEventDungeonInfo.FirstClearDiamond = 0;
		_stageEventDungeonInfo.ResourceNumber = 0;
		_stageDailyDungeonInfo.ResourceNumber = 0;
	}

	// 지역, 구역, 스테이지, 난이도를 넣어주면 스테이지 인덱스를 찾아줍니다.
	public int GetStageIndex( int local, int area, int stage, int difficulty )	// only use client (not server)
	{
		// Returns 0 when nothing matches; if several entries match, the last one seen in the
		// dictionary wins.
		int stageIndex = 0;
		Dictionary<int,BaseData> dic = LocalDataManager.Instance.TryGetDic( LocalDataManager.Type.Stage );
		StageData tempStageData = null;
		foreach( KeyValuePair<int,BaseData> iter in dic )
		{
			tempStageData = (StageData)iter.Value;
			if( tempStageData.Local == local && tempStageData.Area == area && tempStageData.Stage == stage && ((int)tempStageData.DifficultyIndex) == difficulty )
			{
				stageIndex = tempStageData.Index;
			}
		}
		return stageIndex;
	}

	// 마지막 스테이지 정보를 넘겨주면 다음으로 진입 할 스테이지를 판단해서 뱉어줍니다.
	public void GetNextStage( int lastLocal, int lastArea, int lastStage, out int local, out int area, out int stage )
	{

		// Each check scans the whole stage table, so one call can run up to three full scans.
		System.Func< int, int, int, bool > isValidateStage = ( int localNumber, int areaNumber, int stageNumber ) =>
			{
				Dictionary<int,BaseData> dic = LocalDataManager.Instance.TryGetDic( LocalDataManager.Type.Stage );
				StageData tempStageData = null;
				foreach( KeyValuePair<int,BaseData> iter in dic )
				{
					tempStageData = (StageData)iter.Value;
					if( tempStageData.Local == localNumber && tempStageData.Area == areaNumber && tempStageData.Stage == stageNumber )
					{
						return true;
					}
				}
				return false;
			};

		System.Func< int, int, bool > isValidateArea = ( int localNumber, int areaNumber ) =>
			{
				Dictionary<int,BaseData> dic = LocalDataManager.Instance.TryGetDic( LocalDataManager.Type.Stage );
				StageData tempStageData = null;
				foreach( KeyValuePair<int,BaseData> iter in dic )
				{
					tempStageData = (StageData)iter.Value;
					if( tempStageData.Local == localNumber && tempStageData.Area == areaNumber )
					{
						return true;
					}
				}
				return false;
			};

		System.Func< int, bool > isValidateLocal = ( int localNumber ) =>
			{
				Dictionary<int,BaseData> dic = LocalDataManager.Instance.TryGetDic( LocalDataManager.Type.Stage );
				StageData tempStageData = null;
				foreach( KeyValuePair<int,BaseData> iter in dic )
				{
					tempStageData = (StageData)iter.Value;
					if( tempStageData.Local == localNumber )
					{
						return true;
					}
				}
				return false;
			};

		// Values of 0 or less fall back to local 1 and area 1. The stage falls back to 0, so the
		// first candidate is stage 1.
		if( 0 >= lastLocal )
			lastLocal = 1;

		if( 0 >= lastArea )
			lastArea = 1;

		if( 0 >= lastStage )
			lastStage = 0;

		// 스테이지 단위에서 다음 스테이지가 존재하는지 체크
		int tempNextStage = lastStage + 1;
		int tempNextArea = lastArea;
		int tempNextLocal = lastLocal;

		// 스테이지 단위에서는 다음 것이 없을떄 그 다음 구역으로 날라가고
		// 구역 단위에서도 다음이 없으면 다음 지역으로 가야한다.
		// 마지막 맵을 시도했을때는 0,0,0인 상태가 되어야한다.

		if( false == isValidateStage.Invoke( lastLocal, lastArea, tempNextStage ) )
		{
			tempNextStage = 1;
			tempNextArea ++;
			
			// area에서 다음 일 지역이 존재 하지 않으면
			if( false == isValidateArea.Invoke( lastLocal, tempNextArea ) )
			{
				tempNextArea = 1;
				tempNextLocal ++;
				
				// Past the last local, all three outputs become 0 to mean there is no next stage.
				if( false == isValidateLocal.Invoke( tempNextLocal ) )
				{
					tempNextLocal = 0;
					tempNextArea = 0;
					tempNextStage = 0;
				}
			}
		}

		local = tempNextLocal;
		area = tempNextArea;
		stage = tempNextStage;
	}

	public int GetNextLocal( int lastLocal, int lastArea, int lastStage )
	{
		int local = 0;
		int area = 0;
		int stage = 0;
		GetNextStage( lastLocal, lastArea, lastStage, out local, out area, out stage );
		// Returns 0 when there is no next stage.
		return local;
	}

}
