/*
 * Builds and scrolls the paged album. AlbumDataIs stores the data, resets the scroll position and
 * buttons, and reprints. Printing destroys the old pages and, in a sorted mode, drops undiscovered
 * cards. DataCutter then creates one page container per 12 cards, spaced 1000 local units apart on
 * x, and gives the list to the grid's page scroller. A check every 0.1 s hides pages more than 11
 * world units from x = 0. The sort buttons set the mode and broadcast RequestSortData; pages are
 * rebuilt on the next AlbumDataIs.
 */
using System.Collections.Generic;
using UnityEngine;

public class PetAlbumManager : MonoBehaviour
{
	private PetAlbumScene scriptObj;
	
	private int cardCountPerPage = 12;
	
	private int pageToPageDistance = 1000;
	
	private PetAlbumData Data;
	
	private bool sortedList = false;
	
	private AlbumSortType sortType = AlbumSortType.Class;
	private List<GameObject>cardPage = new List<GameObject>();
	
	public GameObject scrollViewObj;
	public GameObject grid;
	public GameObject defaultButton;
	public GameObject reserveButton;
	public GameObject activeButton;
	public Texture blueButton;
	public Texture brownButton;
	public Texture redButton;
	public GameObject SortPopup;
	public UILabel sortText;
	public UILabel countText;
	
	// Use this for initialization
	void Start ()
	{	
		InvokeRepeating("CardPagePositionCheck", 0.1f, 0.1f);
	}
	
	private void CardPagePositionCheck() {
		
		for(int i=0; i<cardPage.Count; i++) {
			// Hides only pages that are still active; pages inside the ±11 band are always
			// switched back on.
			if(cardPage[i].transform.position.x > 11f || cardPage[i].transform.position.x < -11f) {
				if(cardPage[i].activeInHierarchy) {
					cardPage[i].SetActive(false);
				}
			}
			else {
				cardPage[i].SetActive(true);
			}
		}
	}
	
	public void AlbumDataIs(PetAlbumData data, PetAlbumScene script) {
		Data = data;
		
		// A null script keeps the earlier one, which is how RefreshAlbumList reprints with the
		// same data.
		if(script != null) {
			scriptObj = script;
		}
		
		AllCards();
	}
	
	private void RefreshAlbumList() {
		AlbumDataIs(Data, null);
	}
	
	private void AddCountText(int count) {
		// Shows count over total cards, e.g. 30 and 120 cards gives "30/120".
		countText.text = count+"/"+Data.cardList.Count;
	}
	
	public void AlbumPrint(PetAlbumData data) {
		
		if(cardPage.Count > 0) {
			for(int i=0; i<cardPage.Count; i++) {
				Destroy(cardPage[i]);
			}
			
			cardPage.Clear();
		}
		
		// True for class and attribute sorting; the filter keeps list order. The card slots then
		// index into this shorter list.
		if(sortedList) {
			PetAlbumData sortedData = new PetAlbumData();
			sortedData.cardList = new List<PetCard_album>();
			
			for(int i = 0; i < data.cardList.Count; i++) {
				if(!data.cardList[i].printType.Equals(PetAlbumActivateType.CantFind)) {
					sortedData.cardList.Add(data.cardList[i]);
				}
			}
			
			DataCutter(sortedData);
		}
		else {
			DataCutter(data);
		}
	}
	
	private void DataCutter(PetAlbumData albumData) {
		
		// Rounds up: 25 cards give 2 full pages plus 1 = 3, 24 give 2, and 0 give none.
		int pageCount = albumData.cardList.Count / cardCountPerPage;
		
		if(albumData.cardList.Count % cardCountPerPage > 0) {
			pageCount++;
		}
		
		for(int i=0; i<pageCount; i++) {
			GameObject pageContainer = (GameObject)Instantiate(Resources.Load<GameObject>("UI/Prefab/petPageContainer"));
			pageContainer.transform.parent = grid.transform;
			pageContainer.transform.localScale = Vector3.one;
			pageContainer.transform.localPosition = new Vector2(pageToPageDistance * i, 0);
			
			pageContainer.GetComponent<PetAlbumPageContainer>().SetContainData(i, albumData);
			cardPage.Add(pageContainer);
		}
		
		// The scroller gets this same list object, not a copy.
		grid.GetComponent<CommonPageScrollScript>().Page = cardPage;
	}
	
	private void ResetScrollPos() {
		if(scrollViewObj.GetComponent<SpringPanel>() != null) {
			// Stops a running spring and zeroes its target x so it cannot pull the view back.
			scrollViewObj.GetComponent<SpringPanel>().enabled = false;
			scrollViewObj.GetComponent<SpringPanel>().target = new Vector3(0, scrollViewObj.GetComponent<SpringPanel>().target.y, 0);
		}
		
		CommonPageScrollScript PageInformation = scrollViewObj.transform.FindChild("Grid").GetComponent<CommonPageScrollScript>();
		
		PageInformation.pageNumber.text = "1" + " / " + PageInformation.page.Count;
		grid.GetComponent<CommonPageScrollScript>().currentPageNumber = 0;
		// Clip offset x and position x are zeroed together so the panel's clipping and its
		// position stay matched.
		scrollViewObj.GetComponent<UIPanel>().clipOffset = new Vector2(0, scrollViewObj.GetComponent<UIPanel>().clipOffset.y);
		scrollViewObj.transform.localPosition = new Vector3(0, scrollViewObj.transform.localPosition.y, scrollViewObj.transform.localPosition.z);
	}

	private void ResetButton() {
		defaultButton.GetComponent<UITexture>().mainTexture = brownButton;
		reserveButton.GetComponent<UITexture>().mainTexture = brownButton;
		activeButton.GetComponent<UITexture>().mainTexture = brownButton;
	}

	public void OpenSortPopup() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		SortPopup.SetActive(true);
	}
	
	public void SortByNumber() {
		ResetScrollPos();
		
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		sortType = AlbumSortType.Default;
		sortedList = false;
		SortPopup.SendMessage("ClosePopup");
		transform.root.BroadcastMessage("RequestSortData", sortType);
		sortText.text = "Sort By CardNumber";
	}
	
	public void SortByClass() {
		ResetScrollPos();
		
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		sortType = AlbumSortType.Class;
		sortedList = true;
		SortPopup.SendMessage("ClosePopup");
		transform.root.BroadcastMessage("RequestSortData", sortType);
		sortText.text = "Sort By Class";
	}

	public void SortByAttribute() {
		ResetScrollPos();
		
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		sortType = AlbumSortType.Attribute;
		sortedList = true;
		SortPopup.SendMessage("ClosePopup");
		transform.root.BroadcastMessage("RequestSortData", sortType);
		sortText.text = "Sort By Attribute";
	}
	
	private void AllCards() {
		ResetScrollPos();
		ResetButton();
		// All three buttons turn brown first, then the default one turns blue.
		defaultButton.GetComponent<UITexture>().mainTexture = blueButton;
		
		AlbumPrint(Data);
	}
}
