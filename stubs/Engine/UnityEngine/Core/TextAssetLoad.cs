// Stand-in for Unity's text asset import: a file under Resources/ read as a TextAsset.
using System.IO;

namespace UnityEngine
{
	public partial class TextAsset
	{
		internal static TextAsset FromFile(string file)
		{
			TextAsset asset = new TextAsset();
			asset.name = Path.GetFileNameWithoutExtension(file);
			asset.bytes = File.ReadAllBytes(file);
			return asset;
		}
	}
}
