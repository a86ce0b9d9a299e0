/*
 * Shows one skill effect as sprites: an element or job symbol plus a stack number.
 * SetSkillEffectInfo picks the sprites from the public sprite arrays by effect type. Effect types
 * outside the wind and mastery groups leave all three renderers unchanged.
 */
using UnityEngine;

public class SkillEffectIcon : MonoBehaviour
{
    public Sprite[] AttributeList;
    public Sprite[] JobList;
    public Sprite[] NumberList;
    public SpriteRenderer Attribute;
    public SpriteRenderer Job;
    public SpriteRenderer Number;

    public void SetSkillEffectInfo(SkillEffectInfo skilleffectInfo)
    {
        switch (skilleffectInfo.SkillEffectType)
        {
            case Type_SkillEffect.TheWindOfSpirits_Fire:
            case Type_SkillEffect.TheWindOfSpirits_Water:
            case Type_SkillEffect.TheWindOfSpirits_Wind:
            case Type_SkillEffect.TheWindOfSpirits_Light:
            case Type_SkillEffect.TheWindOfSpirits_Dark:
                // The code expects AttributeList in the order Fire, Water, Wind, Light, Dark at
                // indexes 0 to 4; Fire keeps the default 0.
                int attributeindex = 0;
                switch (skilleffectInfo.SkillEffectType)
                {
                    case Type_SkillEffect.TheWindOfSpirits_Water:
                        attributeindex = 1;
                        break;
                    case Type_SkillEffect.TheWindOfSpirits_Wind:
                        attributeindex = 2;
                        break;
                    case Type_SkillEffect.TheWindOfSpirits_Light:
                        attributeindex = 3;
                        break;
                    case Type_SkillEffect.TheWindOfSpirits_Dark:
                        attributeindex = 4;
                        break;
                }

                Attribute.sprite = AttributeList[attributeindex];
                // Count indexes NumberList directly, so the array needs an entry for every Count
                // up to MaxCount; Count 3, for example, uses NumberList[3].
                Number.sprite = NumberList[skilleffectInfo.Count];
                break;
            case Type_SkillEffect.MagicMastery:
                // Magic mastery shows only the number and leaves the Attribute and Job sprites as
                // they are.
                Number.sprite = NumberList[skilleffectInfo.Count];
                break;
            case Type_SkillEffect.WeaponMastery_Stab:
            case Type_SkillEffect.WeaponMastery_Strike:
            case Type_SkillEffect.WeaponMastery_Slash:
                // The code expects JobList in the order Stab, Strike, Slash at indexes 0 to 2;
                // Stab keeps the default 0.
                int jobIndex = 0;
                switch (skilleffectInfo.SkillEffectType)
                {
                    case Type_SkillEffect.WeaponMastery_Strike:
                        jobIndex = 1;
                        break;
                    case Type_SkillEffect.WeaponMastery_Slash:
                        jobIndex = 2;
                        break;
                }

                Job.sprite = JobList[jobIndex];
                Number.sprite = NumberList[skilleffectInfo.Count];
                break;
        }
    }
}
