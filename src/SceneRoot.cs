using UnityEngine;
using System.Security.Cryptography;
using System;
using System.Text;

public class SceneRoot : MonoBehaviour
{
    public GameObject menus;

    MD5 _md5 = MD5.Create();
    DateTime _saveServerTime = DateTime.UtcNow; 

    void Awake()
    {        
        PlayerSettingManager.Instance.Setting();
        Singleton<SceneManager>.Instance.Initialize();
        Singleton<SceneManager>.Instance.Menus = menus;
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 30;
#if UNITY_ANDROID
        Input.multiTouchEnabled = false;
        SA_Singleton<ImmersiveMode>.instance.EnableImmersiveMode();
#endif
        
        PlayerPrefs.SetString("GamePlayTime", string.Empty);

        
        if (string.Empty == PlayerPrefs.GetString("GameUUID", string.Empty))
        {
            string uuid = ToHex(_md5.ComputeHash(Guid.NewGuid().ToByteArray()), false);
            PlayerPrefs.SetString("GameUUID", uuid);
        }

        if (string.Empty == PlayerPrefs.GetString("NewbieCheck", string.Empty))
        {
            PlayerPrefs.SetString("NewbieCheck", DateTime.Now.ToString());
        }
                         
    }

    void Start()
    {
        menus.SetActive(false);
        
        Singleton<SceneManager>.Instance.LoadScene("Login");
    }

    string ToHex(byte[] bytes, bool upperCase)
    {
        StringBuilder result = new StringBuilder(bytes.Length * 2);

        for (int i = 0; i < bytes.Length; i++)
        {
            result.Append(bytes[i].ToString(upperCase ? "X2" : "x2"));
        }

        return result.ToString();
    }

    void OnApplicationPause(bool pause)
    {
        if (ServerTimeManager.Instance.IsSetServerTime)
        {
            if (pause)
            {
                _saveServerTime = ServerTimeManager.Instance.GetServerDateTime();
            }
            else
            {
                Debug.Log("OnApplicationPause");
                DateTime currentTime2 = ServerTimeManager.Instance.GetServerDateTime();
                if ((_saveServerTime.Year != currentTime2.Year) || (_saveServerTime.Month != currentTime2.Month) || (_saveServerTime.Day != currentTime2.Day))
                {
                    Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Server_Disconnected, (yes) =>
                    {
                        if (yes)
                        {
                            Singleton<NetworkManager>.Instance.Reconnect(NetworkManager.ServerType.Game);
                        }
                        else
                        {
                            Application.Quit();
                        }
                    });
                }
            }
        }

        if (PlayerSettingManager.Instance.Notification_FullAp)
        {
            if (Singleton<UserManager>.Instance.UserData == null)
            {
                return;
            }
            if (pause && Singleton<UserManager>.Instance.UserData.ChargeBp > 3 && Singleton<UserManager>.Instance.UserData.Bp != Singleton<UserManager>.Instance.UserData.MaxBp)
            {
                int ID = SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification("Guardian League", "Your AP is full!", Singleton<UserManager>.Instance.UserData.ChargeBp);
            }
            else
            {
                SA_Singleton<AndroidNotificationManager>.instance.CancelAllLocalNotifications();
            }
        }

#if UNITY_ANDROID
        if (false == pause)
        {
            SA_Singleton<ImmersiveMode>.instance.EnableImmersiveMode();
        }
#endif
    }
}
