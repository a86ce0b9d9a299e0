/*
 * Declares an empty BaseData subtype with only a parameterless constructor.
 */
using JsonFx.Json;

public class SkillData : BaseData
{
    public SkillData() : base() { }
}
