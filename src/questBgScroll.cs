/*
 * Places the stage background and scrolls its layers left as a looping parallax. Awake finds
 * paired child layers and records each pair's wrap distance as twice the copy's x. It starts
 * bgScroll when Ground1 or Sky1 exists. Nearer layers move faster, and a layer that passes minus
 * half its wrap distance jumps right by the full distance, so the two copies of each layer tile
 * endlessly.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(StageSetting))]
public class questBgScroll : MonoBehaviour {

	Transform near;
	Transform ground;
	Transform far;
	Transform sky;
	Transform near1;
	Transform ground1;
	Transform far1;
	Transform sky1;
	
	/// <summary>
	/// Units per second, multiplied by speedFactor; Sky moves at a tenth of Near's rate.
	/// </summary>
	float NearRate = -0.5f;
	float GroundRate = -0.3f;
	float FarRate = -0.15f;
	float SkyRate = -0.05f;
	
	float speedFactor = 1f;
	
	/// <summary>
	/// Wrap distances, set in Awake to twice the copy layer's x; only their x is read.
	/// </summary>
	Vector2 nearChangePosition;
	Vector2 groundChangePosition;
	Vector2 farChangePosition;
	Vector2 skyChangePosition;
	 
	// Use this for initialization
	void Awake () {
		
        // ステージコンポーネントの設定
		gameObject.transform.localPosition = new Vector3(0,0,1000);
		gameObject.transform.localScale = new Vector3(100,100,1);

		// The assignment sits inside the condition; a missing Ground1 converts to false, which
		// skips the whole near, ground and far setup.
		if (ground1 = gameObject.transform.FindChild("Ground1")) {
			near = gameObject.transform.FindChild("Near");
			ground = gameObject.transform.FindChild("Ground");
			groundChangePosition = new Vector2(ground1.localPosition.x*2, 0);
			far = gameObject.transform.FindChild("Far");
				
			near1 = gameObject.transform.FindChild("Near1");
			// Near1 and Far1 must exist whenever Ground1 does, because their positions are read
			// here without a check.
			nearChangePosition = new Vector2(near1.localPosition.x*2, 0);
			far1 = gameObject.transform.FindChild("Far1");
			farChangePosition = new Vector2(far1.localPosition.x*2, 0);
		}
			
		if (sky1 = gameObject.transform.FindChild("Sky1")) {
			sky = gameObject.transform.FindChild("Sky");
			skyChangePosition = new Vector2(sky1.localPosition.x*2, 0);
		}
		
		// When neither paired layer is found, no coroutine starts and the background stays still.
		if (ground1 != null || sky1 != null) {
			StartCoroutine("bgScroll");
		}
	}
	
	IEnumerator bgScroll () {
		while (true) {
			// Waiting first means the first move happens on the frame after Awake.
			yield return null;
			if (ground1 != null) {
				if (near != null) {
					// At 60 fps, a NearRate of -0.5 moves about 0.0083 per frame.
					near.transform.Translate(new Vector3(NearRate * Time.deltaTime * speedFactor, 0, 0));
					// Wrap rule: with a distance of 20, x -10.01 becomes 9.99; assigning a Vector2
					// also sets y and z to 0.
					if (near.transform.localPosition.x <= -(nearChangePosition.x /2)) {
						near.transform.localPosition = new Vector2(near.transform.localPosition.x + nearChangePosition.x, 0);
					}
				}
				
				if (ground != null) {
					ground.transform.Translate(new Vector3(GroundRate * Time.deltaTime * speedFactor, 0, 0));
					if (ground.transform.localPosition.x <= -(groundChangePosition.x /2)) {
						ground.transform.localPosition = new Vector2(ground.transform.localPosition.x + groundChangePosition.x, 0);
					}
				}
				
				if (far != null) {
					far.transform.Translate(new Vector3(FarRate * Time.deltaTime * speedFactor, 0, 0));
					if (far.transform.localPosition.x <= -(farChangePosition.x /2)) {
						far.transform.localPosition = new Vector2(far.transform.localPosition.x + farChangePosition.x, 0);
					}
				}
				
				// The copy uses the same rate and wrap distance, so the pair keeps a constant
				// spacing.
				if (near1 != null) {
					near1.transform.Translate(new Vector3(NearRate * Time.deltaTime * speedFactor, 0, 0));
					if (near1.transform.localPosition.x <= -(nearChangePosition.x /2)) {
						near1.transform.localPosition = new Vector2(near1.transform.localPosition.x + nearChangePosition.x, 0);
					}
				}
				
				if (ground1 != null) {
					ground1.transform.Translate(new Vector3(GroundRate * Time.deltaTime * speedFactor, 0, 0));
					if (ground1.transform.localPosition.x <= -(groundChangePosition.x /2)) {
						ground1.transform.localPosition = new Vector2(ground1.transform.localPosition.x + groundChangePosition.x, 0);
					}
				}
				
				if (far1 != null) {
					far1.transform.Translate(new Vector3(FarRate * Time.deltaTime * speedFactor, 0, 0));
					if (far1.transform.localPosition.x <= -(farChangePosition.x /2)) {
						far1.transform.localPosition = new Vector2(far1.transform.localPosition.x + farChangePosition.x, 0);
					}
				}
			}
				
			if (sky1 != null) {
				if (sky != null) {
					sky.transform.Translate(new Vector3(SkyRate * Time.deltaTime * speedFactor, 0, 0));
					if (sky.transform.localPosition.x <= -(skyChangePosition.x /2)) {
						sky.transform.localPosition = new Vector2(sky.transform.localPosition.x + skyChangePosition.x, 0);
					}
				}
				
				if (sky1 != null) {
					sky1.transform.Translate(new Vector3(SkyRate * Time.deltaTime * speedFactor, 0, 0));
					if (sky1.transform.localPosition.x <= -(skyChangePosition.x /2)) {
						sky1.transform.localPosition = new Vector2(sky1.transform.localPosition.x + skyChangePosition.x, 0);
					}
				}
			}
		}
	}
	
}
