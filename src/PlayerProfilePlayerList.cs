/*
 * Shows the friend list or block list panel, with a count out of a fixed maximum of 100.
 * SetFriendList or SetBlockList records the list type, shows the list box and broadcasts one add
 * message per id down this object's hierarchy, where the list container creates the rows. Each
 * removal result lowers the count and removes the row named after that user id. Closing hides the
 * panel and tells the root that the popup has closed.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerProfilePlayerList : MonoBehaviour
{
    const int MaxPlayerCount = 100;
    public UILabel PlayerCount;
    public PlayerProfilePlayerListBox ListBox;
    int _currentPlayerCount;
    public Type ListType { get; set; }

    
    public enum Type
    {
        FriendList,
        BlockList
    }

    public void Awake()
    {
        // The count reads "0 / 100" until a list arrives.
        PlayerCount.text = 0 + " / " + PlayerProfilePlayerList.MaxPlayerCount;
        ListBox.gameObject.SetActive(false);
    }

    public void OnEnable()
    {
    }

    public void ClickClose()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        gameObject.SetActive(false);
        transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.ClosedProfilePopup.ToString());
    }

    public void SetFriendList(List<int> idList)
    {
        ListType = Type.FriendList;
        AddPlayerListItem(idList, MessageID.PlayerProfileMsg.AddFriendListItem);
    }

    public void SetBlockList(List<int> idList)
    {
        ListType = Type.BlockList;
        AddPlayerListItem(idList, MessageID.PlayerProfileMsg.AddBlockListItem);
    }

    void AddPlayerListItem(List<int> idList, MessageID.PlayerProfileMsg msgId)
    {
        ListBox.gameObject.SetActive(true);
        // The count is replaced by the size of the new list rather than added to; for example, 7
        // ids show "7 / 100".
        _currentPlayerCount = idList.Count;
        PlayerCount.text = _currentPlayerCount + " / " + PlayerProfilePlayerList.MaxPlayerCount;
        
        for(int i=0; i < idList.Count; ++i)
        {
            // Each id is sent by a name-matched broadcast, so rows are created by whichever
            // component below this object handles AddFriendListItem or AddBlockListItem.
            gameObject.BroadcastMessage(msgId.ToString(), idList[i]);
        }
    }

    public void ResultRemoveFriend(int userId)
    {
        _currentPlayerCount--;
        PlayerCount.text = _currentPlayerCount + " / " + PlayerProfilePlayerList.MaxPlayerCount;
        // Rows are named after their user id, which is how the container finds the row to remove.
        ListBox.RemoveItem(userId.ToString());
    }

    public void ResultRemoveBlock(int userId)
    {
        _currentPlayerCount--;
        PlayerCount.text = _currentPlayerCount + " / " + PlayerProfilePlayerList.MaxPlayerCount;
        ListBox.RemoveItem(userId.ToString());
    }


    /// <summary>
    /// Escape handling closes the list through the same path as the close button.
    /// </summary>
    void CloseProfilePopup()
    {
        ClickClose();
    }
}
