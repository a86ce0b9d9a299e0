/*
 * A Unity base component for a Spine-animated battle character that runs a state pattern.
 * Subclasses register BaseState components with AddState, ChangeState records a requested state,
 * and the next unstopped Update disables the old state object, enables the new one and calls the
 * subclass hooks. PlayAnimation and AddAnimation remember the last name and loop flag, so
 * StopCharacter and StartCharacter can pause and later replay it. Spine event and end callbacks
 * are subscribed in OnEnable, removed in OnDisable and forwarded to the current state object.
 * Damage labels are spawned from a pool by coroutines whose start is staggered by a shared queue
 * count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Awake fetches a SkeletonAnimation from the same GameObject and uses it without a null check, so
/// one must be attached.
/// </summary>
public class BaseCharacter : MonoBehaviour
{
	/// <summary>
	/// None is the value after ResetState; IsEnable treats None, Die, Ready, Knockback and Escape
	/// as not targetable.
	/// </summary>
	public enum State
	{
		None = 0,
		Ready,
		Wait,
		Run,
		Attack,
		Knockback,
		Escape,
		Summon,
		Hit,
		Die,
		Stun,
	};

	/// <summary>
	/// Used by the virtual PlayAnimation and AddAnimation overloads, which do nothing here and are
	/// left for subclasses to map to animation names.
	/// </summary>
	public enum Animation
	{
		Wait = 0,
		Attack,
		Hit,
		Run,
		Escape,
		Summon,
	};

	public enum Effect
	{
		effect_098 = 0,
	};

	#region ■■■■■■■■■■ member variable

	private Vector3		_basePosition	= new Vector3();

	protected SkeletonAnimation		_skeletonAnimation	= null;

	// ステートパターン ステート管理用
	private BaseState					_currentStateObj	= null;
	/// <summary>
	/// Update indexes this with the requested state, so every state passed to ChangeState must
	/// first be registered, because the Dictionary indexer throws for a missing key.
	/// </summary>
	private Dictionary<State, BaseState>	_stateDic			= new Dictionary<State, BaseState>();
	
	private CharacterBlink				_characterBlink		= null;
	
	// state
	private State						_changeState		= State.None;
	/// <summary>
	/// _changeState holds the requested state and _currentState the one Update last applied; they
	/// differ only from a ChangeState call until the next unstopped Update with registered states.
	/// </summary>
	private State						_currentState		= State.None;
	
	/// <summary>
	/// Guards against subscribing the Spine handlers twice; OnDisable sets it back to false after
	/// unsubscribing.
	/// </summary>
	private bool						_delegateInit		= false;

	/// <summary>
	/// Lets PlayAnimation skip a repeat of the same name and lets StartCharacter replay what was
	/// running before StopCharacter.
	/// </summary>
	private string						_lastAnimationName	= string.Empty;

	/// <summary>
	/// When true, Update still calls UpdateNonstopImpl but skips state switching, UpdateImpl and
	/// the marker update.
	/// </summary>
	protected bool					_updateStop			= false;

	private bool					_lastAnimationLoop	= false;

	/// <summary>
	/// Overwritten on every DamagePoint read; Update moves the debug marker to whatever value was
	/// stored last.
	/// </summary>
	protected Vector3				_damagePoint;

	protected Vector3				_effectPoint;

	private class DamegeLabelInfo
	{
		public int Value = 0;
		public bool Monster = false;
		public bool BigEffect = false;
		public bool Cure = false;
	};

	/// <summary>
	/// Only the count matters: each label adds an entry after its coroutine starts, and each
	/// coroutine removes one a frame after spawning, so the count sets the next label's delay.
	/// </summary>
	private Queue<bool> _damageLabelCheckQueue = new Queue<bool>();
	#endregion ■■■■■■■■■■ member variable


	#region ■■■■■■■■■■ プロパティ ■■■■■■■■■■

	//----------------------------------------------------------------------------
	public Vector3 BasePosition
	{
		get
		{
			return _basePosition;
		}
		set
		{
			_basePosition = value;
			// The BasePosition setter also moves the character immediately through Position.
			Position = value;
		}
	}

	public Vector3 StartPosition
	{
		get;
		set;
	}
	//----------------------------------------------------------------------------
	/// <summary>
	/// 位置
	/// </summary>
	public Vector3 Position
	{
		get
		{
			return this.transform.position;
		}
		set
		{
			// z is taken from value.y, not value.z, so (1, 2, 5) becomes local (1, 2, 2). The
			// getter reads world position while this writes local position, so they agree only
			// when the parent adds no offset.
			this.transform.localPosition = new Vector3(value.x, value.y, value.y);
		}
	}
	//----------------------------------------------------------------------------
	public State CurrentState
	{
		get
		{
			return _currentState;
		}
	}

	public bool IsEnable
	{
		get
		{
			bool wait = true;
			// True only for an active GameObject in a state other than the five excluded ones.
			// wait is always true, so its clause reduces to activeSelf.
			return (State.None != _currentState) && (State.Die != _currentState) && (State.Ready != _currentState) && 
				   (State.Knockback != _currentState) && (State.Escape != _currentState) && ((wait == true) && (this.gameObject.activeSelf == true));
		}
	}

	public bool FlipX
	{
		get
		{
			return _skeletonAnimation.skeleton.FlipX;
		}
		set
		{
			_skeletonAnimation.skeleton.FlipX = value;
		}
	}

	public CharacterManager CharacterManager
	{
		get;
		set;
	}

	//----------------------------------------------------------------------------
	public int Hp
	{
		get;
		protected set;
	}

	public int MaxHp
	{
		get;
		protected set;
	}

	public float Height
	{
		get
		{
			// Skeleton data units are divided by 100; a height of 250 gives 2.5. Unlike Width
			// there is no null check.
			return _skeletonAnimation.skeleton.Data.Height / 100f;
		}
	}

	public float Width
	{
		get
		{
			// Returns 0 when there is no SkeletonAnimation, for example before Awake has run.
			if (null == _skeletonAnimation)
			{
				return 0f;
			}
			return _skeletonAnimation.skeleton.Data.Width / 100f;
		}
	}

	//----------------------------------------------------------------------------
	public Dictionary<State, BaseState> StateDic
	{
		get
		{
			return _stateDic;
		}
	}

	// ダメージラベルの表示カウント用プロパティ
	public int DamageCount
	{
		get;
		set;
	}
	
	public virtual Vector3 DamagePoint
	{
		get
		{
			// Storing into the field makes the debug marker in Update follow the most recent read;
			// overrides should keep _damagePoint current in the same way.
			_damagePoint = this.transform.position;
			return _damagePoint;
		}
	}
	
	public virtual Vector3 EffectPoint
	{
		get
		{
			_effectPoint = this.transform.position;
			return _effectPoint;
		}
	}
	#endregion ■■■■■■■■■■ プロパティ ■■■■■■■■■■

	
	#region ■■■■■■■■■■ Unity イベントメソッド ■■■■■■■■■■
	//----------------------------------------------------------------------------
	/// <summary>
	/// 初期化
	/// </summary>
	private void Awake()
	{
		DamageCount		= 0;
		_skeletonAnimation	= this.GetComponent<SkeletonAnimation>();
		
		// Sets a 0.2 default crossfade between animations on the data asset's animation state
		// data.
		_skeletonAnimation.skeletonDataAsset.GetAnimationStateData().DefaultMix = 0.2f;
	}
	
	public virtual void Reset()
	{
	}
	
	public void StartCharacter()
	{
		if (true == _updateStop)
		{
			_updateStop = false;
			if (null != _currentStateObj)
			{
				_currentStateObj.StartUpdate();
			}
			string lastAnimationName = _lastAnimationName;
			// The name is cleared first so that PlayAnimation's same-name check does not skip the
			// replay; StopCharacter had cleared the tracks.
			_lastAnimationName = string.Empty;
			PlayAnimation(lastAnimationName, _lastAnimationLoop);
		}
	}
	
	public void StopCharacter()
	{
		if (false == _updateStop)
		{
			// Pauses the state object and clears the Spine tracks, but leaves _lastAnimationName
			// and its loop flag so StartCharacter can resume.
			_updateStop = true;
			if (null != _currentStateObj)
			{
				_currentStateObj.StopUpdate();
			}
			StopAnimation();
		}
	}
	
	public void SetBasePosition(Vector3 revisionPos, bool basePos)
	{
		switch (CurrentState)
		{
		// In Ready and Die the character is placed at x from CharacterManager.GetCardOutPositionX,
		// and both arguments are ignored.
		case State.Ready:
		case State.Die:
			Position = new Vector3(CharacterManager.GetCardOutPositionX(), BasePosition.y, BasePosition.z);
			break;
		default:
			if  (true == basePos)
			{
				Position = BasePosition;
			}
			else
			{
				Position = BasePosition + revisionPos;
			}
			break;
		}
	}
	
	//----------------------------------------------------------------------------
	/// <summary>
	/// 開始
	/// </summary>
	private void Start()
	{
		StartImpl();
	}
	//----------------------------------------------------------------------------
	private void OnEnable()
	{
		BlinkStop();

		_lastAnimationName = string.Empty;
		
		// Subscribes only once per enable cycle; _delegateInit blocks a second subscription until
		// OnDisable resets it.
		if ((null != _skeletonAnimation) && (false == _delegateInit))
		{
			_skeletonAnimation.state.Event += EventAnimation;
			_skeletonAnimation.state.End += EndAnimationDelegate;

			// 透明度を下げられたままだと復帰しない不具合があるので、とりあえず透明度を上げてトラックをクリアする
			_skeletonAnimation.skeleton.a = 1f;
			_skeletonAnimation.state.ClearTracks();

			_delegateInit = true;
		}
		// Alpha and tracks are reset on every enable, including when the handlers were already
		// subscribed.
		_skeletonAnimation.skeleton.a = 1f;
		_skeletonAnimation.state.ClearTracks();

		// Debug markers are spawned only when a "TempPoint" pool exists; both markers share one
		// random colour so the pair can be told apart from other characters' markers.
		if (PathologicalGames.PoolManager.Pools.ContainsKey("TempPoint"))
		{
			Temp_DamagePoint = PathologicalGames.PoolManager.Pools["TempPoint"].Spawn("TempIcon1");
			Temp_Range = PathologicalGames.PoolManager.Pools["TempPoint"].Spawn("TempIcon2");
			
			Temp_DamagePoint.localScale = new Vector3(0.3f, 0.3f, 0.3f);
			Color color = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f),Random.Range(0f, 1f));
			Temp_DamagePoint.GetComponent<SpriteRenderer>().color = color;
			Temp_Range.GetComponent<SpriteRenderer>().color = color;
		}

		OnEnableImpl();
	}
	
	//----------------------------------------------------------------------------
	private void OnDisable()
	{
		// Stopping coroutines drops label coroutines in progress, so their queue entries are
		// cleared as well.
		StopAllCoroutines();
		// Clearing the queue keeps the count from causing delays for entries whose coroutines were
		// stopped.
		_damageLabelCheckQueue.Clear();
	
		_lastAnimationName = string.Empty;

		// ここでデリゲートを外すと、念のためOnEnableで初期化するようにする
		_skeletonAnimation.state.Event -= EventAnimation;
		_skeletonAnimation.state.End -= EndAnimationDelegate;
		// Resetting the flag lets the next OnEnable subscribe again.
		_delegateInit = false;

		if (null != Temp_DamagePoint)
		{
			// Despawning assumes the "TempPoint" pool still exists whenever a marker was spawned.
			PathologicalGames.PoolManager.Pools["TempPoint"].Despawn(Temp_DamagePoint);
		}
		if (null != Temp_Range)
		{
			PathologicalGames.PoolManager.Pools["TempPoint"].Despawn(Temp_Range);
		}
		BlinkStop();
		
		OnDisableImpl();
	}

	protected Transform Temp_DamagePoint		= null;
	protected Transform Temp_Range			= null;

	//----------------------------------------------------------------------------
	/// <summary>
	/// 更新
	/// </summary>
	private void Update()
	{
		// 止まっていても呼びたい更新のやつ
		UpdateNonstopImpl();

		if (_updateStop)
		{
			return;
		}

		// Switches only when a different state is pending and at least one state is registered;
		// with an empty dictionary the request stays pending.
		if ((_currentState != _changeState) && (0 < _stateDic.Count))
		{
			// ここで一時退避しておかないとChangeStateImplで_changeStateが変わっている可能性があるので注意
			State changeState = _changeState;

			// 旧ステートを終了する
			if (null != _currentStateObj)
			{
				_currentStateObj.enabled = false;
			}
			
			// ステートを変更する
			_currentStateObj = _stateDic[_changeState];
			
			// 新ステートを開始
			_currentStateObj.enabled = true;
			// Uses the saved copy because ChangeStateImpl may call ChangeState and overwrite
			// _changeState.
			_currentState = changeState;
			ChangeStateImpl(_currentState);
			// ChangeStateImpl may have called StopCharacter, so the new state object is started or
			// stopped according to the flag as it stands afterwards.
			if (true == _updateStop)
			{
				_currentStateObj.StopUpdate();
			}
			else
			{
				if (null != _currentStateObj)
				{
					_currentStateObj.StartUpdate();
				}
			}
		}
		
		UpdateImpl();

		if (null != Temp_DamagePoint)
		{
			Temp_DamagePoint.transform.position = _damagePoint;
			// The range marker is scaled to ten times the attack range in width.
			Temp_Range.transform.localScale = new Vector3(GetAttackRange() * 10f, 0.5f, 1f);
		}
	}
	//----------------------------------------------------------------------------
	#endregion ■■■■■■■■■■ Unity イベントメソッド ■■■■■■■■■■


	#region ■■■■■■■■■■ base method

	//----------------------------------------------------------------------------
	///
	/// ブリンク
	///
	protected void CreateBlink()
	{
		// Reuses an existing CharacterBlink component and adds one only if none is present;
		// BlinkPlay and BlinkStop do nothing until this has run.
		_characterBlink = this.GetComponent<CharacterBlink>();
		if (null == _characterBlink)
		{
			_characterBlink = this.gameObject.AddComponent<CharacterBlink>();
		}
	}
	//----------------------------------------------------------------------------
	///
	/// ブリンクの再生
	///
	protected void BlinkPlay()
	{
		if (null != _characterBlink)
		{
			_characterBlink.Play();
		}
	}
	//----------------------------------------------------------------------------
	///
	/// ブリンクの停止
	///
	protected void BlinkStop()
	{
		if (null != _characterBlink)
		{
			_characterBlink.Stop();
		}
	}
	//----------------------------------------------------------------------------
	///
	/// ステートのリセット
	///
	protected void ResetState()
	{
		_changeState		= State.None;
		_currentState		= State.None;
		_lastAnimationName	= string.Empty;

		if (null != _currentStateObj)
		{
			_currentStateObj.enabled = false;
			_currentStateObj = null;
		}
		// After clearing, subclasses must call AddState again before any ChangeState can take
		// effect in Update.
		_stateDic.Clear();
	}

	//----------------------------------------------------------------------------
	///
	/// アニメーションの再生
	///
	public void PlayAnimation(string animationName, bool loop)
	{
		if (string.Empty == animationName)
		{
			return;
		}

		// A repeat of the current name is ignored even with a different loop flag:
		// PlayAnimation("run", true) followed by PlayAnimation("run", false) leaves the looping
		// animation as it is.
		if ((null != _skeletonAnimation) && (_lastAnimationName != animationName))
		{
			_lastAnimationName = animationName;
			_lastAnimationLoop = loop;
			_skeletonAnimation.state.SetAnimation(0, animationName, loop);
		}
	}
	//----------------------------------------------------------------------------
	///
	/// アニメーションの追加再生
	///
	public void AddAnimation(string animationName, bool loop)
	{
		if (string.Empty == animationName)
		{
			return;
		}

		if ((null != _skeletonAnimation) && (_lastAnimationName != animationName))
		{
			_lastAnimationName = animationName;
			_lastAnimationLoop = loop;
			// Queues the animation after the current one on track 0 and records it as the last
			// name, so a later PlayAnimation with that name is skipped.
			_skeletonAnimation.state.AddAnimation(0, animationName, loop, 0f);
		}
	}
	//----------------------------------------------------------------------------
	///
	/// アニメーションの停止
	///
	public void StopAnimation()
	{
		if (null != _skeletonAnimation)
		{
			_skeletonAnimation.state.ClearTracks();
		}
	}
	//----------------------------------------------------------------------------
	///
	/// アルファ値を設定
	///
	public void SetAlpha(float value)
	{
		if (null != _skeletonAnimation)
		{
			_skeletonAnimation.skeleton.a = value;
		}
	}
	//----------------------------------------------------------------------------
	///
	/// ステートの変更
	///
	public void ChangeState(State state, bool force = false)
	{
		// Ignored when the state is already current or already pending.
		if ((_currentState == state) || (_changeState == state))
		{
			return;
		}
		
		bool change = true;
		// Once Die is current or pending, only force changes the request: with Die pending,
		// ChangeState(Hit) is ignored while ChangeState(Hit, true) replaces it.
		if ((_changeState == State.Die) || (_currentState == State.Die))
		{
			change = false;
		}
		if ((true == change) || (true == force))
		{
			_changeState = state;
		}
	}

	//----------------------------------------------------------------------------
	///
	/// Spineのイベント
	///
	public void EventAnimation(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		// Spine callbacks reach only the current state object and are dropped when none is set.
		if (null != _currentStateObj)
		{
			_currentStateObj.EventAnimation(state, trackIndex, e);
		}
	}
	
	//----------------------------------------------------------------------------
	///
	/// Spineのアニメーション終了
	///
	public void EndAnimationDelegate(Spine.AnimationState state, int trackIndex)
	{
		if (null != _currentStateObj)
		{
			_currentStateObj.EndAnimationDelegate(state, trackIndex);
		}
	}

	//----------------------------------------------------------------------------
	///
	/// ステートの追加
	///
	protected void AddState(State state, BaseState stateObj)
	{
		// The state object starts disabled and is enabled only by Update; Dictionary.Add throws on
		// a duplicate state key.
		stateObj.Character = this;
		stateObj.enabled = false;
		_stateDic.Add(state, stateObj);
	}
	//----------------------------------------------------------------------------
	///
	/// ダメージラベルの表示
	/// 

	protected void ShowDamgeLabel(int value, bool monster, bool bigEffect, bool cure)
	{
		// StartCoroutine runs the body up to its first yield before the enqueue, so the count it
		// reads leaves out this label. When two labels arrive in one frame, the first sees 0 and
		// spawns at once; the second sees 1 and waits 0.1 s.
		StartCoroutine(ShowDamege(value, monster, bigEffect, cure));

		_damageLabelCheckQueue.Enqueue(true);
	}

	//-------------------------------------------------------------------
	private IEnumerator ShowDamege(int value, bool monster, bool bigEffect, bool cure)
	{
		if (0 < _damageLabelCheckQueue.Count)
		{
			yield return new WaitForSeconds(_damageLabelCheckQueue.Count * 0.1f);
		}

		// Pool and prefab names come from DamageLabel enum names.
		Transform effect = PathologicalGames.PoolManager.Pools[DamageLabel.ObjectPoolName.DamageLabel.ToString()].Spawn(DamageLabel.ObjectName.DamageLabel.ToString());
		
		
		DamageLabel.DamageType damageType = DamageLabel.DamageType.Card_Normal;
		if (true == monster)
		{
			if (true == bigEffect)
			{
				damageType = DamageLabel.DamageType.Monster_Big;
			}
			else
			{
				damageType = DamageLabel.DamageType.Monster_Normal;
			}
		}
		else
		{
			if (true == bigEffect)
			{
				damageType = DamageLabel.DamageType.Card_Big;
			}
			else
			{
				damageType = DamageLabel.DamageType.Card_Normal;
			}
		}

		// Cure overrides whatever type the monster and bigEffect flags chose.
		if (true == cure)
		{
			damageType = DamageLabel.DamageType.Cure;
		}

		Vector3 pos = this.transform.position;
		// x is jittered between -0.1 and +0.1, and y is raised by 0.8 to 1.0 above the transform.
		pos.x += UnityEngine.Random.Range(0f, 0.2f) - 0.1f;
		pos.y += UnityEngine.Random.Range(0.8f, 1f);

		DamageCount++;
		// The count is incremented first, so the first label gets 1 % 2 = 1 and later labels
		// alternate.
		effect.GetComponent<DamageLabel>().Action(damageType, value, pos, DamageCount % 2);	// 0:左 1:右

		yield return null;
		// The guard is needed because OnDisable may already have cleared the queue.
		if (0 < _damageLabelCheckQueue.Count)
		{
			_damageLabelCheckQueue.Dequeue();
		}
	}

	//----------------------------------------------------------------------------
	///
	/// ダメージ時エフェクトの表示
	/// 
	protected void ShowDamgeEffect(string name, Vector3 pos)
	{
		// An empty name skips both the effect and the sound.
		if (0 == name.Length)
		{
			return;
		}

		Transform effect = Singleton<ResourceManager>.Instance.Spawn(ResourceType.GameObjectPool.CharacterDamageEffect, name);

		if (null != effect)
		{
			effect.transform.position = pos;
			effect.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "animation", false);
			
			// The spawned effect is despawned two seconds later.
			Singleton<ResourceManager>.Instance.Despawn(ResourceType.GameObjectPool.CharacterDamageEffect, effect, 2f);
		}


		// The sound with the same name is played even when Spawn returned null.
		Singleton<SoundManager>.Instance.PlayStageFX(name);
	}

	//----------------------------------------------------------------------------
	/// <summary>
	/// 現在のアニメーション情報をリセットする
	/// </summary>
	public void ResetLastAnimationInfo()
	{
		_lastAnimationName = string.Empty;
		// The loop flag becomes true, so a resume after this would loop, although the empty name
		// makes StartCharacter's replay return early.
		_lastAnimationLoop = true;
	}




	#endregion ■■■■■■■■■■ base method
	#region ■■■■■■■■■■ 仮想メソッド ■■■■■■■■■■
	/// <summary>
	/// These virtual members return neutral defaults or do nothing; subclasses override them with
	/// real values.
	/// </summary>
	public virtual Vector3 GetDamageEffectPosition()
	{
		return this.transform.position;
	}
	public virtual void Cure(BaseCharacter helper, int value, string effectName)
	{
	}
	//----------------------------------------------------------------------------
	///
	/// ダメージ処理
	///
	public virtual void Damage(BaseCharacter attacker, int attackPoint, Type_Attribute attackerAttribute, string effectName)
	{
	}


	//----------------------------------------------------------------------------
	///
	/// 回復力
	///
	public virtual int GetCure()
	{
		return 0;
	}

	//----------------------------------------------------------------------------
	///
	/// 攻撃力
	///
	public virtual int GetAttack(Type_Attribute targetAttribute, Type_MonsterSkin targetSkinType)
	{
		return 0;
	}
	//----------------------------------------------------------------------------
	///
	/// 攻撃の貫通
	///
	public virtual bool IsAttackPenetration()
	{
		return false;
	}
	//----------------------------------------------------------------------------
	///
	/// 属性の取得
	///
	public virtual Type_Attribute GetAttribute()
	{
		// The default attribute is Fire and the default job is Type_Job.Max for characters that do
		// not override these.
		return global::Type_Attribute.Fire;
	}
	//----------------------------------------------------------------------------
	///
	/// ジョブの取得
	///
	public virtual Type_Job GetJob()
	{
		return Type_Job.Max;
	}
	//----------------------------------------------------------------------------
	///
	/// エフェクト名
	///
	public virtual string GetEffectName()
	{
		return string.Empty;
	}
	//----------------------------------------------------------------------------
	///
	/// スキンタイプ
	///
	public virtual Type_MonsterSkin GetSkinType()
	{
		return global::Type_MonsterSkin.Normal;
	}
	//----------------------------------------------------------------------------
	///
	/// 移動速度
	///
	public virtual float GetMoveSpeed()
	{
		return 0;
	}
	//----------------------------------------------------------------------------
	///
	/// 攻撃範囲
	///
	public virtual float GetAttackRange()
	{
		// Also used every frame by Update to scale the range marker, so it can return 0 there.
		return 0;
	}
	//----------------------------------------------------------------------------
	///
	/// 攻撃速度
	///
	public virtual float GetAttackSpeed()
	{
		return 0;
	}
	//----------------------------------------------------------------------------
	///
	/// アニメーションの再生
	///
	public virtual void PlayAnimation(Animation animation, bool loop)
	{
	}
	//----------------------------------------------------------------------------
	///
	/// アニメーションの追加再生
	///
	public virtual void AddAnimation(Animation animation, bool loop)
	{
	}
	//----------------------------------------------------------------------------
	///
	/// スタートの中身
	///
	protected virtual void StartImpl()
	{
	}
	//----------------------------------------------------------------------------
	///
	/// OnEnableの中身
	///
	protected virtual void OnEnableImpl()
	{
	}
	//----------------------------------------------------------------------------
	///
	/// OnDisableの中身
	///
	protected virtual void OnDisableImpl()
	{
	}
	//----------------------------------------------------------------------------
	///
	/// 停止中も呼ばれるUpdateの中身
	///
	protected virtual void UpdateNonstopImpl()
	{
	}
	//----------------------------------------------------------------------------
	///
	/// Updateの中身
	///
	protected virtual void UpdateImpl()
	{
	}
	//----------------------------------------------------------------------------
	///
	/// ステート変更開始時処理
	///
	protected virtual void ChangeStateImpl(State state)
	{
	}
	
	#endregion ■■■■■■■■■■ 仮想メソッド ■■■■■■■■■■
}
