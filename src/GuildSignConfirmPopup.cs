/*
 * Confirmation popup for joining a guild: it shows the guild's details and on OK broadcasts a
 * sign-up with the guild's id, then asks to close.
 */
using UnityEngine;

public class GuildSignConfirmPopup : MonoBehaviour 
{
	private GuildSearchResultData Data;
	
	public UILabel guildName;
	
	public UILabel masterName;
	
	public UILabel policy;
	
	public UILabel memberCount;
	
	public UILabel league;
	
	public UILabel guildMessage;
	
	private void SignUpConfirmPopupOn(GuildSearchResultData guildData)
	{
		Data = guildData;
		printLabels();
	}

	private void printLabels()
	{
		guildName.text = Data.guildName;
		
		masterName.text = "Master : " + Data.guildMastersName;
		
		policy.text = "Stance : " + Data.policy;
		
		memberCount.text = "Member : " + Data.memberCount.ToString();

		// The league is turned into an int: 4 is shown as "S+", any other value is cast back to
		// Type_GuildLeagueLevel and its name shown.
		if(System.Convert.ToInt32(Data.league) == 4)
		{
			league.text = "League : " + "S+";
		}
		else
		{
			league.text = "League : " + ((Type_GuildLeagueLevel)System.Convert.ToInt32(Data.league)).ToString();
		}
		
		// Messages over 100 characters are cut to 100; null passes through.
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
		// The sign-up goes out before ClosePopup, while Data is still set.
		transform.root.BroadcastMessage(MessageID.GuildUIMsg.SignUpGuild.ToString(), Data.guildUniqueId);
		SendMessage("ClosePopup");
	}

	public void Touched_CloseButton()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		SendMessage("ClosePopup");
	}

	void CloseTweenEnd()
	{
		// Called by name when the close tween ends; destroys the popup.
		Destroy(this.gameObject);
	}
}
