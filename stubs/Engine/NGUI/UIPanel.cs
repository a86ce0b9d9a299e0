// Stand-in for NGUI (UIPanel): a panel's alpha, depth and clip offset.
using UnityEngine;

public class UIPanel : UIRect
{
	float mAlpha = 1f;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public int depth { get; set; }

	// Where the clipped view's center sits in the panel's own space; a SpringPanel keeps it in
	// step as it moves the panel.
	public Vector2 clipOffset { get; set; }
}
