/*
 * Rotates an NGUI banner carousel whose centering is done by a UICenterOnChild on the grid. Start
 * caches that component and the banner it is centered on. Each frame, Update restarts a timer
 * whenever the centered banner changes. After five seconds with no change it steps one banner to
 * the right. BannerScrolling finds the centered banner by name in Banners and centers its
 * neighbour, wrapping at both ends. SetBannerData replaces the list, so the list must be set
 * before any scroll runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventBannerScroll : MonoBehaviour {
	public GameObject grid;
	public List<GameObject> Banners;
	public GameObject left;
	public GameObject right;
	/// <summary>
	/// The banner seen last frame, so Update can tell a change made by dragging or by code.
	/// </summary>
	private GameObject currentCenteredObject;
	private float autoScrollTimer;
	private UICenterOnChild centerOnChildComponent;

	
	private void Start() {
		centerOnChildComponent = grid.GetComponent<UICenterOnChild>();
		currentCenteredObject = centerOnChildComponent.centeredObject;
	}

	/// <summary>
	/// Gives every banner the new total count, re-lays out the grid, then centers on the first
	/// banner 0.1 s later through Invoke.
	/// </summary>
	public void SetBannerData(List<GameObject> obj) {
		Banners = obj;
		for(int i = 0; i < Banners.Count; i++) {
			Banners[i].GetComponent<BannerScaleChanger>().BannerCount = Banners.Count;
		}
		grid.GetComponent<UIGrid>().Reposition();
		Invoke("bannerAlign",0.1f);
	}

	private void bannerAlign() {
		centerOnChildComponent.CenterOn(Banners[0].transform);
	}

	/// <summary>
	/// A change in the centered banner resets the timer, so a banner chosen by hand stays shown for
	/// a full five seconds.
	/// </summary>
	private void Update() {
		if(centerOnChildComponent.centeredObject != currentCenteredObject) {
			currentCenteredObject = centerOnChildComponent.centeredObject;
			autoScrollTimer = 0f;
		}
		autoScrollTimer += Time.deltaTime;
		if(autoScrollTimer > 5f) {
			autoScrollTimer = 0f;
			BannerScrolling(right);
		}
	}

	/// <summary>
	/// Banners are matched by name, so names must be distinct. Example with 3 banners: right from
	/// index 2 wraps to 0, and left from index 0 wraps to 2. If nothing is centered, or the
	/// argument is neither left nor right, nothing happens.
	/// </summary>
	public void BannerScrolling(GameObject direction) {
		for(int i = 0; i < Banners.Count; i++) {
			if(centerOnChildComponent.centeredObject!= null && centerOnChildComponent.centeredObject.name == Banners[i].name) {
				if(direction == right) {
					if(i < Banners.Count - 1) {
						centerOnChildComponent.CenterOn(Banners[i + 1].transform);
						return;
					}
					else {
						centerOnChildComponent.CenterOn(Banners[0].transform);
						return;
					}
				}
				else if(direction == left) {
					if(i > 0) {
						centerOnChildComponent.CenterOn(Banners[i-1].transform);
						return;
					}
					else {
						centerOnChildComponent.CenterOn(Banners[Banners.Count - 1].transform);
						return;
					}
				}
			}
		}
	}
}
