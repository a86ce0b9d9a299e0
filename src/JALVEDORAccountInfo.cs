/*
 * Holds the account details returned by the platform login calls. It keeps the account id in
 * PlayerPrefs so the id survives restarts. The id is read lazily, the login type is kept as an
 * enum and set from its name, and the forum address is passed straight on to PlayerSettingManager
 * rather than kept here.
 */
using UnityEngine;

public partial class UserManager : Singleton<UserManager>
{
    // IGG에 요청한 정보
    public class JALVEDORAccountInfo
    {
        public enum JALVEDORLoginType
        {
            NONE,
            GUEST,
            GOOGLE_PLAY,
            JALVEDOR
        }

        string _jalvedorId      = string.Empty;
        public string AccessKey = string.Empty;
        public bool IsGoogleBind;

        public string Email     = string.Empty;
        public string Language  = string.Empty;
        public string DeviceType    = string.Empty;
        public string OSVersion     = string.Empty;

        public JALVEDORLoginType LoginType;

        public bool IsNextGeuestLogin;

        /// <summary>
        /// The getter reloads from PlayerPrefs while the cached value is empty, so an empty stored
        /// id means a PlayerPrefs read on every get. The setter updates the cache and the stored
        /// value together.
        /// </summary>
        public string Id
        {
            get
            {
                if (string.Empty == _jalvedorId)
                {
                    _jalvedorId = PlayerPrefs.GetString("IGGID", string.Empty);
                }
                return _jalvedorId;
            }
            set
            {
                _jalvedorId = value;
                PlayerPrefs.SetString("IGGID", value);
            }
        }

        /// <summary>
        /// Write-only. Nothing is kept in this object; the value goes straight to the setting
        /// manager.
        /// </summary>
        public string ForumURL
        {
            set
            {
                PlayerSettingManager.Instance.WebSddress_Forum = value;
            }
        }

        /// <summary>
        /// The setter throws if the platform sends a name outside JALVEDORLoginType; matching is
        /// case-sensitive.
        /// </summary>
        public string LoginTypeString
        {
            get
            {
                return LoginType.ToString();
            }

            set
            {
                LoginType = (JALVEDORLoginType)System.Enum.Parse(typeof(JALVEDORLoginType), value);
            }
        }

        public string GameId = string.Empty;
        public string AndroidId = string.Empty;
    }
}
