/*
 * Turns on and fills one icon per room, so Icons needs at least data.Count entries, then resets
 * the parent page scroller.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatRoomIconPage : MonoBehaviour {
        public GameObject[] Icons;

	public void SetPageData(List<ChatRoom> data) {
		for(int i = 0; i < data.Count; i++){
			Icons[i].SetActive(true);
			Icons[i].GetComponent<ChatRoomIcon>().SetData(data[i]);
		}
		transform.parent.GetComponent<CommonPageScrollScript>().ResetPageWithPetAlbum();
	}

}
