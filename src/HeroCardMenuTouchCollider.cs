/*
 * Acts as a touch-blocking collider for a hero card menu: enabled when the menu opens, and
 * disabled once touched or when the object goes inactive, which also closes menus scene-wide.
 */
using UnityEngine;

public class HeroCardMenuTouchCollider : MonoBehaviour {

	private void Touched_CardMenu(){

		this.GetComponent<BoxCollider>().enabled = true;
	
	}

	public void Touched_Collider(){

		this.GetComponent<BoxCollider>().enabled = false;
		this.transform.root.BroadcastMessage("TouchMenuOff");

	}
	
	/// <summary>
	/// Disabling the object runs the same close path, so the collider and open menus are reset.
	/// </summary>
	private void OnDisable(){
		Touched_Collider();
	}
}
