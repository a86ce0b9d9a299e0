/// <summary>
/// Displays one small world-map stage from WorldMapData. A clearProgress of 0 swaps in the
/// pointBlue texture and shows the marker, road and effect; otherwise bits 2, 4 and 8 light stars 0
/// to 2. Data is public because BigStageWorldMap reads it for its area percentage. Touched_Stage
/// broadcasts the local, area and stage indices before RequestStageInfo.
/// </summary>
public class StageWorldMap : UnityEngine.MonoBehaviour
{
	public WorldMapData Data;
	
	public UnityEngine.GameObject image;
	public UnityEngine.GameObject marker;
	public UnityEngine.GameObject effect;
	public UnityEngine.GameObject Road;
	public UnityEngine.GameObject starContainer;
	public UnityEngine.GameObject[] stars;
	
	public UnityEngine.Texture pointBlue;

	public void SetStageDataIs(WorldMapData data)
	{
		Data = data;
		image.GetComponent<UITexture>().shader = UnityEngine.Shader.Find("Unlit/Transparent Colored");
		starContainer.SetActive(true);
		if(data.clearProgress == 0)
		{
			image.GetComponent<UITexture>().mainTexture = pointBlue;
			
			marker.SetActive(true);
			if (Road != null)
			{
				Road.SetActive(true);
			}
			effect.SetActive(true);
		}
		else
		{
			if ((data.clearProgress & 2) == 2) { stars[0].SetActive(true); }
			if ((data.clearProgress & 4) == 4) { stars[1].SetActive(true); }
			if ((data.clearProgress & 8) == 8) { stars[2].SetActive(true); }			
		}
	}
	
	public void Touched_Stage()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		// Without Data, a touch only plays the click sound.
		if(Data != null)
		{
			transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetLocalIndex.ToString(), Data.LocalIndex);
			transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetAreaIndex.ToString(), Data.AreaIndex);
			transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetStageIndex.ToString(), Data.StageIndex);
			transform.root.BroadcastMessage(MessageID.WorldmapMsg.RequestStageInfo.ToString());
		}
	}

	public void ForceRoadOn()
	{
		if(Road != null)
		{
			Road.SetActive(true);
		}
	}
}
