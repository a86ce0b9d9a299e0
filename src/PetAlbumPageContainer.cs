/*
 * Creates the real page lazily. Every 0.1 s from the start it checks its x, and once within ±11 it
 * stops checking and instantiates one petPage. It sets the page number before SetCardPageData,
 * because the card slots read it.
 */
using UnityEngine;

public class PetAlbumPageContainer : MonoBehaviour
{
	public int pageNumber;
	public PetAlbumData petAlbumData;
	
	public GameObject PageObj;
	
	public void SetContainData(int number, PetAlbumData data) {
		pageNumber = number;
		petAlbumData = data;
		
		InvokeRepeating("PositionCheck", 0f, 0.1f);
	}
	
	private void centerObjCallback() {
	}
	
	private void PositionCheck() {
		if(transform.position.x < 11f) {
			if(transform.position.x > -11f) {
				CancelInvoke("PositionCheck");
				if(PageObj == null) {
					PageObj = (GameObject)Instantiate((GameObject)Resources.Load("UI/Prefab/petPage"));
					PageObj.layer = gameObject.layer;
					PageObj.transform.parent = transform;
					PageObj.transform.localScale = Vector3.one;
					PageObj.transform.localPosition = Vector3.zero;
					PageObj.GetComponent<PetAlbumPage>().pageNumber = pageNumber;
					PageObj.GetComponent<PetAlbumPage>().SetCardPageData(petAlbumData);
					PageObj.SetActive(true);
				}
			}
		}
	}
}
