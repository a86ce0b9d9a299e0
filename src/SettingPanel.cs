/*
 * Settings popup. Start fills the ID and version labels, sets each switch from the sound manager
 * and player settings, and shows either the Google account link button or the switch button. Each
 * switch click toggles its switch and stores the returned value, and the address buttons open
 * pages taken from player settings. Google link and switch run as platform calls behind a loading
 * overlay; their responses hide it and update account info. A completed switch only sets a flag,
 * and the next Update clears the signed key and reconnects to the game server.
 */
using System;
using UnityEngine;

public class SettingPanel : MonoBehaviour
{
    public SettingOnOffSwitch Sound;
    public SettingOnOffSwitch SoundEffect;
    public SettingOnOffSwitch Orientation;
    public SettingOnOffSwitch TouchEffect;
    public SettingOnOffSwitch Notification_FullAp;

    public UILabel IGGID;
    public UILabel Version;

    public GameObject LinkButton;
    public GameObject SwitchButton;

    private bool _reconnect = false;

    public void Start()
    {
        // Shows the account ID and the bundle version.
        IGGID.text = "JALVEDOR ID : " + Singleton<UserManager>.Instance.JALVEDORInfo.Id;
        Version.text = "Version : " + PlayerSettingManager.Instance.BundleVersion;
        
        Sound.Set(Singleton<SoundManager>.Instance.IsEnableBGM);
        SoundEffect.Set(Singleton<SoundManager>.Instance.IsEnableEffect);
        
        Orientation.Set(PlayerSettingManager.Instance.Orientation);
        TouchEffect.Set(PlayerSettingManager.Instance.TouchEffect);
        Notification_FullAp.Set(PlayerSettingManager.Instance.Notification_FullAp);


        /// 구글 로그인 연결 여부
        LinkButton.SetActive(false);
        SwitchButton.SetActive(false);

        if (Singleton<UserManager>.Instance.JALVEDORInfo.IsGoogleBind)
        {
            SwitchButton.SetActive(true);
        }
        else
        {
            LinkButton.SetActive(true);
        }
    }
    
    private void Update()
    {
        // The reconnect runs here, from the frame loop, after ResponseGoogleSwitch has set the
        // flag; clearing the flag makes it happen once.
        if (_reconnect)
        {
            Debug.Log("SettingPanel:Reconnect");
            // The stored signed key is emptied before reconnecting.
            PlayerSettingManager.Instance.JALVEDORSignedKey = string.Empty;
            Singleton<NetworkManager>.Instance.Reconnect(NetworkManager.ServerType.Game);
            _reconnect = false;
        }
    }

    public void ClickSound()
    {
        // Toggle's return value becomes the stored setting, keeping the switch and the setting in
        // step.
        Singleton<SoundManager>.Instance.SetEnableBGM(Sound.Toggle());
    }

    public void ClickSoundEffect()
    {
        Singleton<SoundManager>.Instance.SetEnableEffect(SoundEffect.Toggle());
    }

    public void ClickOrientation()
    {
        PlayerSettingManager.Instance.Orientation = Orientation.Toggle();
       
    }

    public void ClickTouchEffect()
    {
        PlayerSettingManager.Instance.TouchEffect = TouchEffect.Toggle();
    }

    public void ClickNotification_FullAp()
    {
        PlayerSettingManager.Instance.Notification_FullAp = Notification_FullAp.Toggle();
    }

    public void ClickFacebook()
    {
        Application.OpenURL(PlayerSettingManager.Instance.WebSddress_Facebook);
    }

    public void ClickTwitter()
    {
        Application.OpenURL(PlayerSettingManager.Instance.WebSddress_Twitter);
    }

    public void ClickForum()
    {
        Application.OpenURL(PlayerSettingManager.Instance.WebSddress_Forum);
    }

    public void ClickLiveSupport()
    {
        Application.OpenURL(PlayerSettingManager.Instance.WebAddress_SendATicket);
    }

    public void ClickTip()
    {
        Application.OpenURL(PlayerSettingManager.Instance.WebAddress_Tip);
    }

    public void ClickGoogleLink()
    {
        // The overlay stays up until ResponseGoogleLink hides it.
        Singleton<LoadingAnimationManager>.Instance.Show();

        AndroidCallLinkGoogleAccount call = new AndroidCallLinkGoogleAccount();
        call.ResponseDelegate = ResponseGoogleLink;
        Singleton<AndroidManager>.Instance.Call(call);
    }

    public void ClickGoogleSwitch()
    {
        Singleton<LoadingAnimationManager>.Instance.Show();

        AndroidCallSwitchGoogleAccount call = new AndroidCallSwitchGoogleAccount();
        call.ResponseDelegate = ResponseGoogleSwitch;
        Singleton<AndroidManager>.Instance.Call(call);
    }

    public void ClickSendATicket()
    {
        Application.OpenURL(PlayerSettingManager.Instance.WebAddress_SendATicket);
    }

    public void ClickTermsOfService()
    {
        Application.OpenURL(PlayerSettingManager.Instance.TermsOfService);
    }

    public void ClickPrivacyPolicy()
    {
        Application.OpenURL(PlayerSettingManager.Instance.PrivacyPolicy);
    }

    public void ClickClose()
    {
        // Sends ClosePopup to components on this object; CloseTweenEnd destroys the object
        // afterwards.
        this.SendMessage("ClosePopup");
    }

    private void CloseTweenEnd()
    {
        Destroy(gameObject);
    }

    private void ResponseGoogleLink(AndroidCallBase androidCall)
    {
        // The overlay is hidden before any check, so even a call that ends without sign-in clears
        // it.
        Singleton<LoadingAnimationManager>.Instance.Hide();

        // A NONE login type returns early and leaves the buttons as they were; otherwise the email
        // is updated and the switch button replaces the link button.
        AndroidCallLinkGoogleAccount call = androidCall as AndroidCallLinkGoogleAccount;

        // 로그인 하지 않음
        if (UserManager.JALVEDORAccountInfo.JALVEDORLoginType.NONE.ToString() == call.Recv.LoginType) return;

        // 계정 정보 업데이트
        Singleton<UserManager>.Instance.JALVEDORInfo.Email = call.Recv.Email;


        SwitchButton.SetActive(true);
        LinkButton.SetActive(false);
    }

    private void ResponseGoogleSwitch(AndroidCallBase androidCall)
    {
        Singleton<LoadingAnimationManager>.Instance.Hide();

        // A NONE login type returns early; any other result updates account info and schedules a
        // reconnect.
        AndroidCallSwitchGoogleAccount call = androidCall as AndroidCallSwitchGoogleAccount;

        // 로그인 하지 않음
        if (UserManager.JALVEDORAccountInfo.JALVEDORLoginType.NONE.ToString() == call.Recv.LoginType) return;

        // 게스트 로그인 선택한 경우 다르게 해야 할 일
        if (UserManager.JALVEDORAccountInfo.JALVEDORLoginType.GUEST.ToString() == call.Recv.LoginType)
        {
            // Choosing guest sets the next-login flag instead of updating the email.
            Singleton<UserManager>.Instance.JALVEDORInfo.IsNextGeuestLogin = true;
        }
        // 계정 정보 바뀜
        else
        {
            Singleton<UserManager>.Instance.JALVEDORInfo.Email = call.Recv.Email;            
        }

        // Picked up by Update on the next frame.
        _reconnect = true;

    }
}
