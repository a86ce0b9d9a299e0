/*
 * Drives the buttons on another player's profile page. SetPlayerProfileInfo caches the profile and
 * sets the guild buttons: details is enabled whenever the player belongs to a guild, and
 * application only when the local user has no guild. On first use, a guild button asks the root
 * for the guild info; later clicks reuse the cached result and open the sign-up or details popup
 * through OpenGuildInfo. Friend and block actions show a confirmation popup, and only a yes answer
 * sends the request. _openPopup lets EscapeScene close an open guild or chat popup before it
 * leaves the page.
 */
using UnityEngine;

public class PlayerProfileOtherPage : MonoBehaviour
{
    public UITextureButton GuildApplication;
    public UITextureButton GuildDetails;

    PlayerProfileData _playerProfileData;
    GuildSearchResultData _guildSearchResultData;
    /// <summary>
    /// Records which guild button was pressed, so that the reply arriving later opens the matching
    /// popup.
    /// </summary>
    Type_GuildInfo _guildInfoType;
    private bool _openPopup = false;


    public void ClickChat()
    {
        _openPopup = true;
        transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.ShowChat.ToString(), _playerProfileData.UserId);
    }

    public void ClickGuildApplication()
    {
        _guildInfoType = Type_GuildInfo.GuildApplication;

        // On the first click, the reply arrives in SetGuildDetailInfo, which then calls
        // OpenGuildInfo.
        if (null == _guildSearchResultData)
            transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.RequestGuildDetailInfo.ToString(), _playerProfileData.GuildId);
        else
            OpenGuildInfo();
    }

    public void ClickGuildDetails()
    {
        _guildInfoType = Type_GuildInfo.GuildDetails;

        if (null == _guildSearchResultData)
            transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.RequestGuildDetailInfo.ToString(), _playerProfileData.GuildId);
        else
            OpenGuildInfo();
    }

    public void ClickAddFriend()
    {
        // Names are compared, not ids, so the popup does not open on the local user's own profile
        // when the names match.
        if (_playerProfileData.Name != Singleton<UserManager>.Instance.UserData.Name)
            Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Friend_Register, this.PopupDelegateAddFriend);
    }

    private void PopupDelegateAddFriend(bool yes)
    {
        if(yes)
            transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.RequestAddFriend.ToString(), _playerProfileData.UserId);
    }

    /// <summary>
    /// The count argument is not used; only the result popup is shown.
    /// </summary>
    private void ResultAddFriend(int count)
    {
        Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Friend_Register_Result);
    }

    public void ClickAddtoBlockedList()
    {
        if (_playerProfileData.Name != Singleton<UserManager>.Instance.UserData.Name)
            Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Friend_Block, this.PopupDelegateAddBlock, _playerProfileData.Name);
    }

    private void PopupDelegateAddBlock(bool yes)
    {
        if (yes)
            transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.RequestAddBlock.ToString(), _playerProfileData.UserId);
    }

    private void ResultAddBlock(int count)
    {
        Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Friend_Block_Result);
    }

    void SetPlayerProfileInfo(PlayerProfileData data)
    {
        _playerProfileData = data;

        // A GuildId above 0 marks membership; for example, a target GuildId of 12 with an own
        // GuildId of 0 enables both buttons, while an own GuildId of 5 disables only application.
        if (0 < data.GuildId)
        {
            if (0 < Singleton<UserManager>.Instance.UserData.GuildId)
                GuildApplication.isEnabled = false;
            else
                GuildApplication.isEnabled = true;

            GuildDetails.isEnabled = true;
        }
        else
        {
            GuildApplication.isEnabled = false;
            GuildDetails.isEnabled = false;
        }
    }

    void SetGuildDetailInfo(GuildSearchResultData data)
    {
        // The result is cached, so later clicks on either guild button skip the request.
        _guildSearchResultData = data;
        OpenGuildInfo();
    }

    private void OpenGuildInfo()
    {
        // None opens nothing and leaves _openPopup unchanged.
        switch (_guildInfoType)
        {
            case Type_GuildInfo.GuildApplication:
                _openPopup = true;
                transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.OpenGuildSignUpDetailInfo.ToString(), _guildSearchResultData);
                break;
            case Type_GuildInfo.GuildDetails:
                _openPopup = true;
                transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.OpenGuildDetailInfo.ToString(), _guildSearchResultData);
                break;
        }
    }

    void EscapeScene()
    {
        if (_openPopup)
        {
            transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.CloseProfilePopup.ToString());
            _openPopup = false;
        }
        else
            Singleton<SceneManager>.Instance.GoBackPage();
    }

    void ClosedProfilePopup()
    {
        _openPopup = false;
    }


    enum Type_GuildInfo
    {
        None,
        GuildApplication,
        GuildDetails

    }
}
