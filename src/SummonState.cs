/*
 * On enable, plays the Summon animation once.
 */
using UnityEngine;

public class SummonState : BaseState
{
    protected override void OnEnableImpl()
    {
        PlayAnimation(BaseCharacter.Animation.Summon, false);
    }
}
