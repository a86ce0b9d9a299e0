// Stand-in for UnityEngine.RectTransform (uGUI layout): a rectangle sized from its parent's edges.
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public enum Edge
		{
			Left = 0,
			Right = 1,
			Top = 2,
			Bottom = 3
		}

		public Rect rect { get; internal set; }

		public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
		{
			Rect r = rect;
			if (edge == Edge.Left || edge == Edge.Right)
			{
				r.width = size;
			}
			else
			{
				r.height = size;
			}
			rect = r;
		}
	}
}
