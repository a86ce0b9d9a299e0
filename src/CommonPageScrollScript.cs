/*
 * Drives a paged NGUI scroll: the UICenterOnChild callback reports which page object is centered,
 * and its index becomes currentPageNumber. That index is shown either by activating one dot or by
 * an "n / total" label. GoNextPage and GoPreviousPage center a neighbouring page and wrap at both
 * ends, and the reset methods move the parent panel back to x = 0.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof (UIGrid))]
[RequireComponent (typeof (UICenterOnChild))]
public class CommonPageScrollScript : MonoBehaviour {
    public List<GameObject> page;
    public List<GameObject> dot;
    public UILabel pageNumber;

    public enum PageScrollType { Dot, PageNumber }
    public PageScrollType PageIndicatorType;

    UICenterOnChild uiCenterComponent;
    public int currentPageNumber;

	void Start () {

        uiCenterComponent = GetComponent<UICenterOnChild>();

        switch(PageIndicatorType)
        {
            case PageScrollType.Dot :
                // The indicator type is read only in Start, so changing PageIndicatorType later
                // does not change the callback.
                uiCenterComponent.onCenter = ChangeIndicatorState;
                break;
            case PageScrollType.PageNumber :
                uiCenterComponent.onCenter = ChangePageNumber;
                break;
            default :
                break;
        }

        currentPageNumber = 0;
	}

    public void ResetPage()
    {
        currentPageNumber = 0;

        // Reuses an existing SpringPanel on the parent or adds one, then points it at the origin;
        // enabling it animates the panel back to the first page.
        if(transform.parent.GetComponent<SpringPanel>() == null)
        {
            SpringPanel spring = transform.parent.gameObject.AddComponent<SpringPanel>();
            spring.target = Vector3.zero;
        }
        else
            transform.parent.gameObject.GetComponent<SpringPanel>().target = Vector3.zero;

        transform.parent.GetComponent<SpringPanel>().enabled = true;
    

    }

    public void ResetPageWithPetAlbum()
    {
        currentPageNumber = 0;
        // Jumps at once instead of animating: it zeroes the panel's x position and its clip offset
        // x together, keeping y, so content and clipping stay aligned.
        transform.parent.GetComponent<UIPanel>().transform.localPosition = new Vector3 (0, transform.parent.GetComponent<UIPanel>().transform.localPosition.y, 0);
        transform.parent.GetComponent<UIPanel>().clipOffset = new Vector2(0, transform.parent.GetComponent<UIPanel>().clipOffset.y);
    }

    public List<GameObject> Page
    {
        set
        {
            page = value;
            // A new list shows page 1 of its count, e.g. 5 pages gives "1 / 5"; currentPageNumber
            // is not reset here.
            if (pageNumber != null)
                    pageNumber.text = 1 + " / " + page.Count;
        }
 
        get
        {
            return page;
        }
    }

    void ChangeIndicatorState(GameObject isCenteredObject)
    {
        for (int i = 0; i < dot.Count; i++)
        {
            if (dot[i].activeInHierarchy)
                dot[i].SetActive(false);
        }

        // dot needs at least as many entries as page, because the centered page's index picks the
        // dot to activate.
        for (int i = 0; i < page.Count; i++)
        {
            if(isCenteredObject == page[i])
            {
                currentPageNumber = i;
                dot[i].SetActive(true);
            }
        }
    }

    void ChangePageNumber(GameObject isCenteredObject)
    {
        for (int i = 0; i < page.Count; i++)
        {
            if (isCenteredObject == page[i])
            {
                currentPageNumber = i;
                pageNumber.text = (i + 1).ToString() + " / " + page.Count.ToString();
            }
        }
    }

    public void GoNextPage()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        // Wraps, so from the last page (e.g. index 4 of 5) it centers page 0; the centering
        // callback then updates currentPageNumber.
        if (currentPageNumber < page.Count - 1)
        {
            uiCenterComponent.CenterOn(page[currentPageNumber + 1].transform);
        }
        else
        {
           uiCenterComponent.CenterOn(page[0].transform);
        }
    }

    public void GoPreviousPage()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        if (currentPageNumber > 0)
        {
            uiCenterComponent.CenterOn(page[currentPageNumber - 1].transform);
        }
        else
        {
            uiCenterComponent.CenterOn(page[page.Count - 1].transform);
        }
    }
}
