// Stand-in for spine-unity 2.x (SkeletonRenderer): holds the skeleton built from its SkeletonDataAsset; nothing is drawn.
using Spine;
using UnityEngine;

public class SkeletonRenderer : MonoBehaviour
{
	// No prefab carries a data asset here, so each renderer starts with a blank one (a prefab's is shared by its copies).
	public SkeletonDataAsset skeletonDataAsset = new SkeletonDataAsset();
	Skeleton builtSkeleton;

	// Built on first use, so scripts that read it before this component's Awake find it as they would in the editor.
	public Skeleton skeleton
	{
		get
		{
			if (builtSkeleton == null)
			{
				builtSkeleton = new Skeleton(skeletonDataAsset.GetSkeletonData());
			}
			return builtSkeleton;
		}
	}

	public virtual void LateUpdate()
	{
	}
}
