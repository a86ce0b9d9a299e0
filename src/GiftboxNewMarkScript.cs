/*
 * Shows or hides a count badge for gifts when it gets the GiftboxNewMarkCountIs message, and keeps
 * the last count so the badge can be shown again on re-enable.
 */
using UnityEngine;

public class GiftboxNewMarkScript : MonoBehaviour {
	public GameObject GiftboxNewMark;
	int gift;

	/// <summary>
	/// A positive count activates the badge and writes the number into its UILabel. Zero or a
	/// negative count hides the badge.
	/// </summary>
	void GiftboxNewMarkCountIs(int giftCount){
		gift = giftCount;
		if (giftCount > 0) {
			GiftboxNewMark.SetActive(true);
			GiftboxNewMark.GetComponent<UILabel>().text = giftCount.ToString();}
		else {
			if (GiftboxNewMark.activeInHierarchy)
				GiftboxNewMark.SetActive(false);}
	}

	/// <summary>
	/// Shows the badge again if the last stored count was positive and the badge is not active in
	/// the hierarchy.
	/// </summary>
	void OnEnable(){
		if (gift > 0 && GiftboxNewMark.activeInHierarchy == false)
			GiftboxNewMark.SetActive(true);
	}
}
