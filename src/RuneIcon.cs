/*
 * Turns its collider off while pressed; on release it parks at x -200, and ThrowRuneSlot also
 * parks and deactivates it.
 */
using UnityEngine;

public class RuneIcon : MonoBehaviour {

	public string illustId;
	public string uniqueId;
	
	void OnPress(bool pressed){
		gameObject.GetComponent<BoxCollider>().enabled = !pressed;
		if(pressed == false){
			gameObject.transform.localPosition = new Vector3(-200,0,0);
		}
	}
	
	public void ThrowRuneSlot(){
		gameObject.transform.localPosition = new Vector3(-200,0,0);
		gameObject.SetActive(false);
	} 
}
