/*
 * On enable the widget turns black and its scale animates from 1.2 back to the set scale with an
 * elastic ease. On the next Update a 1 s linear ValueTo fades its color from black to white.
 */
using UnityEngine;
using System.Collections;

public class characterAnim : MonoBehaviour {
	
	float time;
	bool characterAnimPlayed = false;
	// Use this for initialization
	void OnEnable () {
		characterAnimPlayed = false;
		StopAllCoroutines();
		transform.localScale = new Vector3(1f, 1f, 0.6f);
		Hashtable param = new Hashtable();
		param.Add("scale",new Vector3(1.2f, 1.2f,1f));
		param.Add("easetype",iTween.EaseType.easeOutElastic);
		param.Add("time",0.5f);
		iTween.ScaleFrom(gameObject,param);
		gameObject.GetComponent<UIWidget>().color = new Color32(0 , 0 , 0, 255);
	}
	
	// Update is called once per frame
	void Update () {
		time = time + Time.deltaTime;
		if(!characterAnimPlayed){
			characterAnimPlayed = true;
			ColorCoroutine();
        }
	}
	
	void ColorCoroutine()
	{
		Hashtable param = new Hashtable();
		param.Add("from", 0);
		param.Add("to", 1f);
		param.Add("time", 1f);
		param.Add("easetype",iTween.EaseType.linear);
		param.Add("onupdate","changeColor");
		
		iTween.ValueTo(gameObject,param);
	}
	
	/// <summary>
	/// Sets each RGB channel to 255 times value; for example, 0.5 gives a grey of 127.
	/// </summary>
	void changeColor(float value)
	{
		gameObject.GetComponent<UIWidget>().color = new Color32( (byte)(255f*value), (byte)(255f*value), (byte)(255f*value), 255);
	}
}
