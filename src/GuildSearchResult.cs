/*
 * Stores a recommended guild list and hands it to the cards below via PrintGuildCards.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildSearchResult : MonoBehaviour 
{
	private List<GuildSearchResultData> guildData;

	public void RecommendedGuildListIs(List<GuildSearchResultData> data)
	{
		guildData = data;
		BroadcastMessage("PrintGuildCards", guildData);
	}
}
