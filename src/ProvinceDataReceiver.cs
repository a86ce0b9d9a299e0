/*
 * Hands each WorldMapData of an area to the stage object at the same index, and turns the worldmap
 * object back on when this object is disabled.
 */
using System.Collections.Generic;

public class ProvinceDataReceiver : UnityEngine.MonoBehaviour {

    public UnityEngine.GameObject worldmap;

	public UnityEngine.GameObject[] stages;
	
	private void LocalAreaDataIs(List<WorldMapData> data)
    {
		for(int i = 0; i < data.Count; i++)
        {
			stages[i].SendMessage("SetStageDataIs", data[i]);
		}
		// The last stage's road is forced on only when every stage received data.
		if(data.Count == stages.Length)
        {
			stages[stages.Length - 1].SendMessage("ForceRoadOn");
		}
	}

    private void OnDisable()
    {
        worldmap.SetActive(true);
    }
}
