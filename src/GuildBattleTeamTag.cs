/*
 * Fills a guild battle tag's labels from one GuildBattleData: the guild name with its league in
 * brackets, the rank, and the CP.
 */
using UnityEngine;

public class GuildBattleTeamTag : MonoBehaviour {

	private GuildBattleData Data;

	public UILabel guildNameAndLeague;
	public UILabel rankAndCP;
	public UILabel cp;

	public GameObject popup;

	public void SetTag(GuildBattleData data) {
		Data = data;

		string leagueText;
		
		// Only the SPlus league is shown specially, as "S+". Every other league shows its enum
		// name.
		if (Data.league == Type_GuildLeagueLevel.SPlus) {
			leagueText = "S+";
		} else {
			leagueText = Data.league.ToString();
		}
		
		guildNameAndLeague.text = Data.guildName + "(" + leagueText + ")";
		rankAndCP.text = "Rank : " + data.rank.ToString();

		cp.text = Data.cp.ToString() + "CP";
	}

}
