// Stand-in for NGUI (UITexture): a widget showing a whole texture.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public Texture mainTexture { get; set; }

	public Shader shader { get; set; }

	public override void MakePixelPerfect()
	{
		if (mainTexture != null && mainTexture.width > 0 && mainTexture.height > 0)
		{
			width = mainTexture.width;
			height = mainTexture.height;
		}
	}
}
