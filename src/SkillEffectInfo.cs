/*
 * Record of one skill effect: its type, stack count and cap, two type-specific values, and the
 * icon prefab name.
 */
using UnityEngine;

public class SkillEffectInfo
{
    public Type_SkillEffect SkillEffectType { get; set; }
    public int Count { get; set; }
    public int MaxCount { get; set; }
    public float Value1 { get; set; }
    public float Value2 { get; set; }
    public string ResourceName { get; set; }
}
