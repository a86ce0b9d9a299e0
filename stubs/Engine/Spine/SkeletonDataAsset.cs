// Stand-in for spine-unity 2.x (SkeletonDataAsset): a blank skeleton data asset; its AnimationStateData takes defaultMix when first built.
using Spine;

public class SkeletonDataAsset : UnityEngine.Object
{
	public float defaultMix;
	SkeletonData skeletonData;
	AnimationStateData stateData;

	public AnimationStateData GetAnimationStateData()
	{
		GetSkeletonData();
		return stateData;
	}

	internal SkeletonData GetSkeletonData()
	{
		if (skeletonData == null)
		{
			skeletonData = new SkeletonData();
			stateData = new AnimationStateData();
			stateData.DefaultMix = defaultMix;
		}
		return skeletonData;
	}
}
