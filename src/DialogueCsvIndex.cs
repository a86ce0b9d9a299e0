/// <summary>
/// Zero-based indexes named after dialogue CSV fields, from No at 0 through FUNCTION at 11.
/// </summary>
public enum DialogueCsvIndex
{
	No,
	NAME,
	ID,
	BGID,
	TEXT,
	SCREEN,
	OUTPUT,
	EFFECT,
	GESTURE,
	EXPRESSION,
	EMOTION,
	FUNCTION
}
