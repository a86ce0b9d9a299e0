/*
 * Clears the list container when this box is disabled. The exception is after a player in the list
 * has been opened, where SetOtherUserInfo keeps the items; enabling the box again resets that
 * choice.
 */
using UnityEngine;

public class PlayerProfilePlayerListBox : MonoBehaviour
{
    public PlayerProfilePlayerListContainer ListContainer;
    bool _remove = true;

    void OnEnable()
    {
        _remove = true;
    }

    void OnDisable()
    {
        if (_remove)
            ListContainer.RemoveAllItem();
    }

    public void RemoveItem(string name)
    {
        ListContainer.RemoveItem(name);
    }

    void SetOtherUserInfo(PlayerProfileData profileData)
    {
        _remove = false;
    }

}
