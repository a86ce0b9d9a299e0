/*
 * Fills one album page. Once SetCardPageData is given data, it checks every 0.1 s whether its
 * world x is within ±0.03, meaning the page is centred. On each check while centred it hands the
 * whole data set to each card slot whose overall index, pageNumber times 12 plus the slot, is
 * inside the list. For example, page 2 with 30 cards fills slots 0 to 5 (indices 24 to 29).
 */
using UnityEngine;
using System;

public class HeroAlbumPage : MonoBehaviour {

    public GameObject[] Cards;

    private HeroAlbumData Data;
    public int pageNumber;
    private int cardCountPerPage = 12;

    public void SetCardPageData(HeroAlbumData data)
    {
        Data = data;
        InvokeRepeating("PositionCheck", 0.1f, 0.1f);
    }

    private void PositionCheck()
    {
        if (transform.position.x < 0.03f)
        {
            if (transform.position.x > -0.03f)
            {
                CardPrint();
            }
        }
    }

    private void CardPrint()
    {
        for (int i = 0; i < Cards.Length; ++i)
        {
            if (i + pageNumber * cardCountPerPage >= Data.cardList.Count)
                break;

            Cards[i].GetComponent<HeroAlbumCardContainer>().SetCardData(Data);
        }
    }
}
