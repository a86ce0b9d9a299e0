/*
 * Cycles the sprite among three names as a timer grows by 0.04 on each FixedUpdate and restarts
 * after it passes 3.
 */
using UnityEngine;

public class rareTag : MonoBehaviour {

	float timer = 0f;

	void FixedUpdate () {
		if (timer > 3) {
			timer = 0;
		}
		else if (timer > 2) {
			gameObject.GetComponent<UISprite>().spriteName="ultra_rare1";
		}
		else if (timer > 1) {
			gameObject.GetComponent<UISprite>().spriteName="ultra_rare2";
		}
		else if (timer > 0) {
			gameObject.GetComponent<UISprite>().spriteName="ultra_rare3";
		}
		timer += 0.04f;
	}
}
