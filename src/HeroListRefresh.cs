/*
 * On HeroDataRefresh, broadcasts the message "Hero" to the root; the index argument is not used.
 */
using UnityEngine;

public class HeroListRefresh : MonoBehaviour {


	private void HeroDataRefresh(int index){

		this.transform.root.BroadcastMessage ("Hero");
	}

}
