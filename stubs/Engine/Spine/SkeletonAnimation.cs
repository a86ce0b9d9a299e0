// Stand-in for spine-unity 2.x (SkeletonAnimation): advances its AnimationState each frame by Time.deltaTime * timeScale (unscaled when unscaledTime).
using UnityEngine;

public class SkeletonAnimation : SkeletonRenderer, ISkeletonAnimation
{
	public float timeScale = 1f;
	public bool unscaledTime;
	Spine.AnimationState builtState;

	public event UpdateBonesDelegate UpdateLocal;

	public event UpdateBonesDelegate UpdateWorld;

	public event UpdateBonesDelegate UpdateComplete;

	public Spine.AnimationState state
	{
		get
		{
			if (builtState == null)
			{
				builtState = new Spine.AnimationState(skeletonDataAsset.GetAnimationStateData());
			}
			return builtState;
		}
	}

	public virtual void Update()
	{
		Update(unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
	}

	public virtual void Update(float deltaTime)
	{
		// spine-unity also applies the state to the skeleton and updates its world transform
		// between these events; this stub only advances the state.
		state.Update(deltaTime * timeScale);
		if (UpdateLocal != null)
		{
			UpdateLocal(this);
		}
		if (UpdateWorld != null)
		{
			UpdateWorld(this);
		}
		if (UpdateComplete != null)
		{
			UpdateComplete(this);
		}
	}
}
