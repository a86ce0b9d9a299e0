/*
 * Runs the login screen and is driven by broadcast messages. It tracks the download gauge across
 * numbered files, shows the maintenance or update screens and the tip, and triggers the login
 * request when loading ends.
 */
using UnityEngine;

public class LoginUIController : MonoBehaviour
{
	public LoginButton LoginButton;
	public GameObject Guage;
	public UITexture GuageBar;
	public UILabel GameVersion;

	public LoginServerUpdate LoginServerUpdate;
	public LoginServerMaintain LoginServerMaintain;
	public LoginLoadingBarEffect _loginLoadingBarEffect;

	public GameObject SupportButton;
	public GameObject GameTip;

	int _maxNum;
	int _currentNum = 1;
	float _totalPercent;

	void Awake()
	{
		// LoginButton starts disabled and the gauge and support button start hidden.
		GameVersion.text = "Version : " + PlayerSettingManager.Instance.BundleVersion;

		LoginButton.IsEnable = false;
		Guage.SetActive(false);

		_loginLoadingBarEffect = GuageBar.GetComponent<LoginLoadingBarEffect>();

		SupportButton.SetActive(false);
	}

	void LoadingBegin()
	{
		Guage.SetActive(true);
	}

	void LoadingEnd()
	{
		Guage.SetActive(false);

		Singleton<LoadingAnimationManager>.Instance.Hide(false);

		// This broadcast also reaches this object's own RequestLogin, which disables the login
		// button again.
		transform.root.BroadcastMessage(MessageID.LoginMsg.RequestLogin.ToString());
	}

	void RequestLogin()
	{
		LoginButton.IsEnable = false;
	}

	/// <summary>
	/// For example, with 4 files, moving to file 3 sets the base to 0.25 * 2 = 0.5.
	/// SetMaxFileNumber must come first, because this divides by _maxNum.
	/// </summary>
	void SetCurrentFileNumber(int number)
	{
		if (_currentNum != number)
		{
			_totalPercent = (1.0f / _maxNum) * (number - 1);
		}

		_currentNum = number;

		UpdateLoadingString();
	}

	void SetMaxFileNumber (int number)
	{
		_maxNum = number;

		UpdateLoadingString();
	}

	void UpdateLoadingString()
	{

	}

	/// <summary>
	/// Each file fills its own 1/_maxNum share. For example, with 4 files, base 0.5 and progress
	/// 0.4, the fill is 0.5 + 0.1 = 0.6.
	/// </summary>
	void SetProgress(float progress)
	{
		GuageBar.fillAmount = _totalPercent + (progress / _maxNum);

		_loginLoadingBarEffect.UpdateBar();
	}

	void ShowServerMaintain(LoginServerMaintain.Data data)
	{
		// Activating the object first runs its OnEnable and lets SetData start its coroutine.
		LoginServerMaintain.gameObject.SetActive(true);
		LoginServerMaintain.SetData(data);
	}

	void ShowServerUpdate(LoginServerUpdate.Data data)
	{
		LoginServerUpdate.gameObject.SetActive(true);
		LoginServerUpdate.SetData(data);
	}

	void ShowLoginTip()
	{
		GameTip.SetActive(true);
	}

	void HideLoginTip()
	{
		GameTip.SetActive(false);
	}

	void ShowSupportButton()
	{
		SupportButton.SetActive(true);
	}
}
