/*
 * On an NGUI click, broadcasts TouchMenuOff; having no receiver is not an error.
 */
using UnityEngine;

public class HeroListCardMenuOff : MonoBehaviour {
	
	void OnClick(){
		
		this.transform.root.BroadcastMessage ("TouchMenuOff",SendMessageOptions.DontRequireReceiver);
	}
}
