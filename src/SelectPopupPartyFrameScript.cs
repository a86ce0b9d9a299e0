/*
 * Takes the party page data from whichever character-select popup variant is attached to
 * CharacterSelectPopup, restores the last viewed party index from PlayerPrefs, and slides this
 * frame so that party is in view. After that, UICenterOnChild drives page changes. The scroll
 * buttons ask it to center a neighbouring party, and its onCenter callback updates the index and
 * indicator dots, broadcasts the index to the root and shows that party. SaveCurrentParty stores
 * the index so the next Start reopens the same page.
 */
using System;

using UnityEngine;

public class SelectPopupPartyFrameScript : MonoBehaviour {

	public PartyPage PartyData;
	public GameObject CharacterSelectPopup;

	/// <summary>
	/// Index into both Parties and PartyPageIndicator, so both arrays need at least as many entries
	/// as the highest index reached.
	/// </summary>
	private int CurrentPartyIndicator;

	public GameObject[] Parties;
	public GameObject[] PartyPageIndicator;

	private UICenterOnChild onCenterCallback;
	
	// Use this for initialization
	void Start () {
		// The three popup variants are tried in order. If none is present, PartyData keeps
		// whatever was assigned in the inspector.
		if(CharacterSelectPopup.GetComponent<CharacterSelectPopupScript>() != null)
		{
			PartyData = CharacterSelectPopup.GetComponent<CharacterSelectPopupScript>().PPage;
		}
		else if(CharacterSelectPopup.GetComponent<CharacterSelectPopupScript_guildBattle>() != null)
		{
			PartyData = CharacterSelectPopup.GetComponent<CharacterSelectPopupScript_guildBattle>().PPage;
		}
		else if(CharacterSelectPopup.GetComponent<CharacterSelectPopupScript_EventDungeon>() != null)
		{
			PartyData = CharacterSelectPopup.GetComponent<CharacterSelectPopupScript_EventDungeon>().PPage;
		}
		onCenterCallback = GetComponent<UICenterOnChild>();
		if (PlayerPrefs.HasKey("CurrentPartyPage"))
			CurrentPartyIndicator = PlayerPrefs.GetInt("CurrentPartyPage");
		else
			CurrentPartyIndicator = 0;
		PartyPageMover();
		// The callback is hooked up only after the first PartyPageMover, so the restored position
		// does not trigger a broadcast.
		onCenterCallback.onCenter = isGridOnCenter;
	}
	
	public void MemberLabelOn ()
	{
		Parties[CurrentPartyIndicator].SetActive(true);
	}
	
	public void PartyPageMover()
	{
		// Each party page is 500 units wide. For example, index 2 puts the frame at x = -1000.
		transform.localPosition = new Vector3(CurrentPartyIndicator*-500, 0);
		
		PartyPageIndicatorOff();
		PartyPageIndicator[CurrentPartyIndicator].SetActive(true);		
		MemberLabelOn();
	}
	
	public void isGridOnCenter(GameObject centeredObject)
	{
		// Only the first character of the centered object's name is parsed, so page names must
		// start with one digit; for example, "2Party" gives index 2.
		CurrentPartyIndicator = Convert.ToInt32(centeredObject.name.Substring(0,1));
		PartyPageIndicatorOff();
		PartyPageIndicator[CurrentPartyIndicator].SetActive(true);
		transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetUserCardGroupIndex.ToString(), CurrentPartyIndicator);
		MemberLabelOn();
	}
	
	public void PartyPageScrolling(GameObject direction) //scroll to the one side
	{
		// Paging wraps around: next from the last party centers party 0, and previous from party 0
		// centers the last one. Any other button name counts as previous.
		if(direction.name== "PartyPageNext")
		{
			if(CurrentPartyIndicator <  Parties.Length-1)
			{
				onCenterCallback.CenterOn(Parties[CurrentPartyIndicator+1].transform);
			}
			else
			{
				onCenterCallback.CenterOn(Parties[0].transform);
			}
		}
		else
		{
			if(CurrentPartyIndicator > 0)
			{
				onCenterCallback.CenterOn(Parties[CurrentPartyIndicator-1].transform);
			}
			else
			{
				onCenterCallback.CenterOn(Parties[Parties.Length-1].transform);
			}
		}
	}
	
	private void PartyPageIndicatorOff()
	{
		for(int i = 0 ; i < PartyPageIndicator.Length ; i++)
		{
			PartyPageIndicator[i].SetActive(false);
		}
	}
	
	public void SaveCurrentParty () {
		PlayerPrefs.SetInt("CurrentPartyPage", CurrentPartyIndicator);
	}
}
