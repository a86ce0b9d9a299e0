/*
 * Drives the skill-attack presentation using two Spine skeletons, a card sprite and a monster
 * skill card. Play activates both skeletons and starts skillAttack on each; events from the front
 * skeleton then reveal the card, start it following the back skeleton's "hero" bone, and fade the
 * monster card by a slot's alpha. UpdateLocal, hooked to the back skeleton's local update, applies
 * the bone position and alpha every frame. _animationCount counts overlapping plays: each end of
 * skillAttack lowers it, raises EndAnimation with the remaining count, and hides everything once
 * it reaches zero. UpdateAnimation advances the skeletons by a caller-supplied time and the
 * particles by unscaled time.
 */
using DG.Tweening;
using PathologicalGames;
using Spine;
using UnityEngine;
using UnityEngine.UI;

public class SkillAttackAnimation : MonoBehaviour
{
    /// <summary>
    /// Receives the number of plays still running after one ends.
    /// </summary>
    public delegate void EndSkillAnimation(int count);

    public event EndSkillAnimation EndAnimation;

    public SpriteRenderer Card;
    public MonsterSkillCard MonsterSkillCard;
    public SkeletonAnimation FrontSkill;
    public SkeletonAnimation BackSkill;
    public GameObject SkillCrossEffect;

    private Bone _cardBone;
    private Bone _monsterBone;
    private Slot _petCardHaloImage;

    /// <summary>
    /// The card's x scale sign is flipped per Play, and _cardBasePos is added to the bone's world
    /// coordinates.
    /// </summary>
    public Vector3 _cardBaseScale;
    public Vector3 _cardBasePos;

    /// <summary>
    /// Raised by each Play and lowered by each end of skillAttack, so overlapping plays keep
    /// everything shown until the last one ends.
    /// </summary>
    public int _animationCount = 0;
    /// <summary>
    /// Handlers are attached only once; OnDisable resets the count but not this flag, so they are
    /// never attached twice.
    /// </summary>
    private bool _setDelegate = false;
    private bool _petCardAlphaUpdate;
    private bool _cardPosUpdate;

	public DirectionSkillAttack DirectionSkillAttack { get; set; }

    #region Enum
    enum Animation
    {
        skillAttack
    }

    enum Event
    {
        skillBegin,
        skill,
        pet
    }
    #endregion

    #region Unity Evnet
    private void Start()
    {
        Card.gameObject.SetActive(false);
        MonsterSkillCard.gameObject.SetActive(false);
        FrontSkill.gameObject.SetActive(false);
        BackSkill.gameObject.SetActive(false);
        SkillCrossEffect.gameObject.SetActive(false);

        // Bones and the slot are looked up once here, so Play and UpdateLocal depend on Start
        // having run.
        _cardBone = BackSkill.skeleton.FindBone("hero");
        _monsterBone = FrontSkill.skeleton.FindBone("pet");
        _petCardHaloImage = FrontSkill.skeleton.FindSlot("petCardImage");

        // A default mix of 0 makes a restarted animation snap to its first frame instead of
        // crossfading.
        FrontSkill.skeletonDataAsset.defaultMix = 0;
        BackSkill.skeletonDataAsset.defaultMix = 0;
    }
    
    private void OnDisable()
    {
        _animationCount = 0;
    }
    #endregion

    public void UpdateAnimation(float time)
    {
        FrontSkill.Update(time);
        BackSkill.Update(time);

        if(SkillCrossEffect.activeSelf)
        {
            for(int index = 0; index < SkillCrossEffect.transform.childCount; index++)
            {
                // Advances each child particle system manually by unscaled delta time, including
                // children and without restarting it.
                SkillCrossEffect.transform.GetChild(index).GetComponent<ParticleSystem>().Simulate(Time.unscaledDeltaTime, true, false );
            }
        }
    }

    public void UpdateLocal(SkeletonRenderer skeletonRenderer)
    {
        // Uses the bone's world coordinates as the card's local position, plus the base offset.
        if(_cardPosUpdate)
        {
            Vector3 pos = Card.transform.localPosition;
            pos.x = _cardBone.WorldX + _cardBasePos.x;
            pos.y = _cardBone.WorldY + _cardBasePos.y;            
            Card.transform.localPosition = pos;
        }

        if(_petCardAlphaUpdate)
        {
            // Copies the halo slot's current alpha to the card each frame once the pet event has
            // fired.
            MonsterSkillCard.SetAlpha(_petCardHaloImage.a);
        }
    }

    public void Play(bool filp, Sprite card, int monsterIllustIndex, int monsterClass)
    {
        Debug.Log("Play:" + monsterIllustIndex);
        _animationCount++;

        Card.gameObject.SetActive(false);
        MonsterSkillCard.gameObject.SetActive(false);
        FrontSkill.gameObject.SetActive(true);
        BackSkill.gameObject.SetActive(true);
        // The card is prepared hidden, at alpha 0 and inactive, until the front skeleton's events
        // reveal it.
        MonsterSkillCard.SetFrame(monsterClass);
        MonsterSkillCard.SetMonsterIllust(monsterIllustIndex);
        MonsterSkillCard.SetAlpha(0);

        _petCardAlphaUpdate = false;
        _cardPosUpdate = false;

        if(1 == _animationCount && false == _setDelegate)
        {
            BackSkill.UpdateLocal += UpdateLocal;
            BackSkill.state.End += EndAnimationDelegate;
            FrontSkill.state.Event += EventFrontAnimation;
            _setDelegate = true;
        }

        // When filp is false, the card's x scale is negated: a base scale of (1, 1, 1) becomes
        // (-1, 1, 1).
        FrontSkill.skeleton.flipX = filp;
        BackSkill.skeleton.flipX = filp;
        FrontSkill.state.SetAnimation(0, Animation.skillAttack.ToString(), false);
        BackSkill.state.SetAnimation(0, Animation.skillAttack.ToString(), false);

        Vector3 scale = _cardBaseScale;
        // A null card keeps the sprite from the previous play.
        if(null != card)
        {
            Card.sprite = card;
        }

        if(false == filp)
        {
            scale.x *= -1;
        }
        Card.transform.localScale = scale;

        SkillCrossEffect.SetActive(true);
    }

    public void EventFrontAnimation(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // Events are matched by comparing the event's string form with the enum names.
        if (e.ToString() == Event.skillBegin.ToString()) 
        {
            _cardPosUpdate = true;
            Card.gameObject.SetActive(true);
            MonsterSkillCard.gameObject.SetActive(true);
        }
        else if (e.ToString() == Event.skill.ToString())
        {
            StageInfoManager.StageType stageType = StageInfoManager.Instance.CurrentStageType;

            // Only in the Tutorial_1 stage, the skill event sets Slow, so DirectionSkillAttack
            // must be assigned there.
            if( StageInfoManager.StageType.Tutorial_1 == stageType )
            {
            	DirectionSkillAttack.Slow = true;
				return;
			}
        }
        else if(e.ToString() == Event.pet.ToString())
        {
            Debug.Log("EventFrontAnimation:" + Event.pet.ToString());
            _petCardAlphaUpdate = true;
            // Places the monster card once at the pet bone's world position, at z 0.
            MonsterSkillCard.transform.position = new Vector3(_monsterBone.WorldX, _monsterBone.WorldY, 0);            
        }
    }

    public void EndAnimationDelegate(Spine.AnimationState state, int trackIndex)
    {
        // Only the end of skillAttack counts, matched by the state's string form.
        if (Animation.skillAttack.ToString() == state.ToString())
        {
            _animationCount--;
            Debug.Log("_animationCount:" + _animationCount);

            // SkillCrossEffect is hidden only when a listener is attached.
            if(null != EndAnimation)
            {
                SkillCrossEffect.SetActive(false);
                EndAnimation(_animationCount);
            }

            // Zero or below ends the presentation and resets the count.
            if (0 >= _animationCount)
            {
                Disable();
            }
        }
    }

    /// <summary>
    /// Resets the count and hides the card and skeletons; SkillCrossEffect keeps its current state
    /// here.
    /// </summary>
    public void Disable()
    {
        _animationCount = 0;
        Card.gameObject.SetActive(false);
        MonsterSkillCard.gameObject.SetActive(false);
        FrontSkill.gameObject.SetActive(false);
        BackSkill.gameObject.SetActive(false);
    }
}
