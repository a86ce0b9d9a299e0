// Stand-in for NGUI (UIWidget): a widget's color, alpha, depth and size, held as set.
using System;
using UnityEngine;

public class UIWidget : UIRect
{
	Color mColor = Color.white;

	// Nothing is batched for drawing here, so no widget is given a draw call.
	[NonSerialized]
	public UIDrawCall drawCall;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = Mathf.Clamp01(value); }
	}

	public int depth { get; set; }

	public int width { get; set; } = 100;

	public int height { get; set; } = 100;

	// Sizes the widget to its art; widgets without art of their own keep their size.
	public virtual void MakePixelPerfect()
	{
	}
}
