// Stand-in for UniWebView 2 (UniWebViewEdgeInsets): the margins of the web view in screen pixels.
public class UniWebViewEdgeInsets
{
	public int top;
	public int left;
	public int bottom;
	public int right;

	public UniWebViewEdgeInsets(int top, int left, int bottom, int right)
	{
		this.top = top;
		this.left = left;
		this.bottom = bottom;
		this.right = right;
	}

	public override string ToString()
	{
		return "(" + top + ", " + left + ", " + bottom + ", " + right + ")";
	}
}
