/*
 * Shows one notice's title and date in a list row that fades in, and on click broadcasts the
 * notice so NoticePanel can show it.
 */
using UnityEngine;

public class NoticeMessage : MonoBehaviour 
{
	public UIWidget Widget;
	public UILabel Date;
	public UILabel Title;
	
	NoticeData _data;

	public void Start()
	{
		Widget.alpha = 0;
		
		// Fades alpha from 0 to 1 over 0.15 seconds through UpdateAlpha, ignoring the time scale.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f,
                                                    "to", 1f,
													"time", 0.15f,
                                                    "easetype", iTween.EaseType.linear,
                                                    "ignoretimescale", true,
                                                    "onupdate", "UpdateAlpha"));
	}

	public void Set(NoticeData data)
	{
		_data = data;
		Title.text = _data.Title;
		Date.text = _data.Date;
	}

	public void ClickNoticeMessage()
	{
		transform.root.BroadcastMessage(MessageID.NoticeMsg.ShowNotice.ToString(), _data);
	}

    private void UpdateAlpha(float value)
    {
        Widget.alpha = value;
    }
}
