/*
 * Fills a guild detail popup from one search result; OK plays a click and sends ClosePopup to this
 * object, and CloseTweenEnd destroys it.
 */
using UnityEngine;

public class GuildDetailInformationPopup : MonoBehaviour 
{

	public UILabel guildName;

	public UILabel masterName;

	public UILabel policy;

	public UILabel memberCount;

	public UILabel league;

	public UILabel guildMessage;

	public void SetDetailInfoPopup(GuildSearchResultData Data)
	{
		guildName.text = Data.guildName;
		
		masterName.text = "Master : " + Data.guildMastersName;
		
		policy.text = "Stance : " + Data.policy;
		
		memberCount.text = "Member : " + Data.memberCount.ToString();
		
		// SPlus is written out as "S+" because an enum member name cannot contain '+'.
		if(Data.league == Type_GuildLeagueLevel.SPlus)
		{
			league.text = "League : " + "S+";
		}
		else
		{
			league.text = "League : " + Data.league.ToString();
		}
		
		// Messages over 100 characters are cut to the first 100; a null message is assigned as is.
		if(Data.guildMessage != null && Data.guildMessage.Length > 100)
		{
			guildMessage.text = Data.guildMessage.Substring(0, 100);
		}
		else
		{
			guildMessage.text = Data.guildMessage;
		}
	}

	public void Touched_OkButton()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		SendMessage("ClosePopup");
	}

	void CloseTweenEnd()
	{
		Destroy(this.gameObject);
	}
}
