/*
 * User hit state with no behavior beyond HitState.
 */
using UnityEngine;

public class UserHitState : HitState
{
}
