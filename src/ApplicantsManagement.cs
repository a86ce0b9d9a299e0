/*
 * Fills a fixed set of applicant cards from a received list: it hides every card first, and shows
 * a popup instead of cards when the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class ApplicantsManagement : MonoBehaviour {

	public GameObject[] ApplicantCards;

	void ApplicantDataListIs (List<ApplicantData> data ) 
	{
		OffApplicantCards();

		if(data.Count < 1){
			Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Guild_NoRegistrationApplicant, null);
			return;
		}

		// Entry i goes to card i, so the list must not be longer than ApplicantCards.
		for(int i = 0; i < data.Count; i++) {
			ApplicantCards[i].SetActive( true );
			ApplicantCards[i].SendMessage( "ApplicantDataIs" , data[i] );
		}
	}

	void CallBackButton (bool yes){
		GetComponent<GuildApplicantDataReceiver>().Touched_BackButton();
	}

	void OffApplicantCards () {
		// Assumes ApplicantCards holds at least 20 elements.
		for(int i=0;i<20;i++) {
			if(ApplicantCards[i].activeInHierarchy) ApplicantCards[i].SetActive( false );
		}
	}

}
