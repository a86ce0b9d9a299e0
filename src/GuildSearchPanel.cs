/*
 * Guild search screen: requests recommended guilds, sends a name and stance search, or goes back
 * to the no-guild panel.
 */
using UnityEngine;

public class GuildSearchPanel : MonoBehaviour 
{
	public GameObject noGuildMain;
	public GameObject SearchPanel;
	public UILabel guildName;
	public UILabel stance;

	public void Touched_RecommendedGuildButton()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestRecommendGuild.ToString());
	}

	public void Touched_searchGuildButton()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		// The search is sent only when the label no longer shows the placeholder text; the payload
		// is the input value, then the stance label text.
		if(guildName.text != "Maximum 15 character")
		{
			string[] data = new string[2];
			data[0] = guildName.GetComponent<UIInput>().value;
			data[1] = stance.text;
			transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestSearchGuild.ToString(), data);
		}
	}

	public void Touched_BackButton()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		noGuildMain.SetActive(true);
		SearchPanel.SetActive(false);
	}
}
