/*
 * Monster wait state that adds nothing to WaitState.
 */
using UnityEngine;

public class MonsterWaitState : WaitState 
{	
}
