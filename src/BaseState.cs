/*
 * Base MonoBehaviour for one character state, bound to a BaseCharacter through the Character
 * property. Unity's OnEnable and Update forward to the OnEnableImpl and UpdateImpl hooks only
 * after Character is set. Update also skips its hook after StopUpdate until StartUpdate is called.
 * The animation and state-change helpers forward to Character and do nothing while it is null, and
 * the Spine callbacks are empty virtuals for subclasses.
 */
using UnityEngine;
using Spine;

public class BaseState : MonoBehaviour
{
    public BaseCharacter Character { get; set; }

    public CharacterManager CharacterManager
    {
        get
        {
            return Character.CharacterManager;
        }
    }

    private bool _updateStop = false;

    public void StartUpdate()
    {
        _updateStop = false;
    }

    public void StopUpdate()
    {
        _updateStop = true;
    }

    /// <summary>
    /// A state enabled before Character is assigned skips OnEnableImpl; the hook runs only on a
    /// later enable.
    /// </summary>
    void OnEnable()
    {
        if (null != Character)
        {
            OnEnableImpl();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (null != Character && false == _updateStop)
        {
            UpdateImpl();
        }
    }

    protected void AddAnimation(BaseCharacter.Animation animation, bool loop)
    {
        if (null != Character)
        {
            Character.AddAnimation(animation, loop);
        }
    }

    protected void PlayAnimation(BaseCharacter.Animation animation, bool loop)
    {
        if (null != Character)
        {
            Character.PlayAnimation(animation, loop);
        }
    }

    protected void ChangeState(BaseCharacter.State state, bool force = false)
    {
        if (null != Character)
        {
            Character.ChangeState(state, force);
        }
    }

    public virtual void EventAnimation(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
    }

    public virtual void EndAnimationDelegate(Spine.AnimationState state, int trackIndex)
    {
    }

    protected virtual void OnEnableImpl() { }
    protected virtual void UpdateImpl() { }
}
