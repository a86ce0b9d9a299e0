/*
 * Passes album messages between scenes. Album data reaches the manager only while the album panel
 * is active. A detail request hides the album, keeps the monster info, and loads the detail scene
 * additively, or destroys an existing detail view. The kept info answers the detail view's
 * GetMonsterDetailData broadcast.
 */
using UnityEngine;

public class PetAlbumReceiver : MonoBehaviour
{
    private PetAlbumScene scriptObj;
	
	public GameObject albumPanel; 

	private MonsterDetailInformation monsterDetailInformation;
	
	public GameObject UIRoot;
		
	#region Action

    void Awake() {
        scriptObj = GameObject.Find("PetAlbum").GetComponent<PetAlbumScene>();
    }
    
    private void SetPetAlbumData(PetAlbumData data) {
		if(albumPanel.activeInHierarchy){
        	albumPanel.GetComponent<PetAlbumManager>().AlbumDataIs(data, scriptObj);
		}
	}
	
	private void PetAlbumActive() {
		albumPanel.SetActive(true);
	}
	
	public void SetDetailInformationData(MonsterDetailInformation IData){
		monsterDetailInformation = IData;
		
		if(albumPanel.activeInHierarchy) {
			albumPanel.SetActive(false);
		}
		GameObject subRoot = GameObject.Find("CardDetailRoot");
		
		GameObject PetDetailPanel = GameObject.Find("SceneRoot/HeroAlbum/PetAlbumDetailView");
		
		// If a detail view already exists it is destroyed and no new scene is loaded.
		if(PetDetailPanel != null) {
			Destroy(PetDetailPanel);
		}
		else {
			Application.LoadLevelAdditive("PetAlbumDetailView");
		}
	}
	
	private void GetMonsterDetailData() {
		transform.root.BroadcastMessage("MonsterDetailInformationIs", monsterDetailInformation);
	}

	#endregion
}
