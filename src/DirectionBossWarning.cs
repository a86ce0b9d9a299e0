/*
 * Plays a one-shot boss-warning Spine animation with its particles, then resumes stage time and
 * broadcasts that the warning finished. ActionBossWarning shows the objects, stops StageTime,
 * subscribes to the animation's End event and starts the animation. While the skeleton is shown,
 * Update advances it and every child particle system with unscaled delta time.
 * EndAnimationDelegate restarts stage time and hides everything a frame later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;

public class DirectionBossWarning : MonoBehaviour
{
    public GameObject        WarningParticle;
    public SkeletonAnimation SkeletonAnimation;
    public GameObject        StageTimeDirectionCamera;
    
    private enum Animation
    {
        bossWarning,
    }

    private void
    Start()
    {
        WarningParticle.SetActive(false);
        SkeletonAnimation.gameObject.SetActive(false);

        StageTimeDirectionCamera.SetActive(false);
    }

    private void
    ActionBossWarning()
    {
        WarningParticle.SetActive(true);
        SkeletonAnimation.gameObject.SetActive(true);

        SkeletonAnimation.state.End += EndAnimationDelegate;
        StageTimeDirectionCamera.SetActive(true);
        StageTime.Stop();
        SkeletonAnimation.state.SetAnimation(0, Animation.bossWarning.ToString(), false);
    }

    private void
    Update()
    {
        if(SkeletonAnimation.gameObject.activeSelf)
        {
            // Advanced by hand with unscaled time, so the animation and particles move regardless
            // of time scale.
            SkeletonAnimation.Update(Time.unscaledDeltaTime);
            for(int i = 0; i < WarningParticle.transform.childCount; ++i)
            {
                WarningParticle.transform.GetChild(i).GetComponent<ParticleSystem>().Simulate(Time.unscaledDeltaTime, true, false);
            }
        }
    }

    public
    void
    EndAnimationDelegate(Spine.AnimationState state, int trackIndex)
    {
        // Only an end whose state string matches the animation name finishes the warning; other
        // ends are ignored.
        if (Animation.bossWarning.ToString() == state.ToString())
        {
            StageTime.Start();
            transform.root.BroadcastMessage(MessageID.StageMsg.FinishActionBossWarning.ToString());

            StartCoroutine(DisibleAnimation());
        }
    }

    private IEnumerator
    DisibleAnimation()
    {
        // Hiding waits one frame, so deactivation happens after the Spine End callback has
        // returned.
        yield return null;

        WarningParticle.SetActive(false);
        SkeletonAnimation.gameObject.SetActive(false);

        StageTimeDirectionCamera.SetActive(false);
    }
}
