// Stand-in for NGUI (UILabel): a text widget; its text, outline effect and effect color.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
		Outline8,
	}

	string mText = "";

	// A null text is held as an empty one.
	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public Effect effectStyle { get; set; }

	public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 1f);
}
