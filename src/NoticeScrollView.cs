/*
 * Adds one grid row per notice; the row prefab must carry NoticeMessage on its first child.
 */
using UnityEngine;

public class NoticeScrollView : MonoBehaviour 
{
	public Object Message;
	public UIGrid Grid;
	
	void AddNoticeMessage(NoticeData data)
	{
		var go = Instantiate(Message) as GameObject;
		Grid.AddChild(go.transform);
		go.transform.localScale = Vector3.one;
		
		var noticeMessage = go.transform.GetChild(0).GetComponent<NoticeMessage>();
		noticeMessage.Set(data);
	}
}
