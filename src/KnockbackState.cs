/*
 * On enable, plays the Wait animation once, the same as the hit state.
 */
using UnityEngine;

public class KnockbackState : BaseState
{
    protected override void OnEnableImpl()
    {
        PlayAnimation(BaseCharacter.Animation.Wait, false);
    }
}
