/*
 * Holds an empty Update, so this component adds no behaviour of its own.
 */
using UnityEngine;

public class HeroListOnDragColliderOff : MonoBehaviour {

	void Update () 
	{
	}
}
