/*
 * Builds the paged hero album grid and filters it by tab. AlbumDataIs receives HeroAlbumData and
 * redraws it under the active tab: all cards, in use, or stored. DataCutter splits the list into
 * pages of 12, each a pageContainer prefab spaced 1000 units apart along x under the grid and
 * handed to CommonPageScrollScript. Sort buttons record the sort type and broadcast
 * RequestSortData, while tab buttons recolour the tabs and rebuild the pages. A check every 0.1 s
 * hides page containers whose world x is beyond ±11 and shows the rest. Card touches broadcast a
 * detail, store or restore request depending on the active tab.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static MessageID;

public class HeroAlbumManager : MonoBehaviour {

    /// <summary>
    /// Replaced only when a non-null script is passed, so RefreshAlbumList keeps the current one.
    /// </summary>
    private HeroAlbumScene scriptObj;

    private HeroAlbumData Data;
    /// <summary>
    /// Page size. HeroAlbumPage uses the same 12 to find each slot's card index.
    /// </summary>
    private int cardCountPerPage = 12;
    private int pageToPageDistance = 1000;

    /// <summary>
    /// True for class, attribute and job sorts. AlbumPrint then leaves out cards that are still
    /// CantFind.
    /// </summary>
    private bool sortedList = false;

    public GameObject scrollViewObj;
    public GameObject grid;

    public GameObject defaultButton;
    public GameObject reserveButton;
    public GameObject activeButton;

    public Texture blueButton;
    public Texture brownButton;
    public Texture redButton;

    public GameObject SortPopup;
    public UILabel SortText;
    public UILabel CardCount;

    private int? findCount = null;

    /// <summary>
    /// Starts as CantFind, so the first AlbumDataIs prints the data as given without changing tab
    /// textures.
    /// </summary>
    private AlbumPrintType activatedType = AlbumPrintType.CantFind;
    private AlbumSortType sortType = AlbumSortType.Class;

    private List<GameObject> cardPage = new List<GameObject>();

    private void Start()
    {
        InvokeRepeating("CardPagePositionCheck", 0.1f, 0.1f);
    }

    private void CardPagePositionCheck()
    {
        for (int i = 0; i < cardPage.Count; i++)
        {
            // Pages more than 11 world units off-centre are deactivated. Pages within range are
            // activated on each check.
            if (cardPage[i].transform.position.x > 11 || cardPage[i].transform.position.x < -11)
            {
                if (cardPage[i].activeInHierarchy)
                {
                    cardPage[i].SetActive(false);
                }
            }
            else
            {
                cardPage[i].SetActive(true);
            }
        }
    }

    public void AlbumDataIs(HeroAlbumData data, HeroAlbumScene script)
    {
        Data = data;

        if (script != null)
        {
            scriptObj = script;
        }
        
        // Only these four types rebuild the pages. Any other active type leaves them as they are.
        switch (activatedType)
        {
            case AlbumPrintType.All:
                AllCards();
                break;
            case AlbumPrintType.Use:
                ActiveCards();
                break;
            case AlbumPrintType.Stored:
                StoredCards();
                break;
            case AlbumPrintType.CantFind:
                AlbumPrint(Data);
                break;
        }
    }

    private void RefreshAlbumList()
    {
        AlbumDataIs(Data, null);
    }

    private void AddCountText(int count)
    {
        // Shows the given count over the full list size, for example "8/40".
        CardCount.text = count + "/" + Data.cardList.Count;
    }

    public void AlbumPrint(HeroAlbumData data)
    {
        // Old page containers are destroyed before new ones are built. Destroy takes effect at the
        // end of the frame.
        if (cardPage.Count > 0)
        {
            for (int i = 0; i < cardPage.Count; i++)
            {
                Destroy(cardPage[i]);
            }
            cardPage.Clear();
        }

        if (sortedList)
        {
            // Filters into a new object so Data itself keeps its CantFind cards for other tabs.
            HeroAlbumData tmpData = new HeroAlbumData();
            tmpData.currentSortType = data.currentSortType;

            tmpData.cardList = new List<HeroCard_album>();

            for (int i = 0; i < data.cardList.Count; i++)
            {
                if (!data.cardList[i].printType.Equals(AlbumPrintType.CantFind))
                {
                    tmpData.cardList.Add(data.cardList[i]);
                }
            }
            DataCutter(tmpData);
        }
        else
        {
            DataCutter(data);
        }
    }

    private void DataCutter(HeroAlbumData albumData)
    {
        // Rounds up, so 25 cards make 2 full pages plus one, which is 3. 24 cards make 2 pages,
        // and 0 cards make none.
        int pageCount = albumData.cardList.Count / cardCountPerPage;

        if (albumData.cardList.Count % cardCountPerPage > 0)
            pageCount++;
        for (int i = 0; i < pageCount; i++)
        {
            GameObject cardPages = Instantiate(Resources.Load("UI/Prefab/pageContainer")) as GameObject;
            cardPages.transform.parent = grid.transform;
            cardPages.transform.localScale = Vector3.one;
            cardPages.transform.localPosition = new Vector2(pageToPageDistance * i, 0);
            // Each container gets its index and the whole filtered data and uses the index to pick
            // its part.
            cardPages.GetComponent<HeroAlbumPageContainer>().SetContainData(i, albumData);
            cardPage.Add(cardPages);
        }

        grid.GetComponent<CommonPageScrollScript>().Page = cardPage;
    }

    private void ResetScrollPos()
    {   
        // Stops any running spring animation and points its target back to x 0, keeping y.
        if (scrollViewObj.GetComponent<SpringPanel>() != null)
        {
            scrollViewObj.GetComponent<SpringPanel>().enabled = false;
            scrollViewObj.GetComponent<SpringPanel>().target = new Vector3(0, scrollViewObj.GetComponent<SpringPanel>().target.y, 0);
        }

        CommonPageScrollScript commonPageScrollScript = scrollViewObj.transform.FindChild("Grid").GetComponent<CommonPageScrollScript>();
        // The label reads the page list currently assigned to the grid, which is still the old one
        // when this runs before a rebuild.
        commonPageScrollScript.pageNumber.text = "1" + " / " + commonPageScrollScript.page.Count;

        grid.GetComponent<CommonPageScrollScript>().currentPageNumber = 0;

        // Clip offset x and panel position x are both zeroed so the view returns to the first
        // page.
        scrollViewObj.GetComponent<UIPanel>().clipOffset = new Vector2(0, scrollViewObj.GetComponent<UIPanel>().clipOffset.y);
        scrollViewObj.transform.localPosition = new Vector3(0, scrollViewObj.transform.localPosition.y, scrollViewObj.transform.localPosition.z);
    }

    public void OpenSortPopup()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        this.SortPopup.SetActive(true);
    }

    /// <summary>
    /// Number order keeps CantFind cards. The pressed object's name becomes the sort label.
    /// </summary>
    public void SortByCardNumber(GameObject text)
    {
        ResetScrollPos();

        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        sortType = AlbumSortType.Default;
        sortedList = false;
        SortText.text = text.name;
        transform.root.BroadcastMessage("RequestSortData", sortType);
        this.SortPopup.SendMessage("ClosePopup");
    }

    public void SortByClass(GameObject text)
    {
        ResetScrollPos();

        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        sortType = AlbumSortType.Class;
        sortedList = true;
        SortText.text = text.name;
        transform.root.BroadcastMessage("RequestSortData", sortType);
        this.SortPopup.SendMessage("ClosePopup");
    }

    public void SortByAttribute(GameObject text)
    {
        ResetScrollPos();

        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        sortType = AlbumSortType.Attribute;
        sortedList = true;
        SortText.text = text.name;
        transform.root.BroadcastMessage("RequestSortData", sortType);
        this.SortPopup.SendMessage("ClosePopup");
    }

    public void SortByJob(GameObject text)
    {
        ResetScrollPos();

        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        sortType = AlbumSortType.Job;
        sortedList = true;
        SortText.text = text.name;
        transform.root.BroadcastMessage("RequestSortData", sortType);
        this.SortPopup.SendMessage("ClosePopup");
    }

    /// <summary>
    /// AllCards already resets before rebuilding. The second reset after the rebuild updates the
    /// page label to the new page count.
    /// </summary>
    public void Touched_Default()
    {   
        AllCards();
        ResetScrollPos();
    }

    public void Touched_Active()
    {
        ActiveCards();
        ResetScrollPos();
    }

    public void Touched_Reserve()
    {
        StoredCards();
        ResetScrollPos();
    }

    private void AllCards()
    {
        ResetScrollPos();

        ResetButton();
        defaultButton.GetComponent<UITexture>().mainTexture = blueButton;

        activatedType = AlbumPrintType.All;
        // Only the All tab writes its type into Data. The filtered tabs set it on their temporary
        // copy.
        Data.currentSortType = activatedType;

        AlbumPrint(Data);
    }

    private void ActiveCards()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        ResetButton();
        // The Use tab highlights reserveButton, and the Stored tab highlights activeButton.
        reserveButton.GetComponent<UITexture>().mainTexture = blueButton;

        activatedType = AlbumPrintType.Use;

        HeroAlbumData tmpData = new HeroAlbumData();
        tmpData.cardList = new List<HeroCard_album>();
        tmpData.currentSortType = activatedType;

        for (int i = 0; i < Data.cardList.Count; i++) {
            // Cards marked UseAndStored appear under both the Use and Stored tabs.
            if (Data.cardList[i].printType.Equals(AlbumPrintType.Use) || Data.cardList[i].printType.Equals(AlbumPrintType.UseAndStored))
            {
                if (!Data.cardList[i].printType.Equals(AlbumPrintType.Leader))
                {
                    tmpData.cardList.Add(Data.cardList[i]);
                }
            }
        }
        AlbumPrint(tmpData);
    }

    private void StoredCards()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        ResetButton();
        activeButton.GetComponent<UITexture>().mainTexture = blueButton;

        activatedType = AlbumPrintType.Stored;

        HeroAlbumData tmpData = new HeroAlbumData();
        tmpData.cardList = new List<HeroCard_album>();
        tmpData.currentSortType = activatedType;
        
        for (int i = 0; i < Data.cardList.Count; i++)
        {
            if (Data.cardList[i].printType.Equals(AlbumPrintType.Stored) || Data.cardList[i].printType.Equals(AlbumPrintType.UseAndStored))
            {
                tmpData.cardList.Add(Data.cardList[i]);
            }
        }
        AlbumPrint(tmpData);
    }

    private void ResetButton()
    {
        defaultButton.GetComponent<UITexture>().mainTexture = brownButton;
		reserveButton.GetComponent<UITexture>().mainTexture = brownButton;
		activeButton.GetComponent<UITexture>().mainTexture = brownButton;
    }

    /// <summary>
    /// CantFind is treated as All. All asks for details using the index as a string. Use and Stored
    /// broadcast store or restore with the int index, once for each list entry that has that index,
    /// so an index not in Data sends nothing.
    /// </summary>
    private void AlbumCardTouch(int index)
    {
        if (activatedType == AlbumPrintType.CantFind)
        {
            activatedType = AlbumPrintType.All;
        }

        switch (activatedType)
        {
            case AlbumPrintType.All:
                this.transform.root.BroadcastMessage(HeroAlbumMsg.RequestDetailViewInformation.ToString(), index.ToString());
                break;

            case AlbumPrintType.Use:
                for (int i = 0; i < Data.cardList.Count; i++)
                {
                    if (index == Data.cardList[i].index)
                    {
                        this.transform.root.BroadcastMessage(HeroAlbumMsg.RequestStoreCard.ToString(), index);
                    }
                }
                break;

            case AlbumPrintType.Stored:
                for (int i = 0; i < Data.cardList.Count; i++)
                {
                    if (index == Data.cardList[i].index)
                    {
                        this.transform.root.BroadcastMessage(HeroAlbumMsg.RequestRestoreCard.ToString(), index);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Asks for details regardless of the active tab.
    /// </summary>
    private void ForceCallDetailData(int index)
    {
        this.transform.root.BroadcastMessage(HeroAlbumMsg.RequestDetailViewInformation.ToString(), index.ToString());
    }
}
