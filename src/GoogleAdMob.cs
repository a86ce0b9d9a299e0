/// <summary>
/// In-app resolution outcomes numbered from zero, and banner sizes numbered from one.
/// </summary>
public enum GADInAppResolution 
{
	RESOLUTION_SUCCESS,
	RESOLUTION_FAILURE,
	RESOLUTION_INVALID_PRODUCT,
	RESOLUTION_CANCELLED
}


public enum GADBannerSize 
{
	BANNER = 1,
	SMART_BANNER = 2,
	FULL_BANNER = 3,
	LEADERBOARD = 4,
	MEDIUM_RECTANGLE = 5
}
