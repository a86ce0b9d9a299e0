// Stand-in for NGUI (UISpriteAnimation): a flipbook that steps through its frames at
// framesPerSecond while playing, and stops after the last frame unless it loops.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	// Atlases are blank here, so every flipbook has this many frames.
	const int FrameCount = 8;

	public int framesPerSecond = 30;
	public bool loop = true;

	bool mActive = true;
	int mIndex;
	float mDelta;

	public bool isPlaying
	{
		get { return mActive; }
	}

	void Update()
	{
		if (!mActive || framesPerSecond <= 0)
		{
			return;
		}
		mDelta += Time.unscaledDeltaTime;
		float rate = 1f / framesPerSecond;
		while (mActive && mDelta >= rate)
		{
			mDelta -= rate;
			if (++mIndex >= FrameCount)
			{
				mIndex = 0;
				mActive = loop;
			}
		}
	}

	public void Play()
	{
		mActive = true;
	}

	public void Pause()
	{
		mActive = false;
	}

	public void ResetToBeginning()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
	}
}
