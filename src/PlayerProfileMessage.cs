/*
 * Represents one chat row that stays hidden until its message data arrives. After the container
 * gives the row a MessageId, Update waits until the row's world y lies between -2.1 and 2.7 and
 * then asks the root for that message, once. SetMessageInfo accepts only data carrying the
 * matching id, shows the My or Other layout, and stops further updates. A click either closes the
 * chat panel, for the local user's own messages, or requests the other user's profile.
 * SetOtherUserInfo then turns the reply into a PlayerProfile scene load.
 */
using UnityEngine;

public class PlayerProfileMessage : MonoBehaviour 
{
    public GameObject MyMessage;
    public GameObject OtherMessage;
    public ulong MessageId { get; set; }
    bool _setData = false;
    bool _isRequest = false;
    int _targetUserId;                      // 대상 유저의 ID
    string _targetName;                     // 대상 유저의 이름
    bool _requestOtherUser = false;

    PlayerProfileData _playerSearchResultProfileData;
    PlayerProfileChatData _playerProfileChatData;

    public PlayerProfileChatData PlayerProfileChatData
    {
        get { return _playerProfileChatData; }
    }

    private void Awake()
    {
        // Both layouts start hidden, and a MessageId of 0 means no message is assigned, so Update
        // does nothing until the container sets an id.
        MyMessage.SetActive(false);
        OtherMessage.SetActive(false);

        MessageId = 0;
    }

    private void SetMessageInfo(PlayerProfileChatData data)
    {
        if (_setData)
            return;
        

        // Message data is broadcast to every row, so each row keeps only the data carrying its own
        // MessageId.
        if (MessageId == data.MessageId)
        {
            GameObject target = null;
            
            switch(data.BoxType)
            {
                case PlayerProfileChatData.UIType.My:
                    target = MyMessage;
                    break;
                case PlayerProfileChatData.UIType.Other:
                    target = OtherMessage;
                    break;
            }

            if (null != target)
            {
                target.SetActive(true);
                target.BroadcastMessage(MessageID.PlayerProfileMsg.SetMessageInfo.ToString(), data);
            }

            // Once this is set, Update stops and any later data for this row is rejected.
            _setData = true;
            _targetUserId = data.UserId;
            _targetName = data.Name;
            _playerProfileChatData = data;


            GetComponent<WidgetEnableAnimation>().StartAnimation(false);
        }
    }

    private void Update()
    {
        if (_setData)
            return;
        
        // _isRequest limits the request to a single send, even while the row stays in range.
        if (0 < MessageId && false == _isRequest)
        {
            // The bounds are exclusive world y values; for example, a row at y 3.0 waits until
            // scrolling brings it below 2.7.
            if (-2.1f < transform.position.y && 2.7f > transform.position.y)
            {
                transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.RequsetMessage.ToString(), MessageId);
                _isRequest = true;
            }
        }
    }

    public void ClickMessage()
    {
        _requestOtherUser = true;
        // For the local user's own message, the chat panel is closed rather than a profile being
        // opened.
        if (Singleton<UserManager>.Instance.UserId == _targetUserId)
        {
            PlayerProfileChatPanel chatPanel = GetComponentInParent<PlayerProfileChatPanel>();

            if( null != chatPanel)
                chatPanel.ClickClose();
        }
        else
        {
            transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.RequestOtherUserInfo.ToString(), _targetUserId);
        }
    }

    private void SetOtherUserInfo(PlayerProfileData profileData)
    {
        // Every row receives the reply, so _requestOtherUser limits the scene load to the row that
        // was actually clicked.
        if(_targetUserId == profileData.UserId && _requestOtherUser)
        {
            _playerSearchResultProfileData = profileData;
            Singleton<SceneManager>.Instance.LoadScene("PlayerProfile", new SceneManager.LoadedScene(LoadedPlayerProfile), false);

            _requestOtherUser = false;
        }
    }

    /// <summary>
    /// Runs from the scene-load callback and broadcasts the saved profile under this row's root.
    /// </summary>
    void LoadedPlayerProfile()
    {
        transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.SetPlayerProfileInfo.ToString(), _playerSearchResultProfileData);
    }

}
