

/// <summary>
/// 길드 시설 종류.
/// </summary>
public enum Type_GuildFacility
{
    Error,
    Altar,              // 제단.
    Clinic,             // 진료소.
    Gym,                // 체육관.
    Canteen,            // 식당.

    Max,
}

/// <summary>
/// Same facilities as Type_GuildFacility but counted from 0: Altar is 0 here and 1 there.
/// </summary>
public enum GuildFacility {
	Altar,				// 제단.
    Clinic,				// 진료소.
    Gym,				// 체육관.
    Canteen,			// 식당.
}
