/*
 * Checks the typed guild name's length, then broadcasts a guild-create request to the whole UI
 * root; the back button swaps back to the no-guild panel.
 */
using UnityEngine;

public class GuildCreatePanel : MonoBehaviour 
{
	public GameObject noGuildMain;
	public GameObject createPanel;

	public GameObject guildName;
	public UILabel guildPolicy;
	public UILabel comment;

	public void Touched_createButton()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		// Accepts lengths 3 to 15: "ab" (2) and a 16-character name both fall to the popup
		// message.
		if(guildName.GetComponent<UIInput>().value.Length > 2 && guildName.GetComponent<UIInput>().value.Length < 16)
		{
			// The payload order is name input value, policy label text, comment input value.
			string[] data = new string[3];
			data[0] = guildName.GetComponent<UIInput>().value;
			data[1] = guildPolicy.text;
			data[2] = comment.GetComponent<UIInput>().value;
			
			transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestGuildCreate.ToString(), data);
		}
		else
		{
			PopupManager.Instance.ShowMessage("Guild name's length is 3~15 only");
		}
	}

	public void Touched_BackButton()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		noGuildMain.SetActive(true);
		createPanel.SetActive(false);
	}
}
