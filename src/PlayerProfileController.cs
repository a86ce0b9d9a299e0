/*
 * Hides all four profile panels on Awake. It remembers the user id from RequestProfileInfo, and
 * when profile data arrives it shows either the own-profile or the other-player page.
 */
using UnityEngine;

public class PlayerProfileController : MonoBehaviour
{
    public GameObject MyPage;
    public GameObject OtherPage;
    public GameObject Chat;
    public GameObject PlayerList;
    
    private int _currentUserId;
    
    private void RequestProfileInfo(int userId)
    {
        _currentUserId = userId;
    }
    
    private void Awake()
    {
        MyPage.SetActive(false);
        OtherPage.SetActive(false);
        Chat.SetActive(false);
        PlayerList.SetActive(false);
    }
    
    private void SetPlayerProfileInfo(PlayerProfileData profileData)
    {
        // Compares the last requested id, not profileData.UserId, so a request must come first;
        // until then the id is 0.
        if (Singleton<UserManager>.Instance.UserId == _currentUserId) {
            MyPage.SetActive(true);
        } else {
            OtherPage.SetActive(true);
        }
    }
}
