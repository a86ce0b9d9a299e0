/*
 * Shows purchase results: a bought card gets a new animation panel created under UIRoot, and other
 * items get the result popup with the item name.
 */
using UnityEngine;

/// <summary>
/// Medal shop purchased result receriver.
/// 
/// Attached Object: UIRoot_medalScene/purchaseResult
/// </summary>
public class MedalShopPurchasedResultReceriver : MonoBehaviour {
	public GameObject animPanelPrefab;
	public GameObject resultPopup;
	public GameObject UIRoot;

	public void SetPurchasedCardAnimation( scoutResultData cardData ) {
		GameObject genAnimPanelObj = Instantiate(animPanelPrefab ) as GameObject;
		genAnimPanelObj.transform.parent = UIRoot.transform;
		genAnimPanelObj.transform.localScale = Vector3.one;
		// The data is sent only when the new panel is active in the hierarchy, so an inactive
		// prefab or an inactive parent means it gets none.
		if (genAnimPanelObj.activeInHierarchy) {
			genAnimPanelObj.SendMessage ("SelectedAnimationListIs", cardData);
		}
	}

	public void SetPurchasedItemMessage( string itemName ) {
		resultPopup.SetActive (true);
		if (resultPopup.activeInHierarchy) {
			resultPopup.SendMessage("SetResultLabel", itemName);
		}
	}
}
