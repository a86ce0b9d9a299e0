/*
 * Requests the hero list on Start, keeps the list it receives and forwards it to the card panel.
 * When one card changes, the matching entry is replaced and the panel is told to refresh it.
 */
using UnityEngine;

public class HeroDataReceiver : MonoBehaviour {

	public GameObject HeroCardPanel;

	CandidateMembers Data;
	private bool memberRemove = false;
	void Start(){

		this.transform.root.BroadcastMessage (MessageID.HeroManagement.RequestHeroListData.ToString());
	}


	//정보 불러온 카드들에게 뿌려줌
	public void SetHeroListData(CandidateMembers dataList){

		// The panel is activated first because SendMessage is only sent when the panel is active
		// in the hierarchy.
		Data = dataList;
		HeroCardPanel.SetActive(true);

		if (HeroCardPanel.activeInHierarchy) {

			HeroCardPanel.SendMessage ("CandidateListIs", Data);
		}
	}


	/// <summary>
	/// Ignored until a list has arrived.
	/// </summary>
	private void SetChangedCardData(PartyMember_ForPartyManager data){

		if (Data == null)
				return;

		// Matching is by IllustId and stops at the first match. The new data takes over the old
		// entry's party, leader, sell-box and menu flags so UI state survives the update.
		for(int i = 0 ; i < Data.CardData.Count ; i++){

			if(Data.CardData[i].IllustId == data.IllustId){

				data._isJoinedParty = Data.CardData[i]._isJoinedParty;
				data._isLeader = Data.CardData[i]._isLeader;
				data.CheckedSellBox = Data.CardData[i].CheckedSellBox;
				data.MenuOpened = Data.CardData[i].MenuOpened;

				Data.CardData[i] = data;
				break;
			}
		}

		// The refresh is sent even when no entry matched.
		HeroCardPanel.SetActive(true);
		
		if (HeroCardPanel.activeInHierarchy) {
			
			HeroCardPanel.SendMessage ("ListRefresh", data.IllustId);
		}


	}

	private void CloseCardListPanel(){
		if (HeroCardPanel.activeInHierarchy){
			HeroCardPanel.SetActive (false);
		}
	}

	/// <summary>
	/// Turning this object on also turns the card panel on.
	/// </summary>
	private void OnEnable(){
	
		HeroCardPanel.SetActive (true);
	}
}
