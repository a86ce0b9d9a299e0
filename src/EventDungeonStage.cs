/*
 * Drives one event-dungeon marker on the world map, following the same flow as the daily-dungeon
 * marker. Start broadcasts a data request tagged with localIndex, and SetEventDungeonData shows
 * stars from the ClearProgress bits and schedules the percentage label. A tap requests stage data
 * with EventDungeonId. The two private methods with no caller inside the class open the
 * character-select popup and supply the per-difficulty AP costs.
 */
using UnityEngine;

public class EventDungeonStage : MonoBehaviour {

	/// <summary>
	/// Null until SetEventDungeonData is received; only Touched_Stage guards against that.
	/// </summary>
	private EventDungeonData Data;
	GameObject effectCamera;
	GameObject popupObj;


	public GameObject image;		// 이미지가 표시될 UITexture
	public GameObject marker;    // 클리어 스테이지인지 (해당 스테이지가 마지막 클리어 스테이지 인지)
	public GameObject effect;   //	 진행해야할 스테이지인지
	public GameObject Road;
	public GameObject starContainer;
	public GameObject[] stars;  
	public UILabel percentage;

	public GameObject[] smallStage;
	
	public GameObject selectPopupParent;   //캐릭터선택창을 UISelect 모드로 띄우기 위한 앵커

	/// <summary>
	/// Sent with the data request so the receiver can tell which event marker is asking.
	/// </summary>
	public int localIndex;

	
	// Use this for initialization
	void Start () {

		effectCamera = GameObject.Find ("effectCamera");	
			this.transform.root.BroadcastMessage (MessageID.WorldmapMsg.RequestEventDungeon.ToString(),localIndex);

		// Overrides any Inspector value; the popup created later is parented here.
		selectPopupParent = GameObject.Find("worldMapCenter");

	}
	
	private void SetEventDungeonData(EventDungeonData data){
		
		this.Data = data;
		
		image.GetComponent<UITexture>().shader = Shader.Find("Unlit/Transparent Colored");

		starContainer.SetActive(true); //레이팅의 부모 오브젝트 엑티브온
		
		// No cleared missions marks this as the stage still to be played, so marker, road and
		// effect are shown and no stars are lit.
		if(Data.ClearProgress == 0 ){

			if (marker != null)
				marker.SetActive(true);
			if (Road != null)
				Road.SetActive(true);
			if (effect != null)
				effect.SetActive(true);

		} else {
			
			if( (Data.ClearProgress & (1 << 1)) == (1 << 1))	//1 미션클리어
				stars[0].SetActive(true);
			
			if( (Data.ClearProgress & (1 << 2)) == (1 << 2))	//2 미션 클리어
				stars[1].SetActive(true);
			
			if( (Data.ClearProgress & (1 << 3)) == (1 << 3))	//3 미션 클리어
				stars[2].SetActive(true);
			
		}
		
		// Run after a 0.01-second delay so the small stages' StageWorldMap data is read later, not
		// at the moment this data arrives.
		Invoke ("printProgressLabel", 0.01f); 
		
	}
	
	private void printProgressLabel(){   // 진행도 백분율 계산 메서드
		
		if(Data.ClearProgress > 0 ){
			
			// Denominator = own star slots + each small stage's star slots. For example, 3 + 2×3 =
			// 9; 4 clears show "44%".
			int maxMissionCount = stars.Length;
			int clearCount = 0;
			
			if( (Data.ClearProgress & (1 << 1)) == (1 << 1))	//1 미션클리어
				clearCount++;
			
			if( (Data.ClearProgress & (1 << 2)) == (1 << 2))	//2 미션 클리어
				clearCount++;
			
			if( (Data.ClearProgress & (1 << 3)) == (1 << 3))	//3 미션 클리어
				clearCount++;
			
			
			for(int i = 0 ; i < smallStage.Length ; i++ ){
				
				maxMissionCount += smallStage[i].gameObject.GetComponent<StageWorldMap>().stars.Length;
				
				// A small stage with no data yet counts toward the total but adds no clears.
				if(smallStage[i].gameObject.GetComponent<StageWorldMap>().Data != null){
					
					if( 
					   (
					   (smallStage[i].gameObject.GetComponent<StageWorldMap>().Data.clearProgress 
					    & (1 << 1)) == (1 << 1)
					   ))	
						clearCount++;
					
					if( 
					   (
					   (smallStage[i].gameObject.GetComponent<StageWorldMap>().Data.clearProgress 
					    & (1 << 2)) == (1 << 2)
					   )
					   ) 
						clearCount++;
					
					if( 
					   (
					   (smallStage[i].gameObject.GetComponent<StageWorldMap>().Data.clearProgress 
					    & (1 << 3)) == (1 << 3)
					   )
					   )
						clearCount++;
					
				}
				
			}

			percentage.text = ((float)clearCount / (float)maxMissionCount).ToString("0%");
			
			
		}
		
	}
	
	/// <summary>
	/// Does nothing beyond the click sound until event data has arrived.
	/// </summary>
	public void Touched_Stage(){
		
		SoundManager.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01);

		if(Data != null){
			
			this.transform.root.BroadcastMessage
				(MessageID.WorldmapMsg.RequestEventDungeonStageData.ToString(),Data.EventDungeonId);
		}
		
	}
	
	
	
	/// <summary>
	/// The popup is loaded from Resources, parented under worldMapCenter and reset to local origin
	/// and unit scale before it gets its data.
	/// </summary>
	private void setCharacterSelectPage_eventDungeon(SelectData data){
		
		if(effectCamera != null)
			effectCamera.SetActive(false);
		
		popupObj = Instantiate(Resources.Load<GameObject>("UI/Prefab/CharacterSelectPopup_eventDungeon")) as GameObject;
		
		popupObj.transform.parent = selectPopupParent.transform;
		
		popupObj.transform.localPosition = new Vector3(0,0,0);
		
		popupObj.transform.localScale = Vector3.one;
		
		if( popupObj != null && popupObj.activeInHierarchy)
			popupObj.SendMessage("dataReceiver",data);
		
	}
	
	/// <summary>
	/// Turns the EachDiffNeedAP array into a list, one entry per difficulty in array order, and
	/// gives it to the popup component on obj.
	/// </summary>
	private void GetEventStageData(GameObject obj){
		
		System.Collections.Generic.List<int> Event_needAP = new System.Collections.Generic.List<int> ();
		
		for (int i = 0;  i < Data.EachDiffNeedAP.Length;  i ++){
			
			Event_needAP.Add (Data.EachDiffNeedAP[i]);
			
		}
		
		obj.GetComponent<CharacterSelectPopupScript_EventDungeon> ().SetEventStageData (Event_needAP);
		
	}
	
}
