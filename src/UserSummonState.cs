/*
 * When the summon animation ends, returns to Wait without forcing the change.
 */
using UnityEngine;
using Spine;

public class UserSummonState : SummonState
{
    public override void EndAnimationDelegate(Spine.AnimationState state, int trackIndex)
    {
        Character.ChangeState(BaseCharacter.State.Wait, false);
    }
}
