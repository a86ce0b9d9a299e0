/*
 * Raises the sprite's alpha by one each frame until it reaches 156, so the fade speed follows the
 * frame rate.
 */
using UnityEngine;

public class scoutBlackFader : MonoBehaviour {
	
	int fixedValue;
	
	SpriteRenderer render;
	
	void Start () {
		render = GetComponent<SpriteRenderer>();
	}
	
	
	void Update () {
		if(fixedValue < 156){
			fixedValue++;
			render.color = new Color32(255,255,255,(byte)fixedValue);
		}
	}
}
