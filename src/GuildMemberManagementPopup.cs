/*
 * Confirmation popup for member management. SetPopupData stores the action and the member and
 * writes the question. The OK button broadcasts the matching request from the root with the
 * member's uniqueId and then closes; Close only closes. SetPopupData must be called first, because
 * OK reads userData.
 */
using UnityEngine;

public class GuildMemberManagementPopup : MonoBehaviour
{
    public UILabel message;

    GuildMember.OrderType orderType;
    GuildMember userData;
    
    public void SetPopupData(GuildMember.OrderType type, GuildMember data)
    {
        orderType = type;
        userData = data;

        System.Text.StringBuilder stb = new System.Text.StringBuilder();

        // An order type outside the three cases leaves the message empty.
        switch(orderType)
        {
            case GuildMember.OrderType.GiveMasterAuth:
                stb.Append("Will you appoint '");
                stb.Append(userData.name);
                stb.Append("' as the master?");
                break;
            case GuildMember.OrderType.GiveManagerAuth:
                stb.Append("Will you appoint '");
                stb.Append(userData.name);
                stb.Append("' as the manager?");
                break;
            case GuildMember.OrderType.MemberKick:
                stb.Append("Do you want to expel '");
                stb.Append(userData.name);
                stb.Append("'?");
                break;
        }
        
        message.text = stb.ToString();
    }
    
    public void Touched_OkButton()
    {
        switch(orderType)
        {
            case GuildMember.OrderType.GiveMasterAuth:

                transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestDelegateMaster.ToString(), userData.uniqueId);

                break;
            case GuildMember.OrderType.GiveManagerAuth:

                transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestDelegateManager.ToString(), userData.uniqueId);

                break;
            case GuildMember.OrderType.MemberKick:

                transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestKickMember.ToString(), userData.uniqueId);

                break;
        }

        // ClosePopup goes to the components on this same object. It runs after any broadcast,
        // including for an order type that matched no case.
        SendMessage("ClosePopup");

    }

    public void Touched_Close()
    {
        SendMessage("ClosePopup");
    }
}
