/*
 * Plays the looping Escape animation whenever the state is enabled.
 */
using UnityEngine;

public class EscapeState : BaseState
{
    protected override void OnEnableImpl()
    {
        PlayAnimation(BaseCharacter.Animation.Escape, true);
    }
}
