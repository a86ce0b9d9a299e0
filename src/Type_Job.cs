

public enum Type_Job{
	Error		= 0,	
	/// <summary>
	/// None (1) is a real job meaning any job may use it; Error (0) is not a job.
	/// </summary>
	None 		= 1,	// [무]	모든 직업 사용 가능
	Slash 		= 2,	// [검] 검사
	Pierce 		= 3,	// 창.
	Impact 		= 4,	// 중.
	Bow 		= 5,	// 활
	Gun 		= 6,	// 화.
	Magic 		= 7,	// [법] 마법사.
	Healer 		= 8,	// 힐러(회복사).
	
	Max
}
