/*
 * Loads a background prefab from Resources, named after this object, and parents it here while
 * keeping the prefab's own local offset.
 */
using UnityEngine;

public class DialogueBGimgLoader : MonoBehaviour {

	private string objName;
	private string bgPrefabName;

	void Start () {
		objName = gameObject.name;
		bgPrefabName = "bg_" + objName;
		// This drops the last seven characters, so an object named "Forest(Clone)" gives
		// "bg_Forest".
		bgPrefabName = bgPrefabName.Substring(0, bgPrefabName.Length - 7);
		Debug.Log(bgPrefabName);
		LoadBackgroundImage();
	}

	void LoadBackgroundImage()
	{
		GameObject go = Instantiate (Resources.Load<GameObject> ("Story/BackgroundPrefab/" + bgPrefabName)) as GameObject;
		Vector3 pos = go.transform.localPosition;
		go.transform.parent = transform;
		go.transform.localPosition = pos;
	}
}
