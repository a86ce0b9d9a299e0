/// <summary>
/// Shared string keys for stage data, PlayerPrefs settings and monster resources.
/// </summary>
public class StringConst
{
    //유저 관련 스트링 상수
    public static readonly string User_CharacterName = "Poya";

    //스테이지 관련 스트링 상수
    public static readonly string StageData_CardSummonCost = "CardSummonCost";
    public static readonly string StageData_PotentialUpgrade = "PotentialUpgrade";
    public static readonly string StageData_SkinDamageRate = "SkinDamageRate";

    //환경설정 관련 스트링 상수
    public static readonly string PlayerPrefs_Game_BGM = "Game_BGM";
    public static readonly string PlayerPrefs_Game_Effect = "Game_Effect";

    //몬스터 리소스 관련 스트링 상수
    public static readonly string MonsterItemFrame = "thumbnail";
    public static readonly string MonsterIcon_Large = "monster_large";
    public static readonly string MonsterIcon_Medium = "monster_medium";

    //이것두 몬스터 관련
    public static string _currentQuest = "CurrentQuest";
    /// <summary>
    /// Appending the user id gives each account its own stored current-quest entry.
    /// </summary>
    public static string CurrentQuest
    {
        get
        {
            return _currentQuest + Singleton<UserManager>.Instance.UserId;
        }
    }
}
