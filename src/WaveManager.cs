/*
 * Base stage controller that steps through waves, adds up the Mp, coin and guild stuff gained, and
 * keeps lists of the monsters, runes and upgrades dropped. Private methods that nothing here calls
 * can only be reached through Unity's by-name messaging, and the class drives other components the
 * same way, with BroadcastMessage from transform.root. Start runs StartImpl and then LoadingStage,
 * so a subclass's StartImpl must call StartWave first, because SetWaveBegin reads
 * _currentWaveInfo. Dungeon-specific steps live in the virtual Impl hooks, which do nothing here
 * except OnDisableImpl.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WaveManager : MonoBehaviour {

	public MonsterSlotButton[]	MonsterSlotButton;
	public SlotButton[]			SlotButton;
	public MpMonsterInfo		MpMonsterInfo;
	public PotentialButton		PotentialButton;
	public SupportButton		SupportButton;
	public CharacterManager		CharacterManager;

	protected GameObject			_stageBackground;
	protected StageInfoManager.WaveInfo		_currentWaveInfo;
	protected int			_currentWaveIndex;

	/// <summary>
	/// Lets FinishWave do its work at most once per wave, even if both AllMonsterRemoved and
	/// ArrivedGoal arrive. StartWave clears it.
	/// </summary>
	private bool		_finishWave;

	/// <summary>
	/// DropMonster fills this list together with _monsterAttributeList and _monsterClassList, so
	/// equal indexes describe the same drop.
	/// </summary>
	private List<int>	_monsterDropList = new List<int>();
	private List<Type_Attribute>	_monsterAttributeList = new List<Type_Attribute>();
	private List<int>	_monsterClassList = new List<int>();
	private List<int>	_runeDropList = new List<int>();
	private List<int>	_upgradeDropList = new List<int>();

	/// <summary>
	/// Multiplier on Mp drops, where 1 means no bonus. ApplySkillEffect changes it for
	/// TheFairysBlessing.
	/// </summary>
	private float _mpDropBonus = 1;

	public DropAnimationController DropAnimationController { get; set; }
	public StageInfo StageInfo { get; set; }
	public int Mp { get; protected set; }
	public int Coin { get; protected set; }
	public int GuildStuff { get; protected set; }
	public int PotentialLevel { get; set; }
	public float PotentialGainMpRate { get; set; }
	public int PotentialCost { get; set; }
	public bool PotentialMax { get; set; }

	private void Start() {
		StartImpl();
		LoadingStage();
	}

	void OnDisable() {
		OnDisableImpl();	
	}

	/// <summary>
	/// Turns dash mode off and destroys the current background. It also asks the stage info and
	/// resource singletons to clear their data, but only if each still exists.
	/// </summary>
	void OnDestroy() {
		StageTime.DashMode = false;

		if(null != _stageBackground) {
			Object.Destroy(_stageBackground);
		}
		if (StageInfoManager.Instance != null) {
			StageInfoManager.Instance.ClearData();
		}
		if (null != Singleton<ResourceManager>.Instance) {
			Singleton<ResourceManager>.Instance.DestroyResources();
		}
	}

	#region 외부에서 시작
	protected void StartWave(StageInfoManager.WaveInfo waveInfo) {
		_currentWaveInfo = waveInfo;
		// A null waveInfo is stored anyway and the method returns without broadcasting, which
		// leaves later readers such as FinishActionWaveNotice holding null.
		if (null == _currentWaveInfo) {
			return;
		}
		_finishWave = false;
		transform.root.BroadcastMessage(MessageID.StageMsg.ActionStageTime.ToString()
			, _currentWaveInfo.Time);
		StartWaveImpl();
	}

	private void FinishWave() {
		if(!_finishWave) {
			StageTime.SetNormalTime();//스테이지 완료시 기본 배속으로 변경
			// The index moves forward before FinishWaveImpl runs, so the hook already sees the
			// next wave's index.
			_currentWaveIndex++;
			FinishWaveImpl();
			_finishWave = true;
		}
	}

	private void LoadingStage() {
		LoadingStageImple();
	}

	/// <summary>스테이지 시작시 (시네마틱 종료시)
	/// </summary>
	private void FinishActionStageTime() {
		StartCoroutine(ActionWaveNoticeCoroutine());
		StageTime.Start();
	}

	private IEnumerator ActionWaveNoticeCoroutine() {
		yield return null;
		//Mp 마크가 켜진 *후* 에 몬스터 슬롯 및 헤어, 서포트 버튼 이니셜라이즈를 하기 위해 델레이를 준다
		BroadcastMpUpdate(Mp);
		transform.root.BroadcastMessage(MessageID.StageMsg.ActionWaveNotice.ToString());
		ActionWaveNoticeCoroutineImpl();
	}

	private void FinishActionWaveNotice() {
		transform.root.BroadcastMessage(MessageID.StageMsg.StartGame.ToString()
			, _currentWaveInfo.WaveIndex);

		FinishActionWaveNoticeImpl();
	}

	private void ResetStagePosition() {
	}

	#endregion

	#region UI 버튼 이벤트

	/// <summary>
	/// Clamps at 0, so spending more than is held leaves 0 instead of a negative Mp. Each Mp change
	/// is pushed out through BroadcastMpUpdate.
	/// </summary>
	private void SpendMp(int value) {
		Mp -= value;
		if(0 > Mp) {
			Mp = 0;
		}
		BroadcastMpUpdate(Mp);
	}

	/// <summary>
	/// When level 1 becomes 2, row 2 supplies the new GainMpRate and row 3 supplies the next cost.
	/// If row 3 is missing, the cost becomes -1 and PotentialMax stops further upgrades at the
	/// check below.
	/// </summary>
	private void UpgradePotential() {
		if(PotentialMax) {
			return;
		}

		Mp -= PotentialCost;
		if(0 > Mp) {
			Mp = 0;
		}
		PotentialLevel++;

		// 데이터 가져오고 보내자
		PotentialUpgradeData data = LocalDataManager.Instance.TryGetData<PotentialUpgradeData>(LocalDataManager.Type.PotentialUpgrade
			, PotentialLevel);
		PotentialUpgradeData nextData = LocalDataManager.Instance.TryGetData<PotentialUpgradeData>(LocalDataManager.Type.PotentialUpgrade
			, PotentialLevel+1);

		PotentialGainMpRate = data.GainMpRate;

		if (null != nextData) {
			PotentialCost = nextData.CostMp;
		}
		else {
			PotentialCost = -1;
			PotentialMax = true;
		}

		transform.root.BroadcastMessage(MessageID.StageMsg.SetPotentialLevel.ToString(), PotentialLevel);
		transform.root.BroadcastMessage(MessageID.StageMsg.SetPotentialMp.ToString(), PotentialGainMpRate);
		transform.root.BroadcastMessage(MessageID.StageMsg.SetPotentialCost.ToString(), PotentialCost);

		BroadcastMpUpdate(Mp);
	}
	#endregion

	/** 아이템 드랍연출 */
	private void MonsterDied(BaseCharacter monster) {
		// The drop animation starts offset from the monster: 0.3 along x, 0.5 along y and 0.05
		// lower on z.
		Vector3 pos = monster.transform.position;
		pos.x += 0.3f;
		pos.y += 0.5f;
		pos.z -= 0.05f;

		MonsterCharacter mc = monster as MonsterCharacter;		

		DropAnimationController.DropInfo info = new DropAnimationController.DropInfo{ Gold = mc.DropGold, GuildStuff = mc.DropGuildStuff, Mp = mc.DropMp, RuneId = mc.DropRune, MonsterId = mc.DropMonster, MonsterClass=mc.DropMonsterClass, MonsterAttribute=mc.DropMonsterAttribute, UpgradeId = mc.DropUpgrade, StartPos = pos };
		DropAnimationController.PlayDropItem(info);		
	}

	private void AllMonsterRemoved() {
		FinishWave();
	}

	private void ArrivedGoal() {
		FinishWave();
	}

	private void FinishActionWaveClear() {
		StartCoroutine(NextWave());
	}

	/// <summary>
	/// Waits one frame before the subclass moves on to the next wave.
	/// </summary>
	private IEnumerator NextWave() {
		yield return null;
		NextWaveImpl();
	}
	#region 드랍아이템 갯수
	public void DropMonster(int value) {
		_monsterDropList.Add(value);
		// The attribute and class come from StageInfoManager's current DropInfo at the moment of
		// the drop, not from value.
		_monsterAttributeList.Add(StageInfoManager.Instance.DropInfo.MonsterAttrubute);
		_monsterClassList.Add(StageInfoManager.Instance.DropInfo.MonsterClass);
		transform.root.BroadcastMessage(MessageID.StageMsg.SetGainMonster.ToString()
			, _monsterDropList.Count);
		// Clears the wave's monster card drop once one has been gained.
		_currentWaveInfo.MonsterDropMonsterCard = 0;
	}
	public void DropUpgrade(int value) {
		_upgradeDropList.Add(value);
		StageInfo.SetGainUpgrade(_upgradeDropList.Count);
		// Takes this upgrade out of the wave's remaining upgrade drops.
		_currentWaveInfo.MonsterDropUpgrade.Remove(value);
	}
	public void DropRune(int value) {
		_runeDropList.Add(value);
		StageInfo.SetGainRune(_runeDropList.Count);
		_currentWaveInfo.MonsterDropRune = 0;
	}
	public void DropGuildStuff(int value) {
		GuildStuff += value;
		StageInfo.SetGainGuildStuff(GuildStuff);
	}

	public void DropCoin(int value) {
		Coin += value;
		StageInfo.SetGainCoin(Coin);
	}

	public void DropMp(int value) {
		// 보석 획득의 주문 // 등락에 따른 mp 획득량 증가
		Mp += (int)(value * PotentialGainMpRate * _mpDropBonus);
		BroadcastMpUpdate(Mp);
	}

	public void DropFinish() {
	}
	#endregion

	private void OpenPausePopup() {
		PausePopupData data = new PausePopupData();
		// The popup gets the same list objects, not copies, so drops made later appear in it.
		data.ItemInfoValue = new PausePopupData.ItemInfo() { MonsterList = _monsterDropList, MonsterClassList = _monsterClassList, MonsterAttributeList = _monsterAttributeList, RuneList = _runeDropList, UpgradeList = _upgradeDropList };
		transform.root.BroadcastMessage(MessageID.StageMsg.SetPausePopupInfo.ToString()
			, data);
	}

	private void ResetSkillEffect() {
		_mpDropBonus = 1;
	}

	#region Override 던전별 구현
	protected virtual void StartImpl() {}
	/// <summary>
	/// Hands preloaded backgrounds back to the resource manager when the component is disabled. An
	/// override replaces this step.
	/// </summary>
	protected virtual void OnDisableImpl() {
		if (null != Singleton<ResourceManager>.Instance) {
			Singleton<ResourceManager>.Instance.RemoveAllPreloadStageBackground();
		}
	}
	protected virtual void StartWaveImpl() {}
	protected virtual void FinishWaveImpl() {}
	protected virtual void FinishActionWaveNoticeImpl() {}
	protected virtual void ActionWaveNoticeCoroutineImpl() {}
	protected virtual void NextWaveImpl() {}
	protected virtual void LoadingStageImple() {}
	#endregion

	/// <summary>
	/// Only TheFairysBlessing has an effect here: its Value1 becomes the multiplier DropMp applies.
	/// Other types are ignored.
	/// </summary>
	private void ApplySkillEffect(SkillEffectInfo skilleffectInfo) {
		switch (skilleffectInfo.SkillEffectType) {
			case Type_SkillEffect.TheFairysBlessing:
				_mpDropBonus = skilleffectInfo.Value1;
				break;
		}
	}

	public void StopSKillEffect(Type_SkillEffect skillEffect) {
		switch (skillEffect) {
			case Type_SkillEffect.TheFairysBlessing:
				_mpDropBonus = 1;
				break;
		}
	}

	/// <summary>
	/// Builds the background name from the base name, the wave number and a time letter (Afternoon
	/// gives a, Night gives n, anything else gives m). Base 12, wave 3 at night gives 12_3n.
	/// </summary>
	protected void SetWaveBegin(string backgroundResourceName, int waveNumber) {
		Debug.LogWarning("###################### StartWave:"+waveNumber);
		string waveStr;
		switch (_currentWaveInfo.Time) {
			case Type_StageTime.Afternoon:
				waveStr = "a";
				break;
			case Type_StageTime.Night:
				waveStr = "n";
				break;
			default:
				waveStr = "m";
				break;
		}

		string waveNumStr = "_"+waveNumber+waveStr;

		if (null != _stageBackground) {
			// The old background goes back to the preload pool if the resource manager accepts it.
			// Otherwise it is destroyed.
			if(!Singleton<ResourceManager>.Instance.RemovePreloadStageBackground(_stageBackground)) {
				Object.Destroy(_stageBackground);
			}
		}

		// A preloaded background is preferred, and only when none matches is one fetched from the
		// resource manager. Either way it is placed at z 3.
		_stageBackground = Singleton<ResourceManager>.Instance.GetPreloadStageBackground(backgroundResourceName+waveNumStr);
		if(null == _stageBackground) {
			_stageBackground = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.StageBackground, backgroundResourceName+waveNumStr);
		}
		_stageBackground.transform.position = new Vector3(0, 0, 3);
		transform.root.BroadcastMessage(MessageID.StageMsg.CreateMonsterCharacter.ToString(), _currentWaveInfo);
        transform.root.BroadcastMessage(MessageID.StageMsg.SetCurWave.ToString(), waveNumber);
		transform.root.BroadcastMessage(MessageID.StageMsg.ResetStagePosition.ToString());
		transform.root.BroadcastMessage(MessageID.StageMsg.ResetCardCharacterPosition.ToString(), false);

		//자식중 콜라이더 2D 검출
		BoxCollider2D[] col = _stageBackground.GetComponentsInChildren<BoxCollider2D>();
        if (null != col)
		{
			for( int cnt = 0; cnt < col.Length; cnt++)
			{
				// 콜라이더 명시적으로 검출
				StageColliderCheck stageColliderCheck = col[cnt].gameObject.AddComponent<StageColliderCheck>();
				stageColliderCheck.CharacterManager = CharacterManager;
			}
		}
	}

	private void ContinueStage() {
		ContinueStageImpl();
	}

	/// <summary>
	/// Keeps only the first rune, monster and attribute dropped, but counts every upgrade stone by
	/// index: drops 5, 5, 8 give {5: 2, 8: 1}. Gold and guild stuff are the running totals.
	/// </summary>
	protected StageCompensationData GetFailedCompensationData() {
		StageCompensationData result = new StageCompensationData();
		result.EarnedGold = Coin;
		if(0 < _runeDropList.Count) {
			result.RundIndex = _runeDropList[0];
		}
		if (0 < _monsterDropList.Count) {
			result.MonsterIndex = _monsterDropList[0];
		}
		if (0 < _monsterAttributeList.Count) {
			result.MonsterAttribute = _monsterAttributeList[0];
		}

		
		result.UpgradeStoneIndex = new Dictionary<int, int>();
		for (int i = 0; i < _upgradeDropList.Count; i++) {
			if(!result.UpgradeStoneIndex.ContainsKey(_upgradeDropList[i])) {
				result.UpgradeStoneIndex.Add(_upgradeDropList[i], 1);
			}
			else {
				result.UpgradeStoneIndex[_upgradeDropList[i]]++;
			}
		}

		result.GuildStuff = GuildStuff;
		return result;
	}

	/// <summary>
	/// Pushes the value to every slot button and each UI part. Every array element and field must
	/// be assigned, since none is checked for null.
	/// </summary>
	public void BroadcastMpUpdate(int mp) {
		for (int i = 0; i < MonsterSlotButton.Length; i++) {
			MonsterSlotButton[i].UpdateMp(mp);
		}

		for (int i = 0; i < SlotButton.Length; i++) {
			SlotButton[i].UpdateMp(mp);
		}

		MpMonsterInfo.UpdateMp(mp);
		PotentialButton.UpdateMp(mp);
		SupportButton.UpdateMp(mp);
		CharacterManager.UpdateMp(mp);
		MpMonsterInfo.UpdateMp(mp);
	}

	protected virtual void ContinueStageImpl() {}
}
