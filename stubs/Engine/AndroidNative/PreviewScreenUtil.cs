// Stand-in for Stan's Assets (PreviewScreenUtil): with no meshes to measure, an object's bounds are its position and scale as a unit square.
using UnityEngine;

public class PreviewScreenUtil
{
	public static Rect getObjectBounds(GameObject go)
	{
		Vector3 position = go.transform.position;
		Vector3 scale = go.transform.localScale;
		return new Rect(position.x - scale.x / 2f, position.y - scale.y / 2f, scale.x, scale.y);
	}
}
