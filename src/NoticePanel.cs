/*
 * Loads notices through NoticeManager and broadcasts each one for the list to add, then shows a
 * selected notice in NoticeView as a sub-popup.
 */
using UnityEngine;
using System.Collections;

public class NoticePanel : MonoBehaviour 
{
	public NoticeView NoticeView;
	
	void Start()
	{
		NoticeView.gameObject.SetActive(false);
		Singleton<NoticeManager>.Instance.UpdateNotice(UpdateNoticeDelegate);
	}
	
	void UpdateNoticeDelegate()
	{
		StartCoroutine(AddNoticeData());
	}
	
	IEnumerator AddNoticeData()
	{
		// Waits one frame before reading the notice list.
		yield return null;
		var list = Singleton<NoticeManager>.Instance.GetDataList();
		for(int i = 0 ; i < list.Count; i ++)
		{
			transform.root.BroadcastMessage(MessageID.NoticeMsg.AddNoticeMessage.ToString(), list[i]);
		}
	}

	public void ClickPanelClose()
	{
		this.gameObject.SendMessage("ClosePopup");
	}
	
	public void CloseTweenEnd()
	{
		Destroy(this.gameObject);
	}
	
	void ShowNotice(NoticeData noticeData)
	{
		NoticeView.gameObject.SetActive(true);
		NoticeView.Set(noticeData.Title, noticeData.Text, noticeData.Date);
		transform.root.BroadcastMessage(MessageID.PopupMsg.ShowSubPopup.ToString());
	}
}
