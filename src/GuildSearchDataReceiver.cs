/*
 * Switches the no-guild, create, search and result panels in response to messages by name, and
 * keeps the search result list. It also opens the guild detail popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildSearchDataReceiver : MonoBehaviour 
{
	private List<GuildSearchResultData> Data;

	public GameObject GuildMain_noGuildPanel;
	public GameObject GuildCreatePanel;
	public GameObject GuildSearchPanel;
	public GameObject GuildSearchResultPanel;
	public GameObject UIRoot;

	public GameObject GuildDetailInfoPopupPrefab;
	
	private void openNoGuildMain()
	{
		GuildMain_noGuildPanel.SetActive(true);
	}

	private void openGuildCreate()
	{
		// Hides the no-guild panel only when it is currently active.
		if(GuildMain_noGuildPanel.activeInHierarchy == true)
			GuildMain_noGuildPanel.SetActive(false);

		GuildCreatePanel.SetActive(true);
	}

	private void openGuildSearch()
	{
		if(GuildMain_noGuildPanel.activeInHierarchy == true)
			GuildMain_noGuildPanel.SetActive(false);

		GuildSearchPanel.SetActive(true);
	}

	private void SetGuildListData(List<GuildSearchResultData> data)
	{
		// The list is passed to the cards by reference, so later changes made by AddGuildListData
		// are visible to them without a new PrintGuildCards.
		Data = data;

		if (GuildSearchPanel.activeInHierarchy == true)
			GuildSearchPanel.SetActive(false);


		GuildSearchResultPanel.SetActive(true);
		// Each GuildTagPrefab under the result panel receives the list and shows its own slot.
		GuildSearchResultPanel.BroadcastMessage("PrintGuildCards", Data);

	}

	private void AddGuildListData(GuildSearchResultData data)
	{
		// If the id is already in the list, that entry is replaced; otherwise the new entry is
		// added to the list. A refresh is broadcast in both cases.
		for(int i = 0; i < Data.Count; i++)
		{
			if(Data[i].guildUniqueId.Equals(data.guildUniqueId) == true)
			{
				Data[i] = data;
				transform.root.BroadcastMessage("RefreshedGuildSearchData");
				return;
			}
		}
		Data.Add(data);
		transform.root.BroadcastMessage("RefreshedGuildSearchData");
	}

	private void DetailPopupDataIs(GuildSearchResultData data)
	{
		GameObject popup = Instantiate(GuildDetailInfoPopupPrefab) as GameObject;
		popup.transform.parent = UIRoot.transform;
		popup.transform.localScale = Vector3.one;
		// The popup receives SetDetailInfoPopup only if UIRoot lies under this object's root.
		transform.root.BroadcastMessage("SetDetailInfoPopup", data);
	}

}
