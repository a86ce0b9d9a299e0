// Stand-in for UniWebView 2 (UniWebViewHelper): the screen size the web view is laid out in.
using UnityEngine;

public class UniWebViewHelper
{
	public static int screenHeight
	{
		get { return Screen.height; }
	}

	public static int screenWidth
	{
		get { return Screen.width; }
	}
}
