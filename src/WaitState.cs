/*
 * On enable, plays the Wait animation in a loop.
 */
using UnityEngine;

public class WaitState : BaseState
{
    protected override void OnEnableImpl()
    {
        PlayAnimation(BaseCharacter.Animation.Wait, true);
    }
}
