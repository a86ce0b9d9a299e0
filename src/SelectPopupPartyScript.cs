/*
 * Binds one party page to its PartyData entry and shows that entry's bonus MP. The entry index is
 * the whole name of this GameObject, parsed as an integer, into the parent frame's PartyPageList.
 * While enabled, a coroutine checks the members' world x positions every 0.2 seconds, showing
 * members inside a narrow band and hiding the rest.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class SelectPopupPartyScript : MonoBehaviour {
	public PartyData data;
	
	public UILabel PartyBonusMP;
	public GameObject[] Members;
	
	void OnEnable () {
		PartyMemberPositionChecker();
	}

	void Start () {
		// The object's name must be a plain integer such as "1", and the parent must carry
		// SelectPopupPartyFrameScript.
		data = transform.parent.GetComponent<SelectPopupPartyFrameScript>().PartyData.PartyPageList[System.Convert.ToInt32( ((GameObject)gameObject).name )];
		PartyBonusMP.text = data.bonusMP.ToString();
	}

	void OnDisable () {
		// The coroutine was started by name, so it must also be stopped by name.
		StopCoroutine ("CheckPosition");
	}

	private void PartyMemberPositionChecker()
	{
		StartCoroutine("CheckPosition");
	}
	
	private IEnumerator CheckPosition()
	{
		while(1>0)
		{
			for(int i = 0 ; i < Members.Length ; i++)
			{
				// The bounds are strict: only members whose world x lies between 0 and 5 count as
				// on screen.
				if(Members[i].transform.position.x > 0 && Members[i].transform.position.x < 5)
				{
					Members[i].SetActive(true);
					// The fade-in replays only when the alpha is 0, which happens after the member
					// was hidden below.
					if(Members[i].GetComponent<UIWidget>().alpha == 0)
					{
						Members[i].GetComponent<WidgetEnableAnimation>().StartAnimation(true);
					}
				}
				else if(Members[i].activeInHierarchy)
				{
						Members[i].SetActive(false);
						// Zeroing alpha on hide makes the fade-in play again the next time this
						// member comes into view.
						Members[i].GetComponent<UIWidget>().alpha = 0;
				}
			}
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	/// <summary>
	/// Repeats the Start lookup so the label can be refreshed by message after PartyPageList
	/// changes.
	/// </summary>
	void SelectPopupDataRefresh()
	{
		data = transform.parent.GetComponent<SelectPopupPartyFrameScript>().PartyData.PartyPageList[System.Convert.ToInt32( ((GameObject)gameObject).name )];
		PartyBonusMP.text = data.bonusMP.ToString();
	}
}
