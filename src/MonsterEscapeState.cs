/*
 * Monster escape state that adds nothing to EscapeState.
 */
using UnityEngine;

public class MonsterEscapeState : EscapeState
{
}
