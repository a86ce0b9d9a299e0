/// <summary>
/// Upgrade stone tiers, ordered from None (0) through Normal and Advanced to Premium (3).
/// </summary>
public enum Type_UpgradeStone
{
	None,
	Normal,
	Advanced,
	Premium,
}
