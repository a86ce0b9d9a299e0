// Stand-in for UnityEngine.TextAsset: a text file's content as text and bytes.
using System.Text;

namespace UnityEngine
{
	public partial class TextAsset : Object
	{
		byte[] content = new byte[0];

		public string text
		{
			get { return Encoding.UTF8.GetString(content).TrimStart('\uFEFF'); }
			set { content = Encoding.UTF8.GetBytes(value ?? ""); }
		}

		public byte[] bytes
		{
			get { return content; }
			set { content = value ?? new byte[0]; }
		}
	}
}
