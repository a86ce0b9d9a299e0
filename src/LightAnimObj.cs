/*
 * Each time the object is enabled, it shrinks to a tenth and bounces up to 1.5 scale over 0.8
 * seconds with iTween, then hands off to its TweenScale two seconds later.
 */
using UnityEngine;
using System.Collections;

public class LightAnimObj : MonoBehaviour {

	void OnEnable () {
		StopAllCoroutines();
		GetComponent<TweenScale>().enabled = false;
		transform.localScale = new Vector3(0.1f,0.1f,1);
		Hashtable sMove1 = new Hashtable();
		sMove1.Add("scale", new Vector3(1.5f, 1.5f, 1f));
		sMove1.Add("easetype", iTween.EaseType.easeOutBounce);
		sMove1.Add("time", 0.8f);
		iTween.ScaleTo(gameObject, sMove1);
		StartCoroutine("tweenScaleOn");
	}
	
	IEnumerator tweenScaleOn(){
		yield return new WaitForSeconds(2.0f);
		GetComponent<TweenScale>().enabled = true;
	}
}
