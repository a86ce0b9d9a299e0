/// <summary>
/// Plain property bag holding an attack value, card and pet indices, pet class and size, and a link
/// count.
/// </summary>
public class SkillDirectionData
{
    public int Attack
    {
        get;
        set;
    }
    public int CardIndex
    {
        get;
        set;
    }
    public int PetIndex
    {
        get;
        set;
    }
    public int PetClass
    {
        get;
        set;
    }    
    public Type_MonsterSize PetSizeType
    {
        get;
        set;
    }
    public int LinkCount
    {
        get;
        set;
    }
}
