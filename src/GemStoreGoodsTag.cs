

/// <summary>
/// New Hot 태그.
/// </summary>
public enum GemStoreGoodsTag {
	/// <summary>
	/// 없음.
	/// </summary>
	None,
	/// <summary>
	/// New
	/// </summary>
	NewTag,
	/// <summary>
	/// Hot
	/// </summary>
	HotTag
}
