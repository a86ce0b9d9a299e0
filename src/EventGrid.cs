/*
 * Each frame, scales the centered child of this grid's UICenterOnChild to full size and shrinks
 * the child that was centered before to 0.8. The previous child is tracked by name between frames,
 * and it starts as the grid's own object.
 */
using UnityEngine;

public class EventGrid : MonoBehaviour {
	GameObject CenterBanner;
	GameObject temporaryObject;
	Vector3 CenterBannerscale;
	Vector3 BackgroundBannerScale;


	void Start () {
		CenterBannerscale = new Vector3(1f,1f,1f);
		BackgroundBannerScale = new Vector3(0.8f,0.8f,1f);
		temporaryObject = this.gameObject;

	}
	
	/// <summary>
	/// With the same name as last frame, the centered child is set to scale 1. On the first frame
	/// after a change, only the old child is scaled to 0.8, and the new one grows on the next
	/// frame.
	/// </summary>
	void Update () {

		CenterBanner = this.gameObject.GetComponent<UICenterOnChild>().centeredObject;
		if(temporaryObject.name == CenterBanner.name)
			ScaleUp();
		else
			ScaleDown();

		temporaryObject = CenterBanner;

	}


	void ScaleUp() {
		CenterBanner.transform.localScale = CenterBannerscale;
	}

	void ScaleDown() {
		temporaryObject.transform.localScale = BackgroundBannerScale;
	}

}
