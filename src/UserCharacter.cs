/*
 * The player's character. Setting UserData registers its wait, run, summon and hit states, sets
 * Hp, and adds a skill effect controller. Damage subtracts the attack, updates the HP bar by
 * broadcast, and reports UserDied at zero. It then plays the hit animation before going back to
 * run or wait, based on the last non-hit animation that PlayAnimation recorded. ContinueStage
 * refills Hp with a tween and hides the HP bar one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;
using DG.Tweening;

public class UserCharacter : BaseCharacter
{
    private UserData _userData;
    private SkillEffectController _skillEffectController;
    private string _lastAnimationName;

    public UserData UserData
    {
        get
        {
            return _userData;
        }
        set
        {
            _userData = value;

            AddState(BaseCharacter.State.Wait, gameObject.AddComponent<UserWaitState>());
            AddState(BaseCharacter.State.Run, gameObject.AddComponent<UserRunState>());
            AddState(BaseCharacter.State.Summon, gameObject.AddComponent<UserSummonState>());
            AddState(BaseCharacter.State.Hit, gameObject.AddComponent<UserHitState>());

            Hp = _userData.Hp;
            MaxHp = _userData.Hp;

            _skillEffectController = gameObject.AddComponent<SkillEffectController>();
            _skillEffectController.InitSkillIcon(new Vector3(0.3f, 2.2f, -0.01f));
        }
    }

    /// <summary>
    /// The damage point is 0.5 to the left of the character when FlipX is set and 0.5 to the right
    /// otherwise.
    /// </summary>
    public override Vector3 DamagePoint
    {
        get
        {
            _damagePoint = transform.position;
            if (FlipX)
            {
                _damagePoint.x -= 0.5f;
            }
            else
            {
                _damagePoint.x += 0.5f;
            }
            return _damagePoint;
        }
    }

    /// <summary>
    /// Summon requests are ignored while the character is running.
    /// </summary>
    public void Summon()
    {
        if (CurrentState != BaseCharacter.State.Run)
        {
            ChangeState(BaseCharacter.State.Summon);
        }
    }

    /// <summary>
    /// Restores full Hp from UserData, which must already be set.
    /// </summary>
    public override void Reset()
    {
        Hp = _userData.Hp;
        MaxHp = _userData.Hp;
    }

    protected override void StartImpl()
    {
        ChangeState(BaseCharacter.State.Wait);
    }

    protected override void UpdateImpl()
    {
    }

    public override void Damage(BaseCharacter attacker, int attackPoint, Type_Attribute attackerAttribute, string effectName)
    {
        // Damage to a character already at zero Hp is ignored entirely, so UserDied is broadcast
        // only once.
        if (0 >= Hp)
        {
            return;
        }

        ShowDamgeLabel(attackPoint, true, false, false);

        var damageEffectPos = EffectPoint;
        damageEffectPos.z -= 0.05f;
        // Jitters the effect up to 0.2 units each way in x, and in y around a point 0.7 above the
        // effect point. Example: a roll of 0.1 in y gives 0.1 - 0.2 + 0.7 = 0.6 above.
        damageEffectPos.x += UnityEngine.Random.Range(0f, 0.4f) - 0.2f;
        damageEffectPos.y += UnityEngine.Random.Range(0f, 0.4f) - 0.2f + 0.7f;
        ShowDamgeEffect(effectName, damageEffectPos);

        Hp -= attackPoint;
        transform.root.BroadcastMessage(MessageID.StageMsg.SetMainCharacterHpBar.ToString(), this);

        if (0 >= Hp)
        {
            Hp = 0;
            transform.root.BroadcastMessage(MessageID.StageMsg.UserDied.ToString());
        }

        // Hit plays once, then a looping Run is queued if the character was running, otherwise a
        // looping Wait.
        if (BaseCharacter.Animation.Run.ToString() == _lastAnimationName)
        {
            PlayAnimation(BaseCharacter.Animation.Hit, false);
            AddAnimation(BaseCharacter.Animation.Run.ToString(), true);
        }
        else
        {
            PlayAnimation(BaseCharacter.Animation.Hit, false);
            AddAnimation(BaseCharacter.Animation.Wait.ToString(), true);
        }

        BlinkPlay();
    }

    public override void PlayAnimation(BaseCharacter.Animation animation, bool loop)
    {
        // Records the last non-hit animation so Damage knows what to resume.
        if (BaseCharacter.Animation.Hit != animation)
        {
            _lastAnimationName = animation.ToString();
        }
        base.PlayAnimation(animation.ToString(), loop);
    }

    public override float GetMoveSpeed()
    {
        return _userData.MoveSpeed;
    }

    /// <summary>
    /// Plays effect_098 at this character's effect point when a monster dies.
    /// </summary>
    private void MonsterDied(BaseCharacter monster)
    {
        var damageEffectPos = EffectPoint;
        damageEffectPos.z -= 0.05f;
        ShowDamgeEffect(BaseCharacter.Effect.effect_098.ToString(), damageEffectPos);
    }

    private void ContinueStage()
    {
        // Tweens Hp from 0 to MaxHp over 1.5 seconds through UpdateHp. FinishUpdateHp then sets
        // MaxHp exactly, since each step is truncated to an int.
        DOTween.To((value) => UpdateHp(value), 0f, MaxHp, 1.5f).OnComplete(FinishUpdateHp);
    }

    private void UpdateHp(float value)
    {
        Hp = (int)value;
    }

    private void FinishUpdateHp()
    {
        Hp = MaxHp;
        StartCoroutine(DisableHpBar());
    }

    /// <summary>
    /// Waits one second after the refill before broadcasting DisableMainCharacterHpBar.
    /// </summary>
    private IEnumerator DisableHpBar()
    {
        yield return new WaitForSeconds(1f);
        transform.root.BroadcastMessage(MessageID.StageMsg.DisableMainCharacterHpBar.ToString());
    }
}
