/*
 * Drives the monthly card popup. OnEnable works out from server time whether today's reward can be
 * collected and how many days to show. Touched_Collect sends one collect request for each time the
 * panel is shown. ReceiveMonthlyCard closes the popup, updates user data by result, and broadcasts
 * UpdateMonthlyCardIcon so the lobby's card button is refreshed.
 */
using System;
using UnityEngine;

public class LobbyMonthlyCardPanel : MonoBehaviour
{
    public UITextureButton CollectButton;
    public UILabel ObtainedDaysLabel;
    public UILabel ShutdownLable;

    /// <summary>
    /// Blocks repeated collect requests. Only OnEnable resets it.
    /// </summary>
    public bool _collected;

    public void OnEnable()
    {
        _collected = false;

        if (PurchaseManager.Instance.IsPurchasedMonthlyCard)
        {
            var timeNow = ServerTimeManager.Instance.GetServerDateTime();
            // Drops the time of day, so the day comparisons below run from midnight of the server
            // date.
            timeNow = new DateTime(timeNow.Year, timeNow.Month, timeNow.Day);

            TimeSpan daysSpanPurchasedFromToday = Singleton<UserManager>.Instance.UserData.ExpireMcDateTime - Singleton<UserManager>.Instance.UserData.LastMcDateTime;

            if (daysSpanPurchasedFromToday.TotalDays < 1) // daily reward has been expired.
            {
                CollectButton.isEnabled = false;
                ObtainedDaysLabel.text = "0 Days";
            }
            else
            {
                // Collecting is allowed when at least one whole day lies between the last
                // collection and today's midnight.
                CollectButton.isEnabled = (timeNow - Singleton<UserManager>.Instance.UserData.LastMcDateTime).TotalDays >= 1;

                TimeSpan daysSpanTodayToExpireMc = Singleton<UserManager>.Instance.UserData.ExpireMcDateTime - timeNow;
                // The days left are rounded up and never go below zero. One more is added when
                // today's reward is still open. Example: an expiry 3.5 days after midnight gives
                // 4, shown as "5 Days" if collectable.
                int obtainedDays = (int)Math.Ceiling(daysSpanTodayToExpireMc.TotalDays);
                if (obtainedDays < 0)
                {
                    obtainedDays = 0;
                }

                if (CollectButton.isEnabled)
                {
                    obtainedDays++;
                }

                ObtainedDaysLabel.text = obtainedDays + " Days";
            }

            ShutdownLable.text = "( " + Singleton<UserManager>.Instance.UserData.ExpireMc + " )";
        }
        else
        {
            ObtainedDaysLabel.text = "0";
            CollectButton.isEnabled = false;
        }
    }

    public void Touched_Collect()
    {
        if (_collected)
        {
            return;
        }
        else
        {
            _collected = true;
        }

        var packet = new PacketReceiveMonthlyCard();
        Singleton<NetworkManager>.Instance.SendPacket(packet, ReceiveMonthlyCard, true);
    }

    private void ReceiveMonthlyCard(PacketBase packet)
    {
        var receiveMcPacket = packet as PacketReceiveMonthlyCard;
        var resultId = (ResultID)receiveMcPacket.Recv.Result;

        // The popup closes before the result is checked, whatever the outcome.
        Touched_Close();

        if (resultId == ResultID.Succeed)
        {
            Singleton<UserManager>.Instance.UserData.Diamond = receiveMcPacket.Recv.UserDiamond;
            Singleton<UserManager>.Instance.UserData.LastMc = receiveMcPacket.Recv.LastMc;
            Singleton<UserManager>.Instance.UserData.ExpireMc = receiveMcPacket.Recv.ExpireMc;

            transform.root.BroadcastMessage(MessageID.LobbyMsg.UpdateUserData.ToString());

            Singleton<PopupManager>.Instance.ShowToast("This gem has been paid normally.");
        }
        else
        {
            switch (resultId)
            {
                case ResultID.Error_Expired_Time:
                    Singleton<PopupManager>.Instance.ShowToast("Expired Time");

                    // An expired card clears both string fields to "0".
                    Singleton<UserManager>.Instance.UserData.LastMc = "0";
                    Singleton<UserManager>.Instance.UserData.ExpireMc = "0";
                    break;

                case ResultID.Error_AlreadyReceived:
                    Singleton<PopupManager>.Instance.ShowToast("Already Received");
                    // Already received: the last collection time is set to the current server
                    // time.
                    Singleton<UserManager>.Instance.UserData.LastMcDateTime = ServerTimeManager.Instance.GetServerDateTime();
                    break;

                default:
                    Singleton<PopupManager>.Instance.ShowErrorMessage(packet.PacketId, receiveMcPacket.Recv.Result);
                    break;
            }
        }

        // Sent for every result. NotifyButton has a method of this name that shows or hides the
        // card button.
        transform.root.BroadcastMessage(MessageID.LobbyMsg.UpdateMonthlyCardIcon.ToString());
    }

    public void Touched_Close()
    {
        gameObject.SendMessage("ClosePopup");
    }
}
