/*
 * A card character that fights for a limited time and then leaves. Setting CardData registers its
 * states by attack type, computes the support time from the card level, and adds the skill effect
 * and exclamation icon controllers. UpdateImpl counts that time down once per second, updates the
 * pooled name label, and forces the Die state at zero. The name label follows the character each
 * frame and goes back to its pool on disable.
 */
using UnityEngine;
using Spine;

public class SupportCharacter : CardCharacter
{
    public enum SupportCharacterType
    {
        None,
        User_Guild, //! 유저 소유 길드 카드
        Team, //! 팀지원 카드
        Event //! 이벤트 카드
    }

    /// <summary>
    /// Support lasts 25 seconds plus 0.1 per level above 1, truncated to whole seconds. Example:
    /// level 11 gives 25 + 0.1 × 10 = 26, and level 5 gives 25.4, which truncates to 25.
    /// </summary>
    private const float _supportBaseTime = 25F;
    private const float _supportPlusValuePerLevel = 0.1f;

    /// <summary>
    /// Read when UserName is set, so SupportType must be set first for the label to get the right
    /// color.
    /// </summary>
    private SupportCharacterType _supportType = SupportCharacterType.None;
    /// <summary>
    /// Whole seconds left, mirrored on the name label.
    /// </summary>
    private int _supportTime = 0;
    private float _checkSupportTime = 0;

    private Transform _userName = null;
    private Vector3 _userNamePos;
    private UserNameLabel _userNameLabel = null;

    public SupportCharacterType SupportType
    {
        set { _supportType = value; }
    }

    public string UserName
    {
        set
        {
            // A null or empty name spawns no label, and then none of the label updates run.
            if (false == string.IsNullOrEmpty(value))
            {
                // The label comes from the PoolManager pool and goes back to the same pool in
                // OnDisableImpl.
                _userName = PathologicalGames.PoolManager.Pools[UserNameLabel.ObjectPoolName.UserNameLabel.ToString()].Spawn(UserNameLabel.ObjectName.UserNameLabel.ToString());
                _userNameLabel = _userName.GetComponent<UserNameLabel>();
                _userNameLabel.SetName(value);
                _userNameLabel.SetColor(_supportType);
                _userNameLabel.SetSupportCountdown(_supportTime);
                // The label stays hidden until the next UpdateNonstopImpl shows it.
                _userName.gameObject.SetActive(false);
            }
        }
    }

    public override CardData CardData
    {
        get
        {
            return _cardData;
        }
        set
        {
            // Each assignment adds another set of state components and controllers to this object.
            _cardData = value;

            // 상태 등록
            AddState(BaseCharacter.State.Ready, gameObject.AddComponent<CardReadyState>());
            AddState(BaseCharacter.State.Wait, gameObject.AddComponent<CardWaitState>());
            AddState(BaseCharacter.State.Knockback, gameObject.AddComponent<CardKnockbackState>());
            AddState(BaseCharacter.State.Escape, gameObject.AddComponent<CardEscapeState>());
            AddState(BaseCharacter.State.Die, gameObject.AddComponent<SupportDieState>());

            // Healer cards get the cure attack and cure run states; every other attack type uses
            // the regular ones.
            switch (_cardData.AttackType)
            {
                case Type_Job.Healer:
                    AddState(BaseCharacter.State.Attack, gameObject.AddComponent<CardCureAttackState>());
                    AddState(BaseCharacter.State.Run, gameObject.AddComponent<CardCureRunState>());
                    break;
                default:
                    AddState(BaseCharacter.State.Attack, gameObject.AddComponent<CardAttackState>());
                    AddState(BaseCharacter.State.Run, gameObject.AddComponent<CardRunState>());
                    break;
            }

            //! 지원 시간
            _supportTime = (int)(_supportBaseTime + (_supportPlusValuePerLevel * (_cardData.Level - 1)));

            // Effect icons sit at local (0.5, 2.1) and the exclamation icon at (-0.5, 2.1), on
            // opposite sides.
            _skillEffectController = gameObject.AddComponent<SkillEffectController>();
            _skillEffectController.AttributeType = _cardData.Attribute;
            _skillEffectController.JobType = _cardData.AttackType;
            _skillEffectController.InitSkillIcon(new Vector3(0.5f, 2.1f, -0.01f));

            _exclamationIconController = gameObject.AddComponent<ExclamationIconController>();
            _exclamationIconController.InitIcon(new Vector3(-0.5f, 2.1f, -0.01f));

            // Hp starts full from the card data.
            Hp = _cardData.Hp;
            MaxHp = Hp;

            // Updates a label spawned before CardData was set, whose countdown was set while the
            // time was still 0.
            if (null != _userNameLabel)
            {
                _userNameLabel.SetSupportCountdown(_supportTime);
            }
        }
    }

    protected override void UpdateNonstopImpl()
    {
        if (null != _userName)
        {
            _userName.gameObject.SetActive(true);

            //월드상에 좌표 값과 화면 밖에 좌표 값이 다르므로 차이점을 구해줍니다.
            _userNamePos = this.transform.position - Camera.main.transform.position;
            // Raises the label 2 units above the camera-relative offset. Example: a character at x
            // 5 with the camera at x 3 puts the label at x 2.
            _userNamePos.y += 2f;

            _userName.transform.position = _userNamePos;
        }
    }

    protected override void UpdateImpl()
    {
        // The countdown runs only while time remains, so Die is forced once. Resetting the timer
        // to zero drops the frame's extra time, so each tick lasts at least one second.
        if (0 < _supportTime)
        {
            _checkSupportTime += Time.deltaTime;
            if (1f <= _checkSupportTime)
            {
                _checkSupportTime = 0f;
                _supportTime -= 1;

                if (null != _userNameLabel)
                {
                    _userNameLabel.SetSupportCountdown(_supportTime);
                }

                if (0 >= _supportTime)
                {
                    // Enters Die, where SupportDieState walks the card off to the left.
                    ChangeState(BaseCharacter.State.Die, true);
                }
            }
        }
    }

    protected override void OnDisableImpl()
    {
        // The minimap unit is removed and the label returned only when a label exists. Clearing
        // _userName makes a second disable do nothing.
        if (null != _userName)
        {
            CharacterManager.StageMinimap.RemoveMinimapUnit(transform);
            PathologicalGames.PoolManager.Pools[UserNameLabel.ObjectPoolName.UserNameLabel.ToString()].Despawn(_userName);
            _userName = null;
        }
    }

    private void ActionSkillAttack(SkillDirectionData directionData)
    {
        // The label component sits on the _userName object, so UpdateNonstopImpl reactivates it
        // whenever it next runs.
        if (null != _userNameLabel)
        {
            _userNameLabel.gameObject.SetActive(false);
        }
    }

    private void FinishActionSkillAttack()
    {
        if (null != _userNameLabel)
        {
            _userNameLabel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the label during a skill effect attack, the same as for a skill attack.
    /// </summary>
    private void ActionSkillEffectAttack()
    {
        if (null != _userNameLabel)
        {
            _userNameLabel.gameObject.SetActive(false);
        }
    }
}
