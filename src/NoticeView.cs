/*
 * Displays a notice's title and text; closing hides it and broadcasts HideSubPopup, which reaches
 * this view again only while it is active.
 */
using UnityEngine;

public class NoticeView : MonoBehaviour 
{
	public UILabel Title;
	public UILabel Text;

	public void Set(string title, string text,string date)
	{
		Title.text = title;
		Text.text = text;
	}
	
	public void ClickClose()
	{
		this.gameObject.SetActive(false);
		transform.root.BroadcastMessage(MessageID.PopupMsg.HideSubPopup.ToString());
	}
	
	void HideSubPopup()
	{
		ClickClose();
	}
}
