/*
 * Run state with no behavior of its own; UserRunState adds the movement.
 */
using UnityEngine;

public class RunState : BaseState
{
}
