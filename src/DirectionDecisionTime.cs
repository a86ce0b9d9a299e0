/*
 * Runs the stage-time selection sequence: a Spine animation that shows morning, afternoon or night
 * on its sky slot, plus a fever notice when play enters or leaves night. ActionStageTime plays
 * "first" on its first call and "next" afterwards, and it records the chosen time. Spine events
 * then drive the sounds, the sky attachment, the loading broadcasts and the fever check. When
 * "first" or "next" ends, "reset" plays. When "reset" ends, the root is told the sequence
 * finished, and a frame later the objects are hidden and both handlers are removed.
 */
using UnityEngine;
using System.Collections;
using Spine;
using System.Collections.Generic;

public class DirectionDecisionTime : MonoBehaviour
{
    public SkeletonAnimation DecisionTimeAnimation;
    public SkeletonAnimation FeverNoticeAnimation;
    public GameObject        StageTimeDirectionCamera;

    private enum Animation
    {
        first,
        next,
        reset,
        feverStart,
        feverFinished,
    }

    private enum Event
    {
        loading,
        feverCheck,
        time,
        closed,
    }

    private enum SlotName
    {
        Sky,
    }

    private enum AttachmentName
    {
        Evening,
        Lunch,
        Morning,
    }

    /// <summary>
    /// Time from the latest ActionStageTime call; the time event and the fever check read it.
    /// </summary>
    private Type_StageTime         _selectedTime     = new Type_StageTime();
    /// <summary>
    /// Cleared after the first call, so later calls play "next" and the door sound instead of
    /// "first".
    /// </summary>
    private bool                   _first            = true;
    /// <summary>
    /// Every chosen time in call order; the fever check compares the newest entry with the one
    /// before it.
    /// </summary>
    private List<Type_StageTime>   _stageTimeList    = new List<Type_StageTime>();

    private void
    Start()
    {
        FeverNoticeAnimation.gameObject.SetActive(false);
        DecisionTimeAnimation.gameObject.SetActive(false);

        StageTimeDirectionCamera.SetActive(false);
    }

    private void
    Update()
    {
        // The fever notice is stepped by hand with unscaled time only while it is shown.
        if(FeverNoticeAnimation.gameObject.activeSelf)
            FeverNoticeAnimation.Update(Time.unscaledDeltaTime);
    }

    private void
    ActionStageTime(Type_StageTime time)
    {
        StageTimeDirectionCamera.SetActive(true);

        DecisionTimeAnimation.gameObject.SetActive(true);
        // These subscriptions are removed again in DisibleAnimation once "reset" finishes.
        DecisionTimeAnimation.state.End += EndAnimationDelegate;
        DecisionTimeAnimation.state.Event += this.AnimationEvent;

        if(_first)
        {
            DecisionTimeAnimation.state.SetAnimation(0, Animation.first.ToString() , false);
            _first = false;
        }
        else
        {
            DecisionTimeAnimation.state.SetAnimation(0, Animation.next.ToString() , false);
            Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Fever_door_1);
        }

        _selectedTime = time;
        // The list grows by one on each call and is not cleared in this class.
        _stageTimeList.Add(time);
    }

    public
    void
    EndAnimationDelegate(Spine.AnimationState state, int trackIndex)
    {
        {
            // Animations are told apart by comparing state.ToString() with their names. Ending
            // "first" or "next" chains into "reset" one frame later, and ending "reset" closes the
            // sequence.
            if(state.ToString() == Animation.first.ToString() || state.ToString() == Animation.next.ToString())
            {
                StartCoroutine(NextAnimation());
            }   
            else if(state.ToString() == Animation.reset.ToString())
            {
                transform.root.BroadcastMessage(MessageID.StageMsg.FinishActionStageTime.ToString());

                StartCoroutine(DisibleAnimation());
            }
        }
    }

    public
    void
    EndFeverAnimationDelegate(Spine.AnimationState state, int trackIndex)
    {
        {
            // Hides the notice and restarts the stage time that the fever check stopped.
            if(state.ToString() == Animation.feverStart.ToString() || state.ToString() == Animation.feverFinished.ToString())
            {
                FeverNoticeAnimation.gameObject.SetActive(false);
                StageTime.Start();
            }
        }
    }

    public 
    void 
    AnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e) 
    {
        if(Event.loading.ToString() == e.ToString())
        {
            // For "first" the LoadingStage broadcast is deferred to the closed event through
            // Loading; every other animation broadcasts here.
            if(state.ToString() != Animation.first.ToString())
            {
                transform.root.BroadcastMessage(MessageID.StageMsg.LoadingStage.ToString());
                Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Fever_roulette);
            }
            else
                Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Fever_roulette);
        }
        else if(Event.time.ToString() == e.ToString())
        {
            Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Fever_light);
            // Morning maps to the Morning attachment, Afternoon to Lunch and Night to Evening; any
            // other value leaves the Sky slot unchanged.
            switch(_selectedTime)
            {
            case Type_StageTime.Morning:
                DecisionTimeAnimation.skeleton.SetAttachment(SlotName.Sky.ToString(), AttachmentName.Morning.ToString());
                break;

            case Type_StageTime.Afternoon:
                DecisionTimeAnimation.skeleton.SetAttachment(SlotName.Sky.ToString(), AttachmentName.Lunch.ToString());
                break;

            case Type_StageTime.Night:
                DecisionTimeAnimation.skeleton.SetAttachment(SlotName.Sky.ToString(), AttachmentName.Evening.ToString());
                break;
            }
        }
        else if(Event.feverCheck.ToString() == e.ToString())
        {
            // The current choice is already appended, so the previous one sits at Count - 2. With
            // a single entry the index is -1 and Morning is assumed; for example, a list of
            // [Night] compares Night with Morning and starts fever.
            int  beforeIndex    = _stageTimeList.Count - 2;
            Type_StageTime _beforeStageTime = new Type_StageTime();

            if(beforeIndex >= 0)
                _beforeStageTime = _stageTimeList[beforeIndex];
            else
                _beforeStageTime = Type_StageTime.Morning;

            switch(_selectedTime)
            {
            case Type_StageTime.Morning:
            case Type_StageTime.Afternoon:
                // Leaving night (previous Night, current Morning or Afternoon) pauses stage time
                // and plays "feverFinished" until its end handler resumes it.
                if(_beforeStageTime == Type_StageTime.Night)
                {
                    StageTime.Stop();
                    FeverNoticeAnimation.gameObject.SetActive(true);
                    FeverNoticeAnimation.state.End += this.EndFeverAnimationDelegate;
                    FeverNoticeAnimation.state.SetAnimation(0, Animation.feverFinished.ToString() , false);
                    Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Fever_end);
                }
                break;
                
            case Type_StageTime.Night:
                // Entering night from any other time plays "feverStart"; Night after Night shows
                // no notice.
                if(_beforeStageTime != Type_StageTime.Night)
                {
                    StageTime.Stop();
                    FeverNoticeAnimation.gameObject.SetActive(true);
                    FeverNoticeAnimation.state.End += this.EndFeverAnimationDelegate;
                    FeverNoticeAnimation.state.SetAnimation(0, Animation.feverStart.ToString() , false);
                    Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Fever_start);
                }
                break;
            }
        }
        else if(Event.closed.ToString() == e.ToString())
        {
            Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Fever_door_2);

            // Only "first" broadcasts LoadingStage here, one frame later, because other animations
            // already did so at the loading event.
            if(state.ToString() == Animation.first.ToString())
                StartCoroutine(Loading());
        }
    }

    private IEnumerator
    NextAnimation()
    {
        yield return null;

        // Starts "reset" a frame after the end callback rather than from inside it.
        DecisionTimeAnimation.state.SetAnimation(0, Animation.reset.ToString(), false);

        yield return null;
    }

    private IEnumerator
    Loading()
    {
        yield return null;

        transform.root.BroadcastMessage(MessageID.StageMsg.LoadingStage.ToString());
    }

    private IEnumerator
    DisibleAnimation()
    {
        yield return null;

        DecisionTimeAnimation.gameObject.SetActive(false);
        StageTimeDirectionCamera.SetActive(false);
        
        // Pairs with the subscriptions made in ActionStageTime, so a finished sequence leaves no
        // handlers attached.
        DecisionTimeAnimation.state.End   -= this.EndAnimationDelegate;
        DecisionTimeAnimation.state.Event -= this.AnimationEvent;
    }
}
