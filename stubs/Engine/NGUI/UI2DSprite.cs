// Stand-in for NGUI (UI2DSprite): a widget showing a Unity Sprite.
using UnityEngine;

public class UI2DSprite : UIBasicSprite
{
	public Sprite sprite2D { get; set; }

	public override void MakePixelPerfect()
	{
		if (sprite2D != null && sprite2D.rect.width > 0f && sprite2D.rect.height > 0f)
		{
			width = Mathf.RoundToInt(sprite2D.rect.width);
			height = Mathf.RoundToInt(sprite2D.rect.height);
		}
	}
}
