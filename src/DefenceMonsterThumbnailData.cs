/// <summary>
/// Pairs a thumbnail with the party slot index it is meant for.
/// </summary>
public class DefenceMonsterThumbnailData
{
	public MonsterThumbnail monsterThumbnail;

	public int slot;
}
