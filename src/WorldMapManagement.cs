/*
 * Switches the view between the world map and a zoomed-in province map. touched_Local broadcasts
 * the chosen local index and a request for local info. The reply reaches setStageProgress, which
 * records the selection in StageInfoManager, creates or reactivates the province map cached in
 * MapContainer, and starts a zoom-in tween. ShowWorldmap runs the tween in reverse and deactivates
 * the province once it finishes. SetClearIndex unlocks cleared areas on the world map, and
 * OnDisable puts everything back to the plain world map.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


public class WorldMapManagement : MonoBehaviour {

	public float 					WorldMapTweenSpeed;

	public int						CurrentTouchedStageID;
	List<WorldMapData>				mapdata;
	int								currentProvince;
	public GameObject				WorldMap;
	public GameObject				detailMapBackbutton;
	private bool					stageIndexSend;
	GameObject[]					MapContainer;

	public GameObject[]				bulletinBoard;

	public GameObject[]				Locker;

	public GameObject[]				SpriteAnim;

	void Awake()
	{
		// Nine cache slots, indexed by LocalIndex 0 to 8. A province map is instantiated once and
		// reused after that.
		MapContainer = new GameObject[9];
	}

	bool _init = false;
	// Use this for initialization
	void Start () {
		// OnEnable runs before Start and returns early then. Calling it here makes the first
		// enable behave like later ones.
		_init = true;
		
		OnEnable();
	}
	
	void OnEnable () {

		if(!_init){
			return;
		}
		// The stageIndexSend flag is set by SelectPopupOn and cleared by SelectPopupOff.
		// Re-enabling while it is set requests the stage info again.
		if(stageIndexSend.Equals(true))
		{
			transform.root.BroadcastMessage(MessageID.WorldmapMsg.RequestStageInfo.ToString());
		}
	}
	
	void OnDisable()
	{
		WorldMap.SetActive(true);
		WorldMap.GetComponent<UIWidget>().alpha = 1.0f;
		detailMapBackbutton.SetActive(false);
		// Cached province maps are only hidden, not destroyed, so reopening a province reuses
		// them.
		for(int i = 0 ; i < MapContainer.Length ; i++)
		{
			if(null != MapContainer[i])
				MapContainer[i].SetActive(false);
		}
	}
	
	void SelectPopupOn()
	{
		stageIndexSend = true;
	}
	
	void SelectPopupOff()
	{
		stageIndexSend = false;
	}

	void SetClearIndex(int clearProgress)
	{
		// Example: clearProgress 3 hides Locker 0 to 2, shows bulletinBoard 0 to 2 and activates
		// SpriteAnim[2]. clearProgress must not exceed the Locker or bulletinBoard lengths.
		// SpriteAnim is bounds-checked, so 0 activates nothing.
		for( int i=0; i<clearProgress; i++ )
		{
			Locker[i].SetActive(false);
		}


		for( int i=0; i<clearProgress; i++ )
		{
            bulletinBoard[i].SetActive(true);
		}


		if( clearProgress-1 < SpriteAnim.Length && clearProgress-1 > -1 && SpriteAnim[clearProgress-1] != null )
		{
			SpriteAnim[clearProgress-1].SetActive(true);
		}
	}

	void setStageProgress(List<WorldMapData> data)
	{
		mapdata = data;
		// The first entry decides the province. The last entry's area and stage become the
		// selected ones.
		currentProvince = data[0].LocalIndex;
		
		StageInfoManager.Instance.StageNormal.SelectedLocalIndex	= data[0].LocalIndex;
		StageInfoManager.Instance.StageNormal.SelectedAreaIndex		= data[data.Count - 1].AreaIndex;
		StageInfoManager.Instance.StageNormal.SelectedStageIndex	= data[data.Count - 1].StageIndex;
		
		if(MapContainer[currentProvince] == null)
		{
			// The prefab path is built from LocalIndex; for example, LocalIndex 3 loads
			// "LocalMap/ProvinceMap_3".
			GameObject obj = ResourceManager.Instance.GetGameObject(ResourceType.GameObject.UI_Prefab, "LocalMap/ProvinceMap_"+data[0].LocalIndex.ToString());
			obj.GetComponent<ProvinceDataReceiver>().worldmap = WorldMap;
			obj.transform.parent = transform;
			obj.transform.localScale = Vector3.one;
			obj.BroadcastMessage("LocalAreaDataIs", data);
			MapContainer[currentProvince] = obj;
		}
		else
		{
			MapContainer[currentProvince].SetActive(true);
			MapContainer[currentProvince].BroadcastMessage("LocalAreaDataIs", data);
		}
		
		// The coroutine is started by name so ShowWorldmap can stop it by name.
		StartCoroutine("ProvinceMapTween", true);
		detailMapBackbutton.SetActive(true);
	}
	
	public void touched_Local(GameObject obj)
	{
		//롤오버 - 사운드
		Singleton<SoundManager>.Instance.PlayUIFX( SoundManager.FX.FX_Button_Button_01 );

		// The local index is the first character of the touched object's name, so those names must
		// start with one digit.
		transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetLocalIndex.ToString(), System.Convert.ToInt32(obj.name.Substring(0,1)), SendMessageOptions.DontRequireReceiver);
		transform.root.BroadcastMessage(MessageID.WorldmapMsg.RequestLocalInfo.ToString(), SendMessageOptions.DontRequireReceiver);
	}
	
	public void ShowWorldmap()
	{
		WorldMap.SetActive(true);
		if(detailMapBackbutton.activeInHierarchy)
		{
			detailMapBackbutton.SetActive(false);
		}
		// Stops a zoom-in that may still be waiting, so only the zoom-out coroutine is left
		// running.
		StopCoroutine("ProvinceMapTween");
		StartCoroutine("ProvinceMapTween", false);
	}
	
	private IEnumerator ProvinceMapTween (bool isIncrease)
	{
		// Captured at the start so the check after the wait can tell whether another province was
		// opened in the meantime.
		int province = currentProvince;
		WorldMap.GetComponent<TweenAlpha>().duration = WorldMapTweenSpeed;
		Vector3 tempProvincePos = new Vector3(0,0,0);
		Vector3 tempProvinceScale = new Vector3(0,0,0);
		// Each province's spot and size on the world map. The tween zooms between this small
		// rectangle and full screen. Province 0 keeps the zero vectors and is never tweened.
		switch (currentProvince)
		{
			case 1:
				tempProvincePos = new Vector3(-349, -107, 0);
				tempProvinceScale = new Vector3(0.3f, 0.4f, 1);
				break;
			case 2:
				tempProvincePos = new Vector3(-142, -94, 0);
				tempProvinceScale = new Vector3(0.25f,0.45f,1);
				break;
			case 3:
				tempProvincePos = new Vector3(94, -110, 0);
				tempProvinceScale = new Vector3(0.25f,0.45f,1);
				break;
			case 4:
				tempProvincePos = new Vector3(358, -116, 0);
				tempProvinceScale = new Vector3(0.3f,0.45f,1);
				break;
			case 5:
				tempProvincePos = new Vector3(370, 61, 0);
				tempProvinceScale = new Vector3(0.3f, 0.45f,1);
				break;
			case 6:
				tempProvincePos = new Vector3(171, 122, 0);
				tempProvinceScale = new Vector3(0.3f,0.45f,1);
				break;
			case 7:
				tempProvincePos = new Vector3(-58, 143, 0);
				tempProvinceScale = new Vector3(0.3f,0.45f,1);
				break;
			case 8:
				tempProvincePos = new Vector3(-301, 131, 0);
				tempProvinceScale = new Vector3(0.3f,0.45f,1);
				break;
		}
		if(currentProvince != 0)
		{
			
			// All three province tweens and the world map fade share WorldMapTweenSpeed, so they
			// run in step.
			MapContainer[currentProvince].GetComponent<TweenScale>().duration = WorldMapTweenSpeed;
			MapContainer[currentProvince].GetComponent<TweenAlpha>().duration = WorldMapTweenSpeed;
			MapContainer[currentProvince].GetComponent<TweenPosition>().duration = WorldMapTweenSpeed;
			
			if(isIncrease)
			{
				
				MapContainer[currentProvince].GetComponent<TweenScale>().from = tempProvinceScale;
				MapContainer[currentProvince].GetComponent<TweenScale>().to = new Vector3(1,1,1);
				MapContainer[currentProvince].GetComponent<TweenScale>().ResetToBeginning();
				MapContainer[currentProvince].GetComponent<TweenScale>().PlayForward();
				
				MapContainer[currentProvince].GetComponent<TweenPosition>().from = tempProvincePos;
				MapContainer[currentProvince].GetComponent<TweenPosition>().to = new Vector3(0,0,0);
				MapContainer[currentProvince].GetComponent<TweenPosition>().ResetToBeginning();
				MapContainer[currentProvince].GetComponent<TweenPosition>().PlayForward();		
				
				MapContainer[currentProvince].GetComponent<TweenAlpha>().from = 0.01f;
				MapContainer[currentProvince].GetComponent<TweenAlpha>().to = 1.0f;
				MapContainer[currentProvince].GetComponent<TweenAlpha>().ResetToBeginning();
				MapContainer[currentProvince].GetComponent<TweenAlpha>().PlayForward();
				
				WorldMap.GetComponent<TweenAlpha>().from = 1.0f;
				WorldMap.GetComponent<TweenAlpha>().to = 0.01f;
				WorldMap.GetComponent<TweenAlpha>().ResetToBeginning();
				WorldMap.GetComponent<TweenAlpha>().PlayForward();
				
				// The zoom-in only waits, for the tween time plus one second, and does nothing
				// afterwards.
				yield return new WaitForSeconds(WorldMapTweenSpeed);
				yield return new WaitForSeconds(1);
				
			}
			else
			{
				WorldMap.GetComponent<TweenAlpha>().from = 0.01f;
				WorldMap.GetComponent<TweenAlpha>().to = 1.0f;
				WorldMap.GetComponent<TweenAlpha>().ResetToBeginning();
				WorldMap.GetComponent<TweenAlpha>().PlayForward();

				MapContainer[currentProvince].GetComponent<TweenScale>().from = new Vector3(1,1,1);
				MapContainer[currentProvince].GetComponent<TweenScale>().to = tempProvinceScale;
				MapContainer[currentProvince].GetComponent<TweenScale>().ResetToBeginning();
				MapContainer[currentProvince].GetComponent<TweenScale>().PlayForward();
				
				MapContainer[currentProvince].GetComponent<TweenPosition>().from = new Vector3(0,0,0);
				MapContainer[currentProvince].GetComponent<TweenPosition>().to = tempProvincePos;
				MapContainer[currentProvince].GetComponent<TweenPosition>().ResetToBeginning();
				MapContainer[currentProvince].GetComponent<TweenPosition>().PlayForward();
				
				MapContainer[currentProvince].GetComponent<TweenAlpha>().from = 1.0f;
				MapContainer[currentProvince].GetComponent<TweenAlpha>().to = 0.01f;
				MapContainer[currentProvince].GetComponent<TweenAlpha>().ResetToBeginning();
				MapContainer[currentProvince].GetComponent<TweenAlpha>().PlayForward();

				yield return new WaitForSeconds(WorldMapTweenSpeed);
				
				// The province is deactivated only after the zoom-out has finished, so the
				// animation stays visible.
				// A province that was opened again during the wait stays active.
				if(province != currentProvince || !detailMapBackbutton.activeSelf)
					MapContainer[province].SetActive(false);
			}
		}
	}
	
}
