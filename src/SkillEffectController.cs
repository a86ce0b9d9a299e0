/*
 * Tracks the skill effects stacked on one character and decides which of them take effect on it.
 * AddSkillEffect first merges a new effect into the record kept for its type. It then decides from
 * the kind of character component on the same object whether the effect applies. An applied effect
 * is broadcast as ApplySkillEffect and shown through the SkillEffectIconController that
 * InitSkillIcon creates, so InitSkillIcon must run before any effect applies and before
 * ResetSkill. Update counts down the blessing and curse timers and broadcasts StopSKillEffect from
 * the root when each one runs out.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillEffectController : MonoBehaviour
{
    /// <summary>
    /// Read here only to decide whether an element-bound wind effect applies to a card.
    /// </summary>
    public Type_Attribute AttributeType;
    /// <summary>
    /// Read here only to decide whether a weapon or magic mastery effect applies to a card.
    /// </summary>
    public Type_Job JobType;
    private SkillEffectIconController _skillEffectIconController;
    /// <summary>
    /// Length of the blessing timer in seconds; each apply restarts the timer at this value.
    /// </summary>
    private float _mpDropBonusTime = 30f;
    /// <summary>
    /// Counts down in Update; a positive value means the blessing is still running.
    /// </summary>
    private float _mpDropBonusCheckTime;
    /// <summary>
    /// Curse timer, started from the curse's Value1 and counted down in Update.
    /// </summary>
    private float _stunCheckTime;
    /// <summary>
    /// One record per effect type. Later adds of the same type stack into this record instead of
    /// adding a new one.
    /// </summary>
    private Dictionary<Type_SkillEffect, SkillEffectInfo> _appliedSkill = new Dictionary<Type_SkillEffect, SkillEffectInfo>();

    // Update is called once per frame
    void Update()
    {
        // The timer is decremented only while it is positive, so it fires once per apply. Example:
        // with 0.01 s left and a 0.016 s frame, it becomes -0.006, the broadcast fires, and later
        // frames skip it.
        if (0f < _mpDropBonusCheckTime)
        {
            if (0f >= (_mpDropBonusCheckTime -= Time.deltaTime))
            {
                // BroadcastMessage from the root reaches every component under it by method name.
                // That includes this object's SkillEffectIconController.StopSKillEffect, which
                // removes the icon.
                transform.root.BroadcastMessage(MessageID.StageMsg.StopSKillEffect.ToString(), Type_SkillEffect.TheFairysBlessing);
            }
        }

        if (0f < _stunCheckTime)
        {
            if (0f >= (_stunCheckTime -= Time.deltaTime))
            {
                transform.root.BroadcastMessage(MessageID.StageMsg.StopSKillEffect.ToString(), Type_SkillEffect.CurseOfMisfortune);
            }
        }
    }

    public void AddSkillEffect(SkillEffectInfo newSkillEffectInfo)
    {
        bool apply = false;
        bool counting = false;

        SkillEffectInfo skillEffectInfo = null;
        // An existing record of the same type is updated in place; the incoming info is only read.
        if (_appliedSkill.TryGetValue(newSkillEffectInfo.SkillEffectType, out skillEffectInfo))
        {
            // Each repeat add raises Count by one, whatever Count the incoming info carries.
            skillEffectInfo.Count += 1;
            // Stacking past MaxCount clamps Count and, except for blessing and curse, sets counting,
            // which skips the apply step: no broadcast and no icon refresh. Blessing and curse still
            // apply so their timers restart. Example: with MaxCount 3, a fourth add leaves
            // Count 3 and Value1 unchanged.
            if (skillEffectInfo.MaxCount < skillEffectInfo.Count)
            {
                skillEffectInfo.Count = skillEffectInfo.MaxCount;
                counting = (Type_SkillEffect.TheFairysBlessing != skillEffectInfo.SkillEffectType
                    && Type_SkillEffect.CurseOfMisfortune != skillEffectInfo.SkillEffectType);
            }
            else
            {
                // Under the cap, Value1 is merged by effect type: replaced, kept at the larger
                // value, or multiplied. Types not listed keep their old Value1.
                switch (skillEffectInfo.SkillEffectType)
                {
                    case Type_SkillEffect.SoulDriver:
                    case Type_SkillEffect.CurseOfMisfortune:
                    case Type_SkillEffect.TheFairysBlessing:
                    case Type_SkillEffect.TheGraceOfSpirits:
                        // The newest value replaces the old one, so a repeated curse restarts its
                        // timer with the new duration.
                        skillEffectInfo.Value1 = newSkillEffectInfo.Value1;
                        break;
                    case Type_SkillEffect.WeaponBreak:
                        // Keeps the stronger break. Example: an existing 0.2 with a new 0.1 stays
                        // 0.2.
                        if (skillEffectInfo.Value1 < newSkillEffectInfo.Value1)
                        {
                            skillEffectInfo.Value1 = newSkillEffectInfo.Value1;
                        }

                        break;
                    case Type_SkillEffect.TheWindOfSpirits_Fire:
                    case Type_SkillEffect.TheWindOfSpirits_Water:
                    case Type_SkillEffect.TheWindOfSpirits_Wind:
                    case Type_SkillEffect.TheWindOfSpirits_Light:
                    case Type_SkillEffect.TheWindOfSpirits_Dark:
                    case Type_SkillEffect.MagicMastery:
                    case Type_SkillEffect.WeaponMastery_Stab:
                    case Type_SkillEffect.WeaponMastery_Strike:
                    case Type_SkillEffect.WeaponMastery_Slash:
                        // Stacks multiplicatively. Example: two adds of 1.1 give a Value1 of 1.21,
                        // with Count one higher than the first add.
                        skillEffectInfo.Value1 *= newSkillEffectInfo.Value1;
                        break;
                }
            }
        }
        else
        {
            // The first add of a type copies the incoming fields into a new record and takes Count
            // from the info instead of incrementing it.
            skillEffectInfo = new SkillEffectInfo();
            skillEffectInfo.SkillEffectType = newSkillEffectInfo.SkillEffectType;
            skillEffectInfo.Count = newSkillEffectInfo.Count;
            skillEffectInfo.MaxCount = newSkillEffectInfo.MaxCount;
            skillEffectInfo.Value1 = newSkillEffectInfo.Value1;
            skillEffectInfo.Value2 = newSkillEffectInfo.Value2;
            skillEffectInfo.ResourceName = newSkillEffectInfo.ResourceName;
            _appliedSkill.Add(skillEffectInfo.SkillEffectType, skillEffectInfo);
        }

        // Whether an effect applies depends on the character component found. Components are
        // checked in the order user, monster, card, and only the first match is used. With none of
        // them, or with a type not listed for that kind of character, nothing is broadcast and no
        // icon is shown.
        if (false == counting)
        {
            if (null != GetComponent<UserCharacter>())
            {
                switch (skillEffectInfo.SkillEffectType)
                {
                    case Type_SkillEffect.TheFairysBlessing:
                        apply = true;
                        break;
                }
            }
            else if (null != GetComponent<MonsterCharacter>())
            {
                switch (skillEffectInfo.SkillEffectType)
                {
                    case Type_SkillEffect.CurseOfMisfortune:
                    case Type_SkillEffect.WeaponBreak:
                        apply = true;
                        break;
                }
            }
            else if (null != GetComponent<CardCharacter>())
            {
                switch (skillEffectInfo.SkillEffectType)
                {
                    case Type_SkillEffect.SoulDriver:
                    case Type_SkillEffect.TheGraceOfSpirits:
                    case Type_SkillEffect.MagicMastery:
                        apply = true;
                        break;
                    case Type_SkillEffect.TheWindOfSpirits_Fire:
                        // Each element-bound wind effect applies only to a card whose
                        // AttributeType matches that element.
                        apply = (AttributeType == Type_Attribute.Fire);
                        break;
                    case Type_SkillEffect.TheWindOfSpirits_Water:
                        apply = (AttributeType == Type_Attribute.Water);
                        break;
                    case Type_SkillEffect.TheWindOfSpirits_Wind:
                        apply = (AttributeType == Type_Attribute.Wind);
                        break;
                    case Type_SkillEffect.TheWindOfSpirits_Light:
                        apply = (AttributeType == Type_Attribute.Light);
                        break;
                    case Type_SkillEffect.TheWindOfSpirits_Dark:
                        apply = (AttributeType == Type_Attribute.Dark);
                        break;
                    case Type_SkillEffect.WeaponMastery_Stab:
                        // Each mastery covers two job types; Stab, for example, applies to Magic
                        // and Pierce jobs.
                        apply = (JobType == Type_Job.Magic || JobType == Type_Job.Pierce);
                        break;
                    case Type_SkillEffect.WeaponMastery_Strike:
                        apply = (JobType == Type_Job.Impact || JobType == Type_Job.Gun);
                        break;
                    case Type_SkillEffect.WeaponMastery_Slash:
                        apply = (JobType == Type_Job.Slash || JobType == Type_Job.Bow);
                        break;
                }
            }
        }

        if (apply)
        {
            switch (skillEffectInfo.SkillEffectType)
            {
                case Type_SkillEffect.TheFairysBlessing:
                    // The blessing timer restarts at 30 seconds on every apply, including an apply
                    // at the cap.
                    _mpDropBonusCheckTime = _mpDropBonusTime;
                    // Blessing and curse are broadcast from the root, so every object under it
                    // receives them. Other effects go only to this object and its children.
                    transform.root.BroadcastMessage(MessageID.StageMsg.ApplySkillEffect.ToString(), skillEffectInfo);
                    break;
                case Type_SkillEffect.CurseOfMisfortune:
                    // For the curse, Value1 is the duration in seconds.
                    _stunCheckTime = skillEffectInfo.Value1;
                    transform.root.BroadcastMessage(MessageID.StageMsg.ApplySkillEffect.ToString(), skillEffectInfo);
                    break;
                default:
                    this.BroadcastMessage(MessageID.StageMsg.ApplySkillEffect.ToString(), skillEffectInfo);
                    break;
            }

            // Adds the icon for a new type or refreshes the existing one. InitSkillIcon must have
            // run first.
            _skillEffectIconController.AddSkillEffectIcon(skillEffectInfo);
        }
    }

    /// <summary>
    /// Each call adds another icon controller component to this object and anchors its icon parent
    /// at the given local position.
    /// </summary>
    public void InitSkillIcon(Vector3 pos)
    {
        _skillEffectIconController = gameObject.AddComponent<SkillEffectIconController>();
        _skillEffectIconController.SetIconPosition(pos);
    }

    /// <summary>
    /// Destroys all icons and drops the stacked records, so the next add of any type starts a fresh
    /// record. The blessing and curse timers keep counting and still broadcast when they run out.
    /// </summary>
    public void ResetSkill()
    {
        _skillEffectIconController.ResetSkill();
        _appliedSkill.Clear();
    }
}
