/*
 * Each card slot on an album page works out which card it shows from its own GameObject name,
 * which must parse as an integer starting at 1, plus its page's number times 12. Once it has album
 * data, an undiscovered card keeps a blocking cover in place. Any other card spawns one
 * PetAlbumCardPrefab under the slot, hands it the data, and fades the cover out a frame later.
 */
using System;
using System.Collections;
using UnityEngine;

public class PetAlbumCardContainer : MonoBehaviour
{
	public GameObject BlankTexture;
	public int cardIndex;
	
	private PetAlbumData Data;
	private bool printed = false;
	private GameObject CardObject = null;
	
	private int cardCountPerPage = 12;
	
	public void SetCardData(PetAlbumData data) {
		Data = data;
		printCard();
	}
	
	public void RefreshAlbumList(){
		printCard();
	}
	
	private void printCard(){
		// Runs before the null check so the index is set even without data; e.g. slot named "3" on
		// page 1 gives 2 + 12 = 14.
		cardIndex = Convert.ToInt32(gameObject.name) - 1 + transform.parent.GetComponent<PetAlbumPage>().pageNumber * cardCountPerPage;
		
		if(Data == null) {
			return;
		}
		
		if(Data.cardList[cardIndex].printType == PetAlbumActivateType.CantFind) {
			BlankTexture.SetActive(true);
			BlankTexture.GetComponent<UIWidget>().alpha = 1f;
			BlankTexture.GetComponent<BoxCollider>().enabled = true;
		}
		else {
			// Prevents a second card prefab when the page calls again while centred.
			if(printed) {
				return;
			}
			if(CardObject == null) {
				printed = true;

				GameObject PetAlbumCardPrefab = (GameObject)Resources.Load("UI/Prefab/petAlbumCard");
				CardObject = (GameObject)Instantiate(PetAlbumCardPrefab);
				CardObject.transform.parent = transform;
				CardObject.transform.localPosition = Vector3.zero;
				CardObject.transform.localScale = Vector3.one;
				
				// SetData reads this slot's cardIndex, so the index above must already be set.
				CardObject.GetComponent<PetAlbumCardPrefab>().SetData(Data);
				CardObject.GetComponent<PetAlbumCardPrefab>().PetAlbumCardPrefabPrint();
		
				BlankTexture.GetComponent<BoxCollider>().enabled = false;
				StartCoroutine(CoverAnimationBackward());
			}
		}
	}
	
	private IEnumerator CoverAnimationBackward() {
		// Waits one frame so the new card is in place before the cover animates away.
		yield return null;
		BlankTexture.GetComponent<WidgetEnableAnimation>().BackwardAnimation(true);
	}
}
