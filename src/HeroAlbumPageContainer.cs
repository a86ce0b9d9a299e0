/*
 * Delays building a page until it scrolls near view. SetContainData stores the page index and data
 * and starts checking every 0.1 s. The first time world x is within ±11, checking stops and a page
 * prefab is created once under this object. The page gets the same layer, index and data, then is
 * activated. Pages far from the centre therefore cost nothing until reached.
 */
using UnityEngine;

public class HeroAlbumPageContainer : MonoBehaviour
{
    public int pageNumber;
    public HeroAlbumData heroAlbumData;

    public GameObject PageObj;

    public void SetContainData(int number, HeroAlbumData data)
    {
        pageNumber = number;
        heroAlbumData = data;

        InvokeRepeating("PositionCheck", 0f, 0.1f);
    }

    void centerObjCallback() { }

    private void PositionCheck()
    {
        if (transform.position.x < 11)
        {
            if (transform.position.x > -11)
            {
                CancelInvoke("PositionCheck");
				if (null == PageObj)
				{
					PageObj = Instantiate (Resources.Load("UI/Prefab/page")) as GameObject;
                    PageObj.layer = gameObject.layer;
					PageObj.transform.parent = this.transform;
					PageObj.transform.localScale = Vector3.one;
					PageObj.transform.localPosition = Vector3.zero;
					PageObj.GetComponent<HeroAlbumPage> ().pageNumber = this.pageNumber;
					PageObj.GetComponent<HeroAlbumPage> ().SetCardPageData (heroAlbumData);

					PageObj.SetActive (true);
				}
            }
        }
    }
}
