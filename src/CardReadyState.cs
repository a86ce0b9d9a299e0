/*
 * Card ready state that adds nothing to ReadyState.
 */
using UnityEngine;

public class CardReadyState : ReadyState
{
}
