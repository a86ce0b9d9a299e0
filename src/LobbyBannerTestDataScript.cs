/*
 * Builds sample banner data in Start: one big ImageOnly banner and five small ones, each with its
 * own texture from the inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class LobbyBannerTestDataScript : MonoBehaviour {

	LobbyManagement LobbyManager;

	public Texture big;
	public Texture event1;
	public Texture event2;
	public Texture event3;
	public Texture event4;
	public Texture event5;
	public Texture menu;

	EventBannerData Bdata;
	List<EventBannerData> datas;
	void Start () {
		// Looks for an object named "UI Root" and needs a LobbyManagement on it.
		LobbyManager = GameObject.Find("UI Root").GetComponent<LobbyManagement>();
		InputData();
	}

	void InputData() {
		Bdata = new EventBannerData(){
			BannerType = Type_EventBanner.ImageOnly,
			EachDiffNeedAP = new int[] {5,6,7,8},
			ImageTexture = big,
		};

		datas = new List<EventBannerData> ();
		
		// Each small banner gets the same difficulty cost array {5,6,7,8}. Its dungeon ID is its
		// index plus 2, so the IDs run from 2 to 6.
		for(int i = 0; i< 5 ; i++) {
			datas.Add ( new EventBannerData());
			datas[i].BannerType = Type_EventBanner.ImageOnly;
			datas[i].EachDiffNeedAP = new int[] {5,6,7,8};
			datas[i].EventDungeonID = i+2;
			datas[i].Progress = 0;
			datas[i].TargetScene = null;
		}
		datas[0].ImageTexture = event1;
		datas[1].ImageTexture = event2;
		datas[2].ImageTexture = event3;
		datas[3].ImageTexture = event4;
		datas[4].ImageTexture = event5;
	}
}
