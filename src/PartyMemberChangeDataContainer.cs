using UnityEngine;

/// <summary>
/// Passes the picked candidate, or an empty id for removal, on as a party member change request.
/// </summary>
public class PartyMemberChangeDataContainer : MonoBehaviour
{
    int[] currentMemberPos = new int[2];

    /// <summary>
    /// 선택된 멤버의 파티 번호, 멤버 포지션
    /// </summary>
    /// <param name="pos"></param>
    public void SetCurrentMemberPos(int[] pos)
    {
        // Keeps the sender's array by reference rather than a copy.
        currentMemberPos = pos;
    }
    
    /// <summary>
    /// 선택된 멤버를 기존 멤버 위치에 대입
    /// </summary>
    /// <param name="candidateCardId"></param>
	public void ReportChangePos(string candidateCardId)
    {
        this.transform.root.BroadcastMessage(MessageID.PartyManagementMsg.RequestChangePartyMember.ToString(), candidateCardId);
    }

    /// <summary>
    /// 선택된 멤버 제거(default값 전송) 후, 기존 멤버 위치에 대입
    /// </summary>
    public void RemoveMember()
    {
        // An empty id asks for the slot to be cleared.
        string non = string.Empty;
        this.transform.root.BroadcastMessage(MessageID.PartyManagementMsg.RequestChangePartyMember.ToString(), non);
    }
}
