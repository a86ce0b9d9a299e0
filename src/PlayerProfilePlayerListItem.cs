/*
 * Represents one friend or block row that fetches its data when it is scrolled into view. The
 * container sets ListType, and SetPlayerListItemId sets the user id and the object name. Update
 * then asks the root for the player info, once, when the row's world y is between -3.8 and 3.7.
 * SetPlayerListItemInfo accepts only data for its own id, shows the contents along with the friend
 * or block controls, and plays the enable animation. Clicking the player requests the full
 * profile, and the matching reply loads the PlayerProfile scene.
 */
using UnityEngine;

public class PlayerProfilePlayerListItem : MonoBehaviour
{
    public int UserId { get; set; }
    public PlayerProfilePlayerList.Type ListType { get; set; }

    // ui
    public GameObject Friend;
    public GameObject Block;
    public GameObject Container;

    bool _isRequest = false;
    PlayerProfileData _playerProfileData;
    PlayerProfileData _playerSearchResultProfileData;
    bool _requestOtherUser = false;

    void Awake()
    {
        // The contents and both sets of controls stay hidden until matching data arrives.
        Friend.SetActive(false);
        Block.SetActive(false);
        Container.SetActive(false);
    }

    void SetPlayerListItemId(int userId)
    {
        this.UserId = userId;

        // The object name becomes the id text, which the container's RemoveItem matches on.
        name = userId.ToString();
    }

    void SetPlayerListItemInfo(PlayerProfileData data)
    {
        // Info replies reach every row, so each row takes only the data for its own user.
        if(UserId == data.UserId)
        {
            _playerProfileData = data;
            Container.SetActive(true);
            // The id is sent down into Container's children with the same message.
            Container.BroadcastMessage(MessageID.PlayerProfileMsg.SetPlayerListItemId.ToString(), UserId);

            switch (ListType)
            {
                case PlayerProfilePlayerList.Type.FriendList:
                    Friend.SetActive(true);
                    break;
                case PlayerProfilePlayerList.Type.BlockList:
                    Block.SetActive(true);
                    break;
            }

            GetComponent<WidgetEnableAnimation>().StartAnimation(false);
        }
    }

    void Update()
    {
        // A UserId of 0 means no id is assigned, and _isRequest limits the request to a single
        // send.
        if (0 < UserId && false == _isRequest)
        {
            // The bounds are exclusive world y values; for example, a row at y 4.0 waits until
            // scrolling brings it below 3.7.
            if (-3.8f < transform.position.y && 3.7f > transform.position.y)
            {
                Debug.Log("name:" + name);
                transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.RequestPlayerInfo.ToString(), UserId);
                _isRequest = true;
            }
        }
    }
    
    public void ClickChat()
    {
        transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.ShowChat.ToString(), UserId);
    }

    public void ClickRemoveFriend()
    {
        transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.RequestRemoveFriend.ToString(), UserId);
    }

    public void ClickRemoveBlock()
    {
        transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.RequestRemoveBlock.ToString(), UserId);
    }

    public void ClickPlayer()
    {
        _requestOtherUser = true;
        // This uses the id from the loaded data, so it needs SetPlayerListItemInfo to have run
        // first.
        transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.RequestOtherUserInfo.ToString(), _playerProfileData.UserId);
	}

	void SetOtherUserInfo( PlayerProfileData profileData )
	{
		// Every row receives the reply, but only the row that was clicked acts on it.
		if( _requestOtherUser && _playerProfileData.UserId == profileData.UserId )
		{
			_playerSearchResultProfileData = profileData;
			Singleton<SceneManager>.Instance.LoadScene( "PlayerProfile", new SceneManager.LoadedScene( LoadedPlayerProfile ), false );

			_requestOtherUser = false;
		}
	}

	void LoadedPlayerProfile( )
	{
		transform.root.BroadcastMessage( MessageID.PlayerProfileMsg.SetPlayerProfileInfo.ToString( ), _playerSearchResultProfileData );
	}
}
