/*
 * Handles the buttons on the local player's own profile page. Each button plays a click sound,
 * sets _openPopup, and then either opens a sub panel or broadcasts a request for chat, the friend
 * list or the block list to the root. The profile cached by SetPlayerProfileInfo supplies the user
 * id and the comment. EscapeScene uses _openPopup to choose between closing the open popup by
 * broadcast and going back a page. ClosedProfilePopup clears the flag when a popup closes itself.
 */
using UnityEngine;

public class PlayerProfileMyPage : MonoBehaviour
{
    public GameObject SearchPanel;
    public PlayerProfilePlayerList PlayerList;
    public PlayerProfileCommentEditPanel CommentEdit;

    PlayerProfileData _playerProfileData;
    private bool _openPopup = false;

    /// <summary>
    /// The sub panels start hidden, so the page opens with none of them showing.
    /// </summary>
    void Awake()
    {
        CommentEdit.gameObject.SetActive(false);
        PlayerList.gameObject.SetActive(false);

    }

    void OnEnable()
    {
        // The search panel is closed every time the page is enabled again.
        SearchPanel.SetActive(false);
    }

    public void ClickChat()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        _openPopup = true;
        // This needs SetPlayerProfileInfo to have cached the profile first.
        transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.ShowChat.ToString(), _playerProfileData.UserId);
    }
    
    public void ClickPalyerSearch()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        _openPopup = true;
        SearchPanel.SetActive(true);
    }

    public void ClickFriendList()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        _openPopup = true;
        PlayerList.gameObject.SetActive(true);
        transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.RequsetFriendList.ToString());
    }

    public void ClickBlockedList()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        _openPopup = true;
        PlayerList.gameObject.SetActive(true);
        transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.RequsetBlockList.ToString());
    }


    public void ClickCommentEdit()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        _openPopup = true;
        CommentEdit.SetComment(_playerProfileData.Comment);
        CommentEdit.gameObject.SetActive(true);
    }

    private void SetPlayerProfileInfo(PlayerProfileData data)
    {
        _playerProfileData = data;
    }

    void SetEditComment(string comment)
    {
        // The edited comment is written into the cached profile, which is then broadcast again so
        // every listener, this page included, refreshes from the same data.
        _playerProfileData.Comment = comment;
        transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.SetPlayerProfileInfo.ToString(), _playerProfileData);
    }

	void EscapeScene()
	{
        // The first escape with a popup open only closes that popup; the next escape leaves the
        // page.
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
}
