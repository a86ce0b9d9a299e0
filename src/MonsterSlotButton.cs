/*
 * One summon slot in the stage card bar. SetInfo fills it from a card character and its pet data;
 * after that, Update greys it out whenever the character is dead, ready or in no state, and
 * UpdateMp decides whether the current MP covers the summon cost. A click that passes the
 * direction, enable and MP checks spends MP, starts the cooldown sweep, and broadcasts the skill
 * data and cooldown start to the scene root. The end of the cooldown re-checks MP and broadcasts
 * its finish. ClickCard_Tutorial runs the same path without checks or MP cost.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class MonsterSlotButton : MonoBehaviour
{
    public UnityEngine.Texture[] FrameList;
    public UnityEngine.Texture[] FrameBorderList;
    public UnityEngine.Texture[] AttributeList;
    public UnityEngine.Texture[] JobList;

    public UITexture Frame;
    public UITexture FrameBorder;
    public GameObject Size;
    public GameObject Cost;
    public UILabel SizeLabel;
    public UILabel CostLabel;
    public UITexture Attribute;
    public UI2DSprite Illustration;
    public UITexture NotMp;
    public UITexture CoolTime;
    public UITexture Disabled;
    public UISpriteAnimation TouchEffect;
    public UISpriteAnimation Card4Effect;


    /// <summary>
    /// Null until SetInfo succeeds; while it is null UpdateMp leaves the click state alone.
    /// </summary>
    private PetData _petData;

    private bool _isEnable;
    /// <summary>
    /// Set only by UpdateMp and cleared by StartCoolTime, so a slot can't be clicked until some MP
    /// value has been passed in.
    /// </summary>
    private bool _isClickEnable;
    private bool _isCoolTime;

    /// <summary>
    /// True between ActionWaveClear and FinishActionWaveNotice; clicks are ignored meanwhile.
    /// </summary>
    private bool _CheckDirection;

    private int _cardIndex;

    /// <summary>
    /// Last MP passed to UpdateMp, replayed when the cooldown ends.
    /// </summary>
    private int _checkMp;

    private CardCharacter _cardCharacter;


    void Awake()
    {
        TouchEffect.gameObject.SetActive(false);
        Size.SetActive(false);
        Cost.SetActive(false);
        SizeLabel.gameObject.SetActive(false);
        CostLabel.gameObject.SetActive(false);
        Attribute.gameObject.SetActive(false);
        Illustration.gameObject.SetActive(false);
        NotMp.gameObject.SetActive(false);
        CoolTime.gameObject.SetActive(false);
        Disabled.gameObject.SetActive(false);
        Card4Effect.gameObject.SetActive(false);
    }

    void Update()
    {
        // Hides the touch animation object once it stops playing.
        if(!TouchEffect.isPlaying)
        {
            TouchEffect.gameObject.SetActive(false);
        }


        // Until SetInfo assigns a character, the slot's enabled state is left as it is.
        if (null != _cardCharacter)
        {
            if (_cardCharacter.CurrentState != BaseCharacter.State.Die &&
                _cardCharacter.CurrentState != BaseCharacter.State.Ready &&
                _cardCharacter.CurrentState != BaseCharacter.State.None)
            {
                SetEnable(true);
            }
            else
            {
                SetEnable(false);
            }
        }
    }
    

    public void SetInfo(CardCharacter cardCharacter, PetData petData)
    {
        // With no pet data the slot stays blank and keeps its earlier state.
        if (null == petData)
            return;

        _cardCharacter = cardCharacter;
        _cardIndex = cardCharacter.CardData.Index;
        _petData = petData;

        Illustration.gameObject.SetActive(true);

        Illustration.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.MonsterIllustration_Square, _petData.Index.ToString());
        var size = Illustration.sprite2D.bounds.size * 100f;
        // Height keeps the illustration's aspect at the fixed width; 2 by 3 units at width 150
        // gives 225.
        float _aspect = size.y * Illustration.width / size.x;

        Illustration.height = (int)_aspect;
        // Class starts at 1, so class 1 uses FrameList[0]; a null border entry leaves the current
        // border texture in place.
        Frame.mainTexture = FrameList[_petData.Class - 1];

        if(null != FrameBorderList[_petData.Class - 1])
        {
            FrameBorder.mainTexture = FrameBorderList[_petData.Class - 1];
        }

        Attribute.mainTexture = AttributeList[(int)_petData.Attribute - 1];

        Size.SetActive(true);
        Cost.SetActive(true);
        SizeLabel.gameObject.SetActive(true);
        CostLabel.gameObject.SetActive(true);

        SizeLabel.text = _petData.SizeType.ToString();
        CostLabel.text = _petData.SummonMp.ToString();

        Attribute.gameObject.SetActive(true);

        // Only class 4 turns on the extra card effect; this method never hides it for other
        // classes.
        switch(_petData.Class)
        {
            case 4:
                Card4Effect.gameObject.SetActive(true);
                break;
        }

        SetEnable(true);
    }

    public void ClickCard()
    {
        // 버튼 체크
        if (_CheckDirection)
            return;

        if (!_isEnable)
            return;

        if (!_isClickEnable)
            return;

        TouchEffect.gameObject.SetActive(true);
        TouchEffect.ResetToBeginning();
        TouchEffect.Play();


        // The MP cost goes out as a message; this slot's MP state only changes when UpdateMp is
        // called with a new value.
        transform.root.BroadcastMessage(MessageID.StageMsg.SpendMp.ToString(), _petData.SummonMp);
        UpdateMp(_checkMp);
        StartCoolTime();

        // Attack, card index and pet index, class and size are passed to the StartSkillAttack
        // handlers.
        SkillDirectionData directionData = new SkillDirectionData();
        directionData.Attack = _petData.Attack;
        directionData.CardIndex = _cardIndex;
        directionData.PetIndex = _petData.Index;
        directionData.PetClass = _petData.Class;
        directionData.PetSizeType = _petData.SizeType;

        this.transform.root.BroadcastMessage(MessageID.StageMsg.StartSkillAttack.ToString(), directionData);
        this.transform.root.BroadcastMessage(MessageID.StageMsg.StartSkillCoolTime.ToString(), _cardIndex);
    }

    /// <summary>
    /// Skips the direction, enable and MP checks and spends no MP.
    /// </summary>
    public void ClickCard_Tutorial()
    {
        TouchEffect.gameObject.SetActive(true);
        TouchEffect.ResetToBeginning();
        TouchEffect.Play();

        StartCoolTime();

        SkillDirectionData directionData = new SkillDirectionData();
        directionData.Attack = _petData.Attack;
        directionData.CardIndex = _cardIndex;
        directionData.PetIndex = _petData.Index;
        directionData.PetClass = _petData.Class;
        directionData.PetSizeType = _petData.SizeType;

        this.transform.root.BroadcastMessage(MessageID.StageMsg.StartSkillAttack.ToString(), directionData);
        this.transform.root.BroadcastMessage(MessageID.StageMsg.StartSkillCoolTime.ToString(), _cardIndex);
    }


    /// <summary>
    /// Locks clicks and covers the slot with the no-MP and cooldown layers until FinishCoolTime.
    /// </summary>
    private void StartCoolTime()
    {
        _isCoolTime = true;
        _isClickEnable = false;

        NotMp.gameObject.SetActive(true);
        CoolTime.gameObject.SetActive(true);
        CoolTime.fillAmount = 1f;

        // The fill runs from 1 to 0 over SkillCoolTime seconds, e.g. over 8 s for a cooldown of 8.
        DOTween.To(value => this.CoolTime.fillAmount = value, 1f, 0f, (float)_petData.SkillCoolTime).OnComplete(FinishCoolTime);
    }


    void FinishCoolTime()
    {
        _isCoolTime = false;
        // Replays the last MP so the slot unlocks only if that MP still covers the cost; otherwise
        // NotMp stays shown.
        UpdateMp(_checkMp);
        CoolTime.gameObject.SetActive(false);
        this.transform.root.BroadcastMessage(MessageID.StageMsg.FinishSkillCoolTime.ToString(), _cardIndex);
    }

    public void UpdateMp(int mp)
    {
        // During cooldown only the MP value is stored; the click state waits for FinishCoolTime.
        if (!this._isCoolTime)
        {
            if (null == _petData)
                    return;

            // Example: with a cost of 30, 25 MP shows NotMp and blocks clicks, while 30 MP or more
            // allows them.
            if (mp < _petData.SummonMp)
            {
                NotMp.gameObject.SetActive(true);
                _isClickEnable = false;
            }
            else
            {
                NotMp.gameObject.SetActive(false);
                _isClickEnable = true;
            }
        }

        _checkMp = mp;
    }

    public void ActionWaveClear()
    {
        _CheckDirection = true;
    }     

    public void FinishActionWaveNotice()
    {
        _CheckDirection = false;
    }

    private void SetEnable(bool enable)
    {
        Disabled.gameObject.SetActive(!enable);
        _isEnable = enable;
    }
}
