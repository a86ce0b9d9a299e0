/*
 * Fades this NGUI widget in: alpha is 0 from Awake, then iTween raises it linearly to 1 over one
 * second through the changeAlpha callback.
 */
using UnityEngine;

public class EventbannerAlphaTween : MonoBehaviour {

	private UIWidget widget;

	void Awake() {
		widget = this.GetComponent<UIWidget> ();
		widget.alpha = 0f;
	}
	
	void Start () {
		iTween.ValueTo (this.gameObject, iTween.Hash(
			"from", 0,
			"to", 1,
			"time", 1,
			"easetype", iTween.EaseType.linear,
			"onupdate", "changeAlpha"));
	}

	private void changeAlpha(float value) {
		widget.alpha = value;
	}
}
