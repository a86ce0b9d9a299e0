/// <summary>
/// Zero is PURCHASED, so an unset value reads as a successful purchase.
/// </summary>
public enum GooglePurchaseState
{
	/// <summary>
	/// The purchase was successful.
	/// </summary>
	PURCHASED = 0,
	/// <summary>
	/// The purchase is now canceled.
	/// </summary>
	CANCELED = 1,
	/// <summary>
	/// The purchase was canceled and refunded.
	/// </summary>
	REFUNDED = 2,
}
