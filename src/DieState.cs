/*
 * Die state with no behavior of its own; SupportDieState builds on it.
 */
using UnityEngine;

public class DieState : BaseState
{
}
