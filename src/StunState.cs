/*
 * Stun state with no behavior beyond BaseState.
 */
using UnityEngine;

public class StunState : BaseState
{
}
