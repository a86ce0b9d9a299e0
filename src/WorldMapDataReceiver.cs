/*
 * Plain data holders for world map progress, fever, daily and event dungeon payloads, plus a
 * component that relays world map messages. On its first enable, and on each re-enable after that,
 * it broadcasts a request for the clear index to the root, and it forwards world map data to
 * setStageProgress receivers. setCharacterSelectPage hides the effect camera and spawns the
 * character select popup under this object. The popup is destroyed when this object is disabled,
 * unless Touched_Back cleared the reference first.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class WorldMapData
{
	public int clearProgress;
	public int LocalIndex;
	public int AreaIndex;
	public int StageIndex;
}

public class FeverData
{
	public int feverCount;
	public float Exp;
	public int Bp;
	public int MaxBp;
}

public class DailyDungeonData
{
	public int ClearProgress;
	public int[] EachDiffNeedAP;
	public int DailyDungeonId;
}

public class EventDungeonData
{
	public int ClearProgress;
	public int[] EachDiffNeedAP;
	public int EventDungeonId;
}

public class EventDungeonStartData
{
	public int TargetDifficult;
	public int EventDungeonId;
}

public class WorldMapDataReceiver : MonoBehaviour {
	
	public bool test;
	
	private int PartyID;
	private int Difficult;
	private int StageID;
	
	public GameObject effectCamera;
	private GameObject popupObj;
	
	private void Touched_Back()
	{
		// Dropping the reference keeps OnDisable from destroying the popup.
		popupObj = null;
		Touched_BackButton();
	}

	bool _init;
	// Use this for initialization
	void Start () {
		// OnEnable runs before Start on the first activation and does nothing then because _init
		// is false. Calling it here sends the first request once Start runs.
		_init = true;
		OnEnable();
	}

	void OnEnable () {
		if(_init){
			transform.root.BroadcastMessage(MessageID.WorldmapMsg.RequestWorldMapClearIndex.ToString(), SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void OnDisable()
	{
		if(popupObj != null)
		{
			Destroy(popupObj);
			popupObj = null;
		}
	}
	public void setWorldMapData(List<WorldMapData> data)
	{
		transform.root.BroadcastMessage("setStageProgress", data);
	}
	
	public void setCharacterSelectPage(SelectData data)
	{
		effectCamera.SetActive(false);
		popupObj = ResourceManager.Instance.GetGameObject(ResourceType.GameObject.UI_Prefab, "CharacterSelectPopup");
		popupObj.transform.parent = this.gameObject.transform;
		popupObj.transform.localPosition = new Vector3(0, 0, 0);
		popupObj.transform.localScale = Vector3.one;
		// The popup is placed at this object's origin at unit scale. It receives its data only if
		// it is active in the hierarchy.
		if(popupObj != null && popupObj.activeInHierarchy)
		{
			popupObj.SendMessage("dataReceiver", data);
		}
	}
	public void setDifficult(int diff)
	{
		Difficult = diff;
	}
	
	public void setParty( int party )
	{
		PartyID = party;
	}
	
	public void setStageId( int id )
	{
		StageID = id;
	}
	
	void effectCamOn()
	{
		effectCamera.SetActive(true);
	}
	
	public void Touched_BackButton()
	{
		transform.root.BroadcastMessage("ShowWorldmap");
	}
}
