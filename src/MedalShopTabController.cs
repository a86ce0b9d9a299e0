/*
 * Switches the medal shop between three tabs, index 0 for tomes, 1 for items and 2 for heroes, and
 * starts on the tome tab. Each handler first hides every container and greys every icon. It then
 * whitens its own icon, slides the tab case to its position over 0.3 seconds, shows its container
 * and binds the one shared scroll bar to it.
 */
using UnityEngine;

/// <summary>
/// Medal shop tab controller.
/// 
/// Attached Object: UIRoot_medalScene
/// </summary>
public class MedalShopTabController : MonoBehaviour {
	public GameObject TabCase;
	public GameObject[] tabIcons;
	public Transform[] casePositions;
	public GameObject[] ScrollViewContainers;

	public UIScrollBar scrollbar;

	void Start() {
		Touched_Tome();
	}

	public void Touched_Tome() {
		ResetTabs ();
		tabIcons [0].GetComponent<UITexture> ().color = Color.white;
		iTween.MoveTo (TabCase, casePositions [0].position, 0.3f);
		ScrollViewContainers [0].SetActive (true);
		ScrollViewContainers[0].GetComponent<UIScrollView>().verticalScrollBar = scrollbar;
	}

	public void Touched_Item() {
		ResetTabs ();
		tabIcons [1].GetComponent<UITexture> ().color = Color.white;
		iTween.MoveTo (TabCase, casePositions [1].position, 0.3f);
		ScrollViewContainers [1].SetActive (true);
		ScrollViewContainers[1].GetComponent<UIScrollView>().verticalScrollBar = scrollbar;
	}

	public void Touched_Hero() {
		ResetTabs ();
		tabIcons [2].GetComponent<UITexture> ().color = Color.white;
		iTween.MoveTo (TabCase, casePositions [2].position, 0.3f);
		ScrollViewContainers [2].SetActive (true);
		ScrollViewContainers[2].GetComponent<UIScrollView>().verticalScrollBar = scrollbar;
	}

	void ResetTabs() {
		for (int i = 0; i < ScrollViewContainers.Length; i++) {
			if ( ScrollViewContainers[i].activeInHierarchy ) { ScrollViewContainers[i].SetActive(false);}
		}

		for (int i = 0; i < tabIcons.Length; i++) {
			// Unselected icons are tinted to RGB 100,100,100 at full alpha; the chosen icon is set
			// back to white afterwards.
			tabIcons [i].GetComponent<UITexture> ().color = new Color32 (100, 100, 100, 255);
		}
	}
}
