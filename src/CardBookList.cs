/// <summary>
/// One card book entry with its level and ultimate count.
/// </summary>
public class CardBookList {
    public int Index;
    public int Level; // 도감 레벨
	public int UltimateCount;
}
