/*
 * Keeps per-device player options in PlayerPrefs, applies them to the screen and touch camera, and
 * builds web links that carry the stored signed key. Setting runs once to push the saved
 * touch-effect and orientation values into the engine. Each property setter both applies and saves
 * its value. The link properties read the _jalvedor_signedkey field directly, so they carry the
 * key only after JALVEDORSignedKey has been read or set.
 */
#define DISPLAY_GAME_OBJECT_NAME
#define CHECK_EXIST_ERROR_LOG
#define LETTERS_LOWER_CASE
#define NO_USE_PROCESSEDBY_ATTR
#define NO_CACHE_METHOD_AND_TYPE

using System;
using System.Text;
using UnityEngine;

public class PlayerSettingManager
{
	/// <summary>
	/// Shared instance created with the class; the constructor is public, so other instances can
	/// exist, each with its own _setting flag.
	/// </summary>
	public static readonly PlayerSettingManager Instance = new PlayerSettingManager();

	private bool _setting = false;

	/// <summary>
	/// JALVEDOR 유저 고유 키
	/// </summary>
	public string _jalvedor_signedkey = string.Empty;


	public PlayerSettingManager()
	{
		WebSddress_Twitter = "https://twitter.com";
		WebSddress_Forum = "http://forum.publisher.example";
	}

	public string JALVEDORSignedKey
	{
		get
		{
			// PlayerPrefs is read on every get and the field is refreshed from it, so an empty
			// string comes back when no key was ever saved.
			_jalvedor_signedkey = PlayerPrefs.GetString("jalvedor_signedkey", string.Empty);
			return _jalvedor_signedkey;
		}
		set
		{
			_jalvedor_signedkey = value;
			PlayerPrefs.SetString("jalvedor_signedkey", value);
		}
	}


	public void Setting()
	{
		// This guard makes later calls no-ops, so the stored values are applied to the engine only
		// once per instance.
		if (_setting) return;
		_setting = true;

		TouchCamera.Enable = TouchEffect;
		// Assigning the property to itself runs the setter with the saved value, which applies the
		// autorotate flags and Screen.orientation while storing the same value again.
		Orientation = Orientation;
	}

	public string BundleVersion
	{
		get
		{
			string version = string.Empty;
			try
			{
				TextAsset versionTextAsset = Resources.Load<TextAsset>("version");
				if (null != versionTextAsset)
				{
					version = versionTextAsset.text;
				}
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}

			return version;
		}
	}

	public bool Orientation
	{
		get
		{
			// A missing key defaults to 1, so this is true on a fresh install.
			return 1 == PlayerPrefs.GetInt("PlayerSetting_Orientation", 1);
		}

		set
		{
			// Portrait rotations are turned off in both branches; true allows only the two
			// landscape rotations with AutoRotation, and false turns all autorotation off.
			Screen.autorotateToPortraitUpsideDown = false;
			Screen.autorotateToPortrait = false;

			if (value)
			{
				Screen.autorotateToLandscapeLeft = true;
				Screen.autorotateToLandscapeRight = true;
				Screen.orientation = ScreenOrientation.AutoRotation;
			}
			else
			{
				Screen.autorotateToLandscapeLeft = false;
				Screen.autorotateToLandscapeRight = false;
				Screen.orientation = ScreenOrientation.Unknown;
			}

			PlayerPrefs.SetInt("PlayerSetting_Orientation", (value) ? 1 : 0);
		}
	}

	public bool TouchEffect
	{
		get
		{
			return 1 == PlayerPrefs.GetInt("PlayerSetting_TouchEffect", 1);
		}

		set
		{
			TouchCamera.Enable = value;
			PlayerPrefs.SetInt("PlayerSetting_TouchEffect", (value) ? 1 : 0);
		}
	}

	public bool Notification_FullAp
	{
		get
		{
			return 1 == PlayerPrefs.GetInt("PlayerSetting_Notification_FullAp", 1);
		}

		set
		{
			PlayerPrefs.SetInt("PlayerSetting_Notification_FullAp", (value) ? 1 : 0);
		}
	}

	public string WebSddress_Facebook { get { return "http://www.facebook.com/guardianleague"; } }
	
	public string WebSddress_Twitter { get; set; }

	public string WebSddress_Forum { get; set; }

	/// <summary>
	/// These links append the cached key as it is, so with an empty key they end in "signed_key="
	/// with nothing after it.
	/// </summary>
	public string WebAddress_Tip { get { return "http://gl.forum.publisher.example/?fcid=8&signed_key=" + _jalvedor_signedkey; } }
	public string WebAddress_NewForum { get { return "http://gl.forum.publisher.example/?signed_key=" + _jalvedor_signedkey; } }
	public string WebAddress_StrategyGuides { get { return "http://gl.forum.publisher.example/?fcid=3&signed_key=" + _jalvedor_signedkey; } }
	public string WebAddress_SendATicket { get { return "http://service.publisher.example/?gid=YOUR_GAME_ID&signed_key=" + _jalvedor_signedkey; } }
	public string TermsOfService { get { return "http://publisher.example/member/agreement.php"; } }
	public string PrivacyPolicy { get { return "http://publisher.example/about/privacy_policy.php"; } }
	public string ApkUrl { get; set;}
}
