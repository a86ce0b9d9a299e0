/*
 * On enable, plays the Wait animation once, without looping.
 */
using UnityEngine;
using DG.Tweening;

public class HitState : BaseState
{
    protected override void OnEnableImpl()
    {
        PlayAnimation(BaseCharacter.Animation.Wait, false);
    }
}
