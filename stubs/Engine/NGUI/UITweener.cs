// Stand-in for NGUI (UITweener): the base of the Tween* components. While enabled it moves its
// factor from 0 to 1 (or back) over duration seconds after delay, applies the value each frame,
// then turns itself off and calls onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float delay;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;
	bool mForward = true;
	bool mStarted;
	float mDelayLeft;

	public float tweenFactor
	{
		get { return mFactor; }
		set { mFactor = Mathf.Clamp01(value); }
	}

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			return;
		}

		float step = duration > 0f ? delta / duration : 1f;
		mFactor += mForward ? step : -step;
		if (mForward ? mFactor < 1f : mFactor > 0f)
		{
			OnUpdate(mFactor, false);
			return;
		}

		mFactor = Mathf.Clamp01(mFactor);
		OnUpdate(mFactor, true);
		enabled = false;
		foreach (EventDelegate d in new List<EventDelegate>(onFinished))
		{
			d.Execute();
		}
	}

	void OnDisable()
	{
		mStarted = false;
	}

	public void Play(bool forward)
	{
		mForward = forward;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	// Back to the start of the current direction, with the start value applied at once.
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mForward ? 0f : 1f;
		OnUpdate(mFactor, false);
	}

	public void AddOnFinished(EventDelegate.Callback del)
	{
		foreach (EventDelegate d in onFinished)
		{
			if (d.callback == del)
			{
				return;
			}
		}
		onFinished.Add(new EventDelegate(del));
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}
