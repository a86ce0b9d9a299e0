// Stand-in for NGUI (UISprite): a sprite named in an atlas.
public class UISprite : UIBasicSprite
{
	public UIAtlas atlas { get; set; }

	public string spriteName { get; set; }
}
