/*
 * On click, removes the slot's member: it broadcasts RemovePartyMember and fades the thumbnail
 * out.
 */
using UnityEngine;

public class HeroListPartyRemoveScript : MonoBehaviour {
	
	void OnClick()
	{
		if(GetComponent<HeroListPartySlot>()._inMember)
		{
			Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
			RemoveCurrentMember();
		}	
	}
	
	void RemoveCurrentMember()
	{
		// The party number is the parent's name as an integer. The position uses only the last
		// character of this object's name, so a name ending in 3 gives position 2.
		TargetPartyPosition position = new TargetPartyPosition();
		
		//파티 넘버.
		position.PartyNumber = System.Convert.ToInt32(transform.parent.name);
		//배열이 0부터 시작하니까 -1을 포지션 값에서 해준다.
		position.Position = System.Convert.ToInt32(name.Substring(name.Length - 1, 1)) - 1;
		
		Debug.Log("remove member : " + position.PartyNumber + ", " + position.Position);
		
		transform.root.BroadcastMessage(MessageID.PartyManagementMsg.RemovePartyMember.ToString(), position);
		
		GetComponent<HeroListPartySlot>().HeroListCardThumbnail.gameObject.GetComponent<HeroListCardThumbnail>().CloseTween();
	}
	
}
