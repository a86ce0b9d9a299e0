/*
 * Effect helpers for a rune upgrade. On each enable it looks up the materialItem object. Its
 * methods set that object's texture alpha to 0 or 1, broadcast upgradeTween under the root of
 * MessageRoot, and deactivate this object.
 */
using UnityEngine;

public class RuneUpgradeEffect : MonoBehaviour {

	GameObject RuneIllustObj = null;
	// Use this for initialization
	void OnEnable () {
		RuneIllustObj = null;
		RuneIllustObj = GameObject.Find("materialItem");
	}
	
	public void crashedJewel () {
		//rune 選択状態で処理を行うとrumeIllustObjがnullになるので，enableになってる場合のみを対象にする．
		if(RuneIllustObj != null && RuneIllustObj.activeInHierarchy){
			RuneIllustObj.GetComponent<UITexture>().alpha = 0;
		}
	}

	public void callUpgradeTween () {
		Debug.Log ("upgrade tween call start");
		GameObject.Find("MessageRoot").transform.root.BroadcastMessage("upgradeTween" ,SendMessageOptions.DontRequireReceiver);
	}

	public void restoreJewel () {
		RuneIllustObj.GetComponent<UITexture>().alpha = 1;
	}

	public void animFinished () {
		this.gameObject.SetActive(false);
	}
}
