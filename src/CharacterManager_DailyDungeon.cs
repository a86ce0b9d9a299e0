/// <summary>
/// Daily dungeon stages use the normal character manager's behaviour unchanged.
/// </summary>
public class CharacterManager_DailyDungeon : CharacterManager_Normal
{

}
