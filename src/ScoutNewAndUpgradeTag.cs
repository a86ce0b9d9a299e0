/*
 * Each time the object is enabled, it shrinks to 0.7 scale and iTween springs it back to full size
 * with an elastic ease. At the same time its UITexture alpha fades from 0 to 1, and both tweens
 * run for half a second.
 */
using UnityEngine;
using System.Collections;

public class ScoutNewAndUpgradeTag : MonoBehaviour {
	
	bool tagAnimPlayed = false;
	float time = 0.5f;
	// Use this for initialization
	void OnEnable () {
		transform.localScale = Vector3.one;
		tagAnimPlayed = false;
		StopAllCoroutines();
	
		//characterScale
		gameObject.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
		Hashtable param = new Hashtable();
		param.Add("scale",new Vector3(1f, 1f,1f));
		param.Add("easetype",iTween.EaseType.easeOutElastic);
		param.Add("time",0.5f);
		iTween.ScaleTo(gameObject,param);
		
		//tagTransparent
		Hashtable param2 = new Hashtable();
		param2.Add("from", 0);
		param2.Add("to", 1f);
		param2.Add("time", 0.5f);
		param2.Add("easetype",iTween.EaseType.linear);
		param2.Add("onupdate","changeAlpha");
		
		iTween.ValueTo(gameObject,param2);
	}
	
	/// <summary>
	/// iTween calls this by name through the onupdate key and passes each value from 0 to 1 of the
	/// ValueTo tween started in OnEnable.
	/// </summary>
	void changeAlpha(float value)
	{
		gameObject.GetComponent<UITexture>().alpha = value;
	}
}
