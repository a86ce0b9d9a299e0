/// <summary>
/// Album print filters: All is 0 and Use is 1, while the remaining members sit at 9996 to 10000.
/// </summary>
public enum AlbumPrintType{
	All =0,
	Use = 1,
	UseAndStored = 9996,
	Stored = 9997,
	Leader = 9998,
	CantFind = 9999,
	Founded = 10000
	}
