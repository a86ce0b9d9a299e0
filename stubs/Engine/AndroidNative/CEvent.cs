// Stand-in for Stan's Assets (UnionAssets.FLE.CEvent): the event type that src's vendored FLE_Data.cs delegate takes; nothing raises one.
namespace UnionAssets.FLE
{
	public class CEvent
	{
	}
}
