/*
 * Sends the player to a review page and claims its reward. Click_OK opens the URL set by SetUrl
 * and requests the reward. RecvGoogleReviewReward applies the server's answer and then closes the
 * popup. Closing is sent as "ClosePopup" to this GameObject's own components, and CloseTweenEnd
 * destroys the object.
 */
using UnityEngine;

public class AppraisalPopup : MonoBehaviour
{
    string _url;
    public static bool IsOpenedPopup = false;

    public void Click_OK()
    {
        // Without a URL from SetUrl, OK only closes the popup and no reward is requested.
        if (!string.IsNullOrEmpty(_url))
        {
            Application.OpenURL(_url);

            Singleton<NetworkManager>.Instance.SendPacket(new PacketGetGoogleReviewReward(), RecvGoogleReviewReward, true);
        }
        else
        {
            Click_Close();
        }
        
    }

    private void RecvGoogleReviewReward(PacketBase packet)
    {
        PacketGetGoogleReviewReward recvPacket = packet as PacketGetGoogleReviewReward;

        // Result 0 marks the review as done, takes the server's diamond total and broadcasts true.
        // An already-received result marks it done without changing diamonds and broadcasts false.
        // Any other code shows an error. Every path then closes the popup.
        if (recvPacket.Recv.Result == 0)
        {
            Singleton<UserManager>.Instance.UserData.GoogleAppraisal = true;
            Singleton<UserManager>.Instance.UserData.Diamond = recvPacket.Recv.UserDiamond;
            
            transform.root.BroadcastMessage(MessageID.LobbyMsg.CompletedGoogleAppraisal.ToString(), true, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            ResultID resultId = (ResultID)recvPacket.Recv.Result;
            if (resultId == ResultID.Error_AlreadyReceived)
            {
                Singleton<UserManager>.Instance.UserData.GoogleAppraisal = true;
                transform.root.BroadcastMessage(MessageID.LobbyMsg.CompletedGoogleAppraisal.ToString(), false, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                Singleton<PopupManager>.Instance.ShowErrorMessage(packet.PacketId, recvPacket.Recv.Result, null);
            }
        }
        Click_Close();
    }

    public void Click_Close()
    {
        gameObject.SendMessage("ClosePopup");
    }

    void CloseTweenEnd()
    {
        Destroy(gameObject);
    }

    public void SetUrl(string url)
    {
        _url = url;
    }
}
