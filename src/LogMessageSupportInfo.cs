/*
 * Runs a support request row: a countdown of the seconds left, and a button that sends a
 * battle-support packet after a confirm popup. With no battle points, or when the server answers
 * with result 19, it offers a gem-paid recharge of battle points instead. A successful answer
 * updates the user's currencies and points, picks a completion popup from what was gained, ends
 * the support on the shared LogUIData and disables the button. Battle point changes are broadcast
 * as UpdateBattlePoint in the Worldmap scene only.
 */
using UnityEngine;
using System.Collections.Generic;

public class LogMessageSupportInfo : MonoBehaviour
{
    public UILabel TimeLabel;
    public UITextureButton SupportButton;

    private int _leftTime;
    private float _checkSecond;
    private LogUIData _logUIData;

    /// <summary>
    /// Set while a recharge packet is pending, so repeated confirmations send only one; cleared
    /// when any answer arrives.
    /// </summary>
    public bool _bpCharge = false;

    public void ClickSupport()
    {
        // With no time left, the failure popup shows without asking.
        if (0 < _leftTime)
        {
            Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Assistance_Accept, ResponseAccept);
        }
        else
        {
            Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Assistance_Accept_Filed);
        }
    }

    private void ResponseAccept(bool yes)
    {
        if (yes)
        {
            // Checked again because the countdown may have reached zero while the confirm popup
            // was open.
            if (0 < _leftTime)
            {
                if (0 < Singleton<UserManager>.Instance.UserData.Bp)
                {
                    PacketResponseBattleSupport packet = new PacketResponseBattleSupport();
                    packet.Send.StageIndex = _logUIData.StageIndex;
                    packet.Send.TargetUserId = _logUIData.TargetUserId;
                    Singleton<NetworkManager>.Instance.SendPacket(packet, NetRecvResponseBattleSupport);
                }
                else
                {
                    RequestBpCharge();
                }
            }
            else
            {
                Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Assistance_Accept_Filed);
            }
        }
    }

    private void NetRecvResponseBattleSupport(PacketBase packet)
    {
        PacketResponseBattleSupport recvPacket = packet as PacketResponseBattleSupport;

        if (recvPacket.Recv.Result == 0)
        {
            // Gains are computed as new value minus old before the old values are overwritten
            // below, and they are passed to the popup as arguments.
            long gold = recvPacket.Recv.UserGold - Singleton<UserManager>.Instance.UserData.Gold;
            int medal = recvPacket.Recv.UserMedal - Singleton<UserManager>.Instance.UserData.Medal;
            int diamond = recvPacket.Recv.UserDiamond - Singleton<UserManager>.Instance.UserData.Diamond;

            Singleton<UserManager>.Instance.UserData.Medal = recvPacket.Recv.UserMedal;
            Singleton<UserManager>.Instance.UserData.Gold = recvPacket.Recv.UserGold;
            Singleton<UserManager>.Instance.UserData.Diamond = recvPacket.Recv.UserDiamond;
            Singleton<UserManager>.Instance.UserData.Bp = recvPacket.Recv.UserBp;
            Singleton<UserManager>.Instance.UserData.ChargeBp = recvPacket.Recv.ChargeBp;

            PopupNumber popupNumber = PopupNumber.Assistance_Accept_Completion1;

            // Completion1 means neither medals nor diamonds rose, 2 is medals only, 3 is diamonds
            // only and 4 is both. For example, medal +5 and diamond 0 gives Completion2.
            if (0 < medal)
            {
                if (0 < diamond)
                {
                    popupNumber = PopupNumber.Assistance_Accept_Completion4;
                }
                else
                {
                    popupNumber = PopupNumber.Assistance_Accept_Completion2;
                }
            }
            else
            {
                if (0 < diamond)
                {
                    popupNumber = PopupNumber.Assistance_Accept_Completion3;
                }
            }

            Singleton<PopupManager>.Instance.ShowMessage(popupNumber, ResponseAcceptCompletion, new object[] { gold, medal, diamond });

            // Zeroing the time also stops the countdown in Update.
            _leftTime = 0;
            TimeLabel.text = _leftTime + "s";
            _logUIData.EndSupport();
            EnableButton(false);

            UpdateWorldMapBp();
        }
        else if (recvPacket.Recv.Result == 19)
        {
            RequestBpCharge();
        }
        else
        {
            Singleton<PopupManager>.Instance.ShowErrorMessage(packet.PacketId, recvPacket.Recv.Result, null);
        }
    }

    private void RequestBpCharge()
    {
        // The gem cost shown comes from the BPChargeGemValue constant. Only a yes answer sends the
        // recharge.
        Singleton<PopupManager>.Instance.ShowMessage(
                "You want to restore the action point by consuming " + Singleton<UserManager>.Instance.GetConsts(UserManager.ConstType.BPChargeGemValue) + " Gem?",
                PopupTitle.None, PopupType.YesOrNo, (bool yes) =>
                {
                    if (yes)
                    {
                        RestoreBattlePoint();
                    }
                });
    }

    private void RestoreBattlePoint()
    {
        if (_bpCharge) return;

        _bpCharge = true;

        PacketBpCharge packet = new PacketBpCharge();
        Singleton<NetworkManager>.Instance.SendPacket(packet, RecvBpCharge, false);
    }

    private void RecvBpCharge(PacketBase packet)
    {
        PacketBpCharge realPacket = (PacketBpCharge)packet;

        if (realPacket.Recv.Result == 0)
        {
            Singleton<UserManager>.Instance.UserData.Diamond = realPacket.Recv.UserDiamond;
            Singleton<UserManager>.Instance.UserData.Bp = realPacket.Recv.UserBp;

            Singleton<PopupManager>.Instance.ShowMessage("Action point has been recovered.", PopupTitle.None, PopupType.OK, null, null);

            UpdateWorldMapBp();
        }

        // Reset on every result, so a failed recharge can be tried again.
        _bpCharge = false;
    }

    private void UpdateWorldMapBp()
    {
        if ("Worldmap" == Singleton<SceneManager>.Instance.CurrentSceneName)
        {
            // Sent as a two-item list: current points first, then the maximum.
            List<int> bp = new List<int>();
            bp.Add(Singleton<UserManager>.Instance.UserData.Bp);
            bp.Add(Singleton<UserManager>.Instance.UserData.MaxBp);

            transform.root.BroadcastMessage("UpdateBattlePoint", bp);
        }
    }

    private void ResponseAcceptCompletion(bool yes)
    {

    }

    private void SetLogMessageInfo(LogUIData data)
    {
        _logUIData = data;
        // SupportLeftSeconds starts the countdown; the label shows whole seconds with an s suffix,
        // for example 45s.
        _leftTime = data.SupportLeftSeconds;
        TimeLabel.text = _leftTime + "s";

        // A support that has already expired starts with its button disabled.
        if (0 >= _leftTime)
        {
            EnableButton(false);
        }

        GetComponent<WidgetEnableAnimation>().StartAnimation(false);
    }

    void Update()
    {
        if (0 < _leftTime)
        {
            _checkSecond += Time.deltaTime;

            // Time.deltaTime adds up until a full second has passed. Then one second comes off the
            // time left, which never goes below zero, and the sum restarts from 0.
            if (1f <= _checkSecond)
            {
                _leftTime--;
                if (0 >= _leftTime)
                {
                    _leftTime = 0;
                }

                if (null != TimeLabel)
                {
                    TimeLabel.text = _leftTime + "s";
                }

                _checkSecond = 0f;
            }

            if (0f >= _leftTime)
            {
                EnableButton(false);
            }
        }
    }
    
    private void EnableButton(bool enable)
    {
        this.SupportButton.isEnabled = enable;
    }
}
