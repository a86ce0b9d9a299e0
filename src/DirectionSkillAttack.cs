/*
 * Plays skill-attack cut-ins. ActionSkillAttack pauses stage time and starts the card animation a
 * frame later. When the animation reports a count of zero or less, a timed effect with a black
 * background and the SkillShake settings begins. Once SkillAttackEffectTime seconds of unscaled
 * time have passed, stage time resumes, everything is hidden and the root is told the skill attack
 * finished. The highest pet class seen since the last finish is passed to the effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Serializable so entries can be set in the inspector; the array is handed to
/// NewSkillEffect.Action.
/// </summary>
[System.Serializable]
public class SkillShakeInfo {
    public float Start      = 0.5f;
    public float Duration   = 3.0f;
    public float Strength   = 0.5f;
    public int   Vibrato    = 40;
}

public class DirectionSkillAttack : MonoBehaviour
{
    public float SkillAttackEffectTime = 4.0f;

    public NewSkillEffect NewSkillAttackEffect;
    public SkillAttackAnimation SKillAttackAnimation;
    public GameObject BlackBackground;
    public SkillShakeInfo[] SkillShake;
    
    private bool  _skillAttackEffect;
    private float _skillAttackEffectTime;
    private float _deltaTime;
    private bool  _isSlow;
    /// <summary>
    /// Starts true and is only cleared by SetDisableSkillSlow, after which Slow no longer slows the
    /// animation.
    /// </summary>
    private bool  _isForceSlow      = true;

    /// <summary>
    /// Highest PetClass among skill attacks since the effect last finished; reset to 0 when it
    /// ends.
    /// </summary>
    private int   _biggerMonsterClass;

    public bool Slow
    {
        get    { return _isSlow; }
        set    { _isSlow = value; }
    }
    private void Start()
    {
        SKillAttackAnimation.gameObject.SetActive(false);
        NewSkillAttackEffect.gameObject.SetActive(false);

        BlackBackground.gameObject.SetActive(false);

        SKillAttackAnimation.EndAnimation += this.EndAnimationDelegate;
        SKillAttackAnimation.DirectionSkillAttack = this;
        _skillAttackEffectTime = SkillAttackEffectTime;
    }
    private enum Animation
    {
        skillAttack,
    }

    private void Update()
    {
        if(SKillAttackAnimation.gameObject.activeSelf)
        {
            // Slow mode scales the step to 1/10000 of real time, so a 0.016 s frame becomes
            // 0.0000016 s.
            if(_isSlow && _isForceSlow)
                _deltaTime = Time.unscaledDeltaTime * 0.0001f;
            else
                _deltaTime = Time.unscaledDeltaTime;

            SKillAttackAnimation.UpdateAnimation(_deltaTime);
        }

        if(_skillAttackEffect)
        {
            // Counts down in unscaled seconds. The effect ends on the first frame the timer drops
            // below zero, and only once, because the flag is then cleared.
            _skillAttackEffectTime -= Time.unscaledDeltaTime;

            if (0 > _skillAttackEffectTime)
            {
                StageTime.Start();
                SKillAttackAnimation.Disable();

                SKillAttackAnimation.gameObject.SetActive(false);

                NewSkillAttackEffect.Stop(); 
                BlackBackground.gameObject.SetActive(false);

                _biggerMonsterClass = 0;

                transform.root.BroadcastMessage(MessageID.StageMsg.FinishActionSkillAttack.ToString());

                _skillAttackEffect = false;
            }
        }
    }

    private void
    SetDisableSkillSlow()
    {
        _isForceSlow = false;
    }

    public
    void
    EndAnimationDelegate(int count)
    {
        // count comes from SkillAttackAnimation; zero or less restarts the timer and starts the
        // effect.
        if (0 >= count)
        {
            Debug.Log("SkillAttackEffect.Action()");
            _skillAttackEffectTime = SkillAttackEffectTime;
            _skillAttackEffect     = true;

            BlackBackground.gameObject.SetActive(true);
            NewSkillAttackEffect.gameObject.SetActive(true);
            NewSkillAttackEffect.Action(_biggerMonsterClass, SkillShake);
            
            
            transform.root.BroadcastMessage(MessageID.StageMsg.ActionSkillEffectAttack.ToString());
        }
    }
    
    private void
    ActionSkillAttack(SkillDirectionData directionData)
    {
        StageTime.Stop();

        if(_biggerMonsterClass < directionData.PetClass)
            _biggerMonsterClass = directionData.PetClass;

        // A new attack cancels any running effect timer and hides the effect before the animation
        // plays.
        _skillAttackEffect     = false;       

        BlackBackground.gameObject.SetActive(false);
        NewSkillAttackEffect.gameObject.SetActive(false);
        NewSkillAttackEffect.Stop();

        SKillAttackAnimation.gameObject.SetActive(true);

        StartCoroutine(Skill(directionData));
    }

    private IEnumerator
    Skill(SkillDirectionData directionData)
    {
        yield return null;

        _skillAttackEffect     = false;

        Sprite cardSrprite = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.CardIllustration_Skill, directionData.CardIndex.ToString());

        // An odd LinkCount passes true, so 3 gives true and 4 gives false.
        SKillAttackAnimation.Play(1==directionData.LinkCount%2, cardSrprite, directionData.PetIndex, directionData.PetClass);

        Slow = false;
    }
}
