

/// <summary>
/// 스테이지 난이도 (비트연산 방식).
/// </summary>
public enum Type_StageDifficultyLevel
{
	/// <summary>
	/// Each level is its own bit, so several levels fit in one value, e.g. Easy | Hard is 10; the
	/// bit for 1 is unused.
	/// </summary>
	Easy = 2,		// 이지.
	Normal = 4,		// 노말.
	Hard = 8,		// 하드.
	VeryHard = 16,	// 베리하드.

	Max = Normal		// 기본 마지막 값.
}


/// <summary>
/// 스테이지 난이도 레벨 인덱스
/// </summary>
public enum Type_StageDifficultyLevelIndex
{
    /// <summary>
    /// Index n maps to flag 2 to the power n, e.g. index 3 is Hard with flag 8.
    /// </summary>
    Error                                   = 0,

    Easy                                    = 1,         // 이지.
    Normal                                  = 2,         // 노말.
    Hard                                    = 3,         // 하드.
    VeryHard                                = 4,         // 베리하드.

    Max
}
