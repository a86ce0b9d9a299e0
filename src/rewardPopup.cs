/*
 * Reward popup with three horizontally paged grids for cards, runes and upgrades. SetRewardList
 * passes the reward page to each grid's builder. The child lists come back through the
 * set...GridChildList methods, and the card grid sends its list upward once built. Those methods
 * hide a grid's arrow buttons when it has one page or none. The arrow handlers find the centered
 * page's index in its UIGrid and center the page next to it, stopping at either end. Disabling the
 * popup destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

public class rewardPopup : MonoBehaviour {

	public GameObject CardGrid;
	public GameObject RuneGrid;
	public GameObject UpgradeGrid;
	
	UICenterOnChild CardUICenterOnChild;
	UICenterOnChild RuneUICenterOnChild;
	UICenterOnChild UpgradeUICenterOnChild;

	List<Transform> cardChildList;
	List<Transform> runeChildList;
	List<Transform> upgradeChildList;

	public GameObject cardLeftButton;
	public GameObject cardRightButton;
	public GameObject runeLeftButton;
	public GameObject runeRightButton;
	public GameObject upgradeLeftButton;
	public GameObject upgradeRightButton;
	
	void Awake () {
		// The centering components are looked up once here and reused by every scroll call.
		CardUICenterOnChild		= CardGrid.GetComponent<UICenterOnChild>();
		RuneUICenterOnChild		= RuneGrid.GetComponent<UICenterOnChild>();
		UpgradeUICenterOnChild	= UpgradeGrid.GetComponent<UICenterOnChild>();
	}
	
	/// <summary>
	/// Any disable destroys the popup, so it has to be created again before it can be shown next
	/// time.
	/// </summary>
	void OnDisable(){
		Destroy(gameObject);
	}

	public void CardScroll(GameObject direction)
	{
		// Needs the child list to be set already and at least two pages to scroll.
		if (cardChildList.Count > 1) {
			Transform tempCardChild = CardUICenterOnChild.centeredObject.transform;
			// Any direction object whose name is not "right" is treated as left.
			if(direction.name == "right")
			{
				// Example: with 3 pages and index 1 centered, "right" centers index 2. At index 2
				// the test 2 > 2 fails, so nothing happens; there is no wrap-around.
				if(cardChildList.Count - 1 > CardGrid.GetComponent<UIGrid>().GetIndex(tempCardChild) && cardChildList != null )
				{
					CardUICenterOnChild.CenterOn(cardChildList[CardGrid.GetComponent<UIGrid>().GetIndex(tempCardChild)+1]);
				}
			}
			else
			{
				if( 0 < CardGrid.GetComponent<UIGrid>().GetIndex(tempCardChild) && cardChildList != null )
				{
					CardUICenterOnChild.CenterOn(cardChildList[CardGrid.GetComponent<UIGrid>().GetIndex(tempCardChild)-1]);
				}
			}
		}
		
	}
	
	public void RuneScroll(GameObject direction)
	{
		// Same paging rule as CardScroll, applied to the rune grid.
		if (runeChildList.Count > 1) {
			Transform tempRuneChild = RuneUICenterOnChild.centeredObject.transform;
			if(direction.name == "right")
			{
				if(runeChildList.Count - 1 > RuneGrid.GetComponent<UIGrid>().GetIndex(tempRuneChild) && runeChildList != null )
				{
					RuneUICenterOnChild.CenterOn(runeChildList[RuneGrid.GetComponent<UIGrid>().GetIndex(tempRuneChild)+1]);
				}
			}
			else
			{
				if( 0 < RuneGrid.GetComponent<UIGrid>().GetIndex(tempRuneChild) && runeChildList != null )
				{
					RuneUICenterOnChild.CenterOn(runeChildList[RuneGrid.GetComponent<UIGrid>().GetIndex(tempRuneChild)-1]);
				}
			}
		}
	}
	
	public void UpgradeScroll(GameObject direction)
	{
		// Same paging rule as CardScroll, applied to the upgrade grid.
		if (upgradeChildList.Count > 1) {
			Transform tempUpgradeChild = UpgradeUICenterOnChild.centeredObject.transform;
			if(direction.name == "right")
			{
				if(upgradeChildList.Count - 1 > UpgradeGrid.GetComponent<UIGrid>().GetIndex(tempUpgradeChild) && upgradeChildList != null )
				{
					UpgradeUICenterOnChild.CenterOn(upgradeChildList[UpgradeGrid.GetComponent<UIGrid>().GetIndex(tempUpgradeChild)+1]);
				}
			}
			else
			{
				if( 0 < UpgradeGrid.GetComponent<UIGrid>().GetIndex(tempUpgradeChild) && upgradeChildList != null )
				{
					UpgradeUICenterOnChild.CenterOn(upgradeChildList[UpgradeGrid.GetComponent<UIGrid>().GetIndex(tempUpgradeChild)-1]);
				}
			}
		}
	}
	
	public void SetRewardList(RewardPage data)
	{
		// Each grid builds its own pages from the same RewardPage.
		CardGrid.GetComponent<rewardCardGrid>().MakeCardIllust(data);
		RuneGrid.GetComponent<rewardRuneGrid>().MakeRuneIllust(data);
		UpgradeGrid.GetComponent<rewardUpgradeGrid>().MakeUpgradeIllust(data);		
	}
	
	public void setCardGridChildList (List<Transform> list) {
		cardChildList = list;
			// With one page or none, both arrows are hidden. Nothing in this class shows them
			// again.
			if(cardChildList.Count <= 1 ) {
				cardLeftButton.SetActive(false);
				cardRightButton.SetActive(false);
			}
	}
	public void setRuneGridChildList (List<Transform> list) {
		runeChildList = list;
		if(runeChildList.Count <= 1 ) {
			runeLeftButton.SetActive(false);
			runeRightButton.SetActive(false);
		}
	}
	public void setUpgradeGridChildList (List<Transform> list) {
		upgradeChildList = list;
		if(upgradeChildList.Count <= 1 ) {
			upgradeLeftButton.SetActive(false);
			upgradeRightButton.SetActive(false);
		}
	}

	public void CloseRewardPage()
	{
		// Sent to this GameObject only, so a ClosePopup handler must be on one of its components.
		SendMessage("ClosePopup");
	}
}
