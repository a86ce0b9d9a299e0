/// <summary>
/// Times of day that lie between Error (0) and Max (4), which comes after Night.
/// </summary>
public enum Type_StageTime
{
	Error,
	Morning,
	Afternoon,
	Night,
	Max,
}
