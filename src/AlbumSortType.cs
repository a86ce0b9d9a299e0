/// <summary>
/// Album sort keys numbered 0 to 3, with None at 9998 and Error at 9999.
/// </summary>
public enum AlbumSortType
{
	Default = 0,
	Class = 1,
	Attribute = 2,
	Job = 3,
	None = 9998,
	Error = 9999
}
