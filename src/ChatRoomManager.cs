/*
 * Builds the paged chat room list. Start broadcasts a request for the list. SetChatRoomListData
 * stores the reply, destroys the old pages and creates one page prefab per twelve rooms; the pages
 * sit side by side under the grid and are handed to the grid's page scroller. Update then keeps
 * active only the pages whose world x lies within ten units of zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatRoomManager : MonoBehaviour {

	// 프리팹
    public GameObject chatRoomPagePrefab; 

	// 받은 데이타 임시 저장용
	List<ChatRoom> Datas;

	// 페이지 리스트
	List<GameObject> RoomList;

	// 슬라이드를 감춰주려고 가져온 변수들
	public GameObject scrollViewObj;
	public GameObject grid;

	// 페이지당 카드수
	int cardCountPerPage = 12;
	// 페이지 간격
	int pageToPageDistance = 1000;

	void Start() {
        base.transform.root.BroadcastMessage(MessageID.ChatRoomMsg.RequestChatRoomListData.ToString());
    }

	void Update(){
		if(RoomList != null){
			for(int i = 0; i < RoomList.Count; i++){
				if(RoomList[i].transform.position.x > 10.0f || RoomList[i].transform.position.x < -10.0f){
        			if(RoomList[i].activeInHierarchy){
        				RoomList[i].SetActive(false);
        			}
				}else{
    				RoomList[i].SetActive(true);
				}

			}
		}
	}

	public void SetChatRoomListData(List<ChatRoom> data){
		Datas = data;
		ClearRoomList();
		ChatRoomPrint();
	}

	void ClearRoomList() {
		if(RoomList != null && RoomList.Count > 0){
			for(int i = 0; i < RoomList.Count; i++) {
				Destroy(RoomList[i]);
			}
			RoomList.Clear();
		}
	}

    void ChatRoomPrint() {
    	// Ceiling division: 25 rooms give 2 full pages plus a remainder of 1, so 3 pages are
    	// placed at local x 0, 1000 and 2000.
    	int pageCount = Datas.Count / cardCountPerPage;
    	if(Datas.Count % cardCountPerPage > 0){
    		pageCount += 1;
    	}

    	int index = 0; 

    	RoomList = new List<GameObject>();

    	for(int i = 0; i < pageCount; i++) {
    		GameObject obj = Instantiate(chatRoomPagePrefab) as GameObject;
    		obj.transform.parent = grid.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = new Vector2(pageToPageDistance * i, 0);

			RoomList.Add(obj);

			List<ChatRoom> _listPerPage = new List<ChatRoom>();
   			for(int j = 0; j < cardCountPerPage; j++){
   				if( index < Datas.Count){
					_listPerPage.Add(Datas[index]);
   				} else {
   					break;
				}
				index++;
			}
			obj.GetComponent<ChatRoomIconPage>().SetPageData(_listPerPage);
    	}
		grid.GetComponent<CommonPageScrollScript>().Page = RoomList;
		// Resets the panel's horizontal clip offset to zero, keeping y, so the view starts at the
		// first page.
		scrollViewObj.GetComponent<UIPanel>().clipOffset = new Vector2(0, scrollViewObj.GetComponent<UIPanel>().clipOffset.y);
    }
}
