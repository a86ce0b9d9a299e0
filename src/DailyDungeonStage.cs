/*
 * Drives one daily-dungeon marker on the world map. Start broadcasts a request for the dungeon's
 * data, and SetDailyDungeonData receives it by message, shows stars from the ClearProgress bit
 * flags, then schedules the percentage label. A tap broadcasts a request for stage data using the
 * stored DailyDungeonId. The other two private methods have no caller inside the class; Unity's
 * SendMessage and BroadcastMessage can reach private methods by name. They open the
 * character-select popup and pass the per-difficulty AP costs to it.
 */
using UnityEngine;

public class DailyDungeonStage : MonoBehaviour {

	/// <summary>
	/// Null until SetDailyDungeonData arrives; Touched_Stage checks for this, but the other methods
	/// assume it is set.
	/// </summary>
	private DailyDungeonData Data;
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


	
	// Use this for initialization
	void Start () {

		// Looked up by name; a missing object leaves this null, which
		// setCharacterSelectPage_eventDungeon tolerates.
		effectCamera = GameObject.Find ("effectCamera");	
		this.transform.root.BroadcastMessage (MessageID.WorldmapMsg.RequestDailyDungeon.ToString());
		
		// Replaces any value set in the Inspector with the object named worldMapCenter, which
		// becomes the popup parent.
		selectPopupParent = GameObject.Find("worldMapCenter");
		
	}
	

	private void SetDailyDungeonData(DailyDungeonData data){
		
		this.Data = data;
		
		image.GetComponent<UITexture>().shader = Shader.Find("Unlit/Transparent Colored");

		starContainer.SetActive(true); //레이팅의 부모 오브젝트 엑티브온
		
		// Zero means no mission is cleared, so the stage is shown as the next one to play instead
		// of drawing stars.
		if(Data.ClearProgress == 0 ){

			if (marker != null)
				marker.SetActive(true);
			if (Road != null)
				Road.SetActive(true);
			if (effect != null)
				effect.SetActive(true);

		} else {
			
			// Bits 1, 2 and 3 map to stars[0..2]; bit 0 is not read. For example, ClearProgress 6
			// (binary 110) lights stars[0] and stars[1].
			if( (Data.ClearProgress & (1 << 1)) == (1 << 1))	
				stars[0].SetActive(true);
			
			if( (Data.ClearProgress & (1 << 2)) == (1 << 2))	
				stars[1].SetActive(true);
			
			if( (Data.ClearProgress & (1 << 3)) == (1 << 3))	
				stars[2].SetActive(true);
			
		}
		
		// The label is computed a moment later, not inline, so the small-stage counts use whatever
		// StageWorldMap data exists at that time.
		Invoke ("printProgressLabel", 0.01f); 
		
	}
	
	private void printProgressLabel(){   // 진행도 백분율 계산 메서드
		
		// With no progress the label keeps its previous text.
		if(Data.ClearProgress > 0 ){
			
			// The denominator starts from this stage's own star slots, and each small stage adds
			// its own slot count.
			int maxMissionCount = stars.Length;
			int clearCount = 0;
			
			if( (Data.ClearProgress & (1 << 1)) == (1 << 1))	
				clearCount++;
			
			if( (Data.ClearProgress & (1 << 2)) == (1 << 2))
				clearCount++;
			
			if( (Data.ClearProgress & (1 << 3)) == (1 << 3))
				clearCount++;
			
			
			for(int i = 0 ; i < smallStage.Length ; i++ ){
				
				// Every smallStage entry must carry a StageWorldMap, but its Data may still be
				// null; such a stage adds slots and no clears.
				maxMissionCount += smallStage[i].gameObject.GetComponent<StageWorldMap>().stars.Length;
				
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

			// The "0%" format multiplies by 100 and rounds. Example: 3 own stars plus two small
			// stages of 3 stars, with 3 + 2 cleared, gives 5/9, shown as "56%".
			percentage.text = ((float)clearCount / (float)maxMissionCount).ToString("0%");
			
			
		}
		
	}
	
	public void Touched_Stage(){

		SoundManager.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01);

		if(Data != null){
			
			this.transform.root.BroadcastMessage
				(MessageID.WorldmapMsg.RequestDailyDungeonStageData.ToString(),Data.DailyDungeonId);

		}
	}
	
	
	
	/// <summary>
	/// Hides the effect camera, creates the event character-select popup under selectPopupParent at
	/// local origin and scale 1, then hands it the selection data.
	/// </summary>
	private void setCharacterSelectPage_eventDungeon(SelectData data){
		
		if(effectCamera != null)
			effectCamera.SetActive(false);
		
		popupObj = Instantiate(Resources.Load<GameObject>("UI/Prefab/CharacterSelectPopup_eventDungeon")) as GameObject;
		
		popupObj.transform.parent = selectPopupParent.transform;
		
		popupObj.transform.localPosition = new Vector3(0,0,0);
		
		popupObj.transform.localScale = Vector3.one;
		
		// dataReceiver is only sent while the new popup is active in the hierarchy.
		if( popupObj != null && popupObj.activeInHierarchy)
			popupObj.SendMessage("dataReceiver",data);
		
	}
	
	/// <summary>
	/// Copies the per-difficulty AP costs into a List&lt;int&gt; and passes them to the popup's
	/// CharacterSelectPopupScript_EventDungeon component, which must be on obj.
	/// </summary>
	private void GetEventStageData(GameObject obj){
		
		System.Collections.Generic.List<int> Event_needAP = new System.Collections.Generic.List<int> ();
		
		for (int i = 0;  i < Data.EachDiffNeedAP.Length;  i ++){

			Event_needAP.Add (Data.EachDiffNeedAP[i]);
			
		}

		obj.GetComponent<CharacterSelectPopupScript_EventDungeon> ().SetEventStageData (Event_needAP);
		
	}
	
}
