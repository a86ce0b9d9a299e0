/*
 * Fills a page's card slots once it is centred. After SetCardPageData it checks every 0.1 s, and
 * while x is within ±0.03 it passes the data to each slot whose global index exists. For example,
 * on page 2 with 30 cards only slots 0–5 are filled. The calls repeat while the page stays
 * centred.
 */
using System;
using UnityEngine;

public class PetAlbumPage : MonoBehaviour
{
        
    public int pageNumber;

    private int cardCountPerPage = 12;
	
	private PetAlbumData Data;
	
	public GameObject[] Cards;
	
	public void SetCardPageData(PetAlbumData data) {
		Data = data;
		InvokeRepeating("PositionCheck", 0.1f, 0.1f);
	}
	
	private void PositionCheck() {
		if(transform.position.x < 0.03f) {
			if(transform.position.x > -0.03f) {
				CardPrint();
			}
		}
	}
	
	private void CardPrint() {
		for(int i = 0; i < Cards.Length; i++){
			
			if(i + pageNumber * cardCountPerPage >= Data.cardList.Count) {
				break;
			}
			
			Cards[i].GetComponent<PetAlbumCardContainer>().SetCardData(Data);
		}
	}
}
