/*
 * Plays the attack animation once, not looping, whenever this state is enabled.
 */
using UnityEngine;

public class AttackState : BaseState
{
    protected override void OnEnableImpl()
    {
        PlayAnimation(BaseCharacter.Animation.Attack, false);
    }
}
