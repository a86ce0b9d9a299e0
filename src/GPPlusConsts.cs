/// <summary>
/// Board time spans counting down from ALL_TIME at 2 to TODAY at 0, plus collection scopes.
/// </summary>
public enum GPBoardTimeSpan
{
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0
}

public enum GPCollectionType
{
	GLOBAL = 0,
	FRIENDS = 1
}
