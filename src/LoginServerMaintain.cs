/*
 * Shows the server maintenance screen: a web view with the maintenance HTML and a countdown label
 * that ticks once per second. SetData must run while the object is active, because it starts the
 * countdown coroutine. It reuses or adds the UniWebView component and attaches its handlers only
 * when adding it. Disabling the object restores the live chat panel and tears down the web view.
 * Reload shows a loading animation, freezes the countdown label and reloads the Login scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoginServerMaintain : MonoBehaviour
{
	public class Data
	{
		public string MaintainContent;
		public int RemainingSeconds;
	}

	public GameObject		LiveChatPanel;

	public UILabel			ServerMaintainEndTime;

	Data					_data;
	bool					_buttonCheck;
	System.TimeSpan			_timeSpan;
	UniWebView				_webView;
	bool					_stopTime;

	/// <summary>
	/// Key code checked in ReceivedKeyCodeDelegate; receiving it quits the app.
	/// </summary>
	readonly int KEYCODE_BACK = 4;

	void Start()
	{
	}

	void OnEnable()
	{
		LiveChatPanel.SetActive(false);
	}

	void OnDisable()
	{
		LiveChatPanel.SetActive(true);

		if(null != _webView)
		{
			_webView.Hide();
			Destroy(_webView);

			_webView.OnLoadComplete -= OnLoadComplete;
			_webView.OnWebViewShouldClose -= OnWebViewShouldClose;		
			_webView.InsetsForScreenOreitation -= InsetsForScreenOreitation;
			_webView.OnReceivedKeyCode -= ReceivedKeyCodeDelegate;

			_webView = null;
		}
	}

	/// <summary>
	/// The counter is decremented before it is shown. For example, 3661 seconds first shows
	/// 01:01:00. Hours use TotalHours, so 90000 seconds shows 25:00:00. When the counter reaches 0
	/// the label shows 00:00:00 and the loop ends.
	/// </summary>
	IEnumerator UpdateTime()
	{
		while (_data != null && 0 < _data.RemainingSeconds)
		{
			_data.RemainingSeconds--;

			if (0 < _data.RemainingSeconds)
			{
				_timeSpan = System.TimeSpan.FromSeconds(_data.RemainingSeconds);

				// Once reload starts, the count keeps going but the label stays frozen.
				if (false == _stopTime)
				{
					ServerMaintainEndTime.text = string.Format("{0:00}:{1:00}:{2:00}", (int)_timeSpan.TotalHours, _timeSpan.Minutes, _timeSpan.Seconds);
				}
			}
			else
			{
				ServerMaintainEndTime.text = "00:00:00";
			}

			yield return new WaitForSeconds(1.0f);
		}
	}

	public void Click_Reload()
	{
		// _buttonCheck blocks repeated reload taps until SetData clears it.
		if (_buttonCheck)	return;

		_buttonCheck = true;

		StartCoroutine(TempLoading());
	}

	IEnumerator TempLoading()
	{
		_stopTime = true;

		Singleton<LoadingAnimationManager>.Instance.Show(-1.0f, false);
		yield return new WaitForSeconds(1);
		Singleton<LoadingAnimationManager>.Instance.Hide(false);

		_webView.Hide();

		Singleton<SceneManager>.Instance.LoadScene("Login", null, true);
	}

	public void Click_FanPage()
	{
		Application.OpenURL(PlayerSettingManager.Instance.WebSddress_Facebook);
	}
	
	public void Click_Exit()
	{
		Application.Quit();
	}

	public void SetData(Data data)
	{
		_buttonCheck = false;
		
		_data = data;

		// Stops any earlier countdown so that a second SetData does not run two timers.
		StopAllCoroutines();
		StartCoroutine(UpdateTime());
		
		string html = _data.MaintainContent;

		_webView = GetComponent<UniWebView>();
		// Handlers are attached only when the component is newly added, so a reused component does
		// not get duplicate subscriptions.
		if (_webView == null)
		{
			_webView = gameObject.AddComponent<UniWebView>();

			_webView.OnLoadComplete += OnLoadComplete;
			_webView.OnWebViewShouldClose += OnWebViewShouldClose;
			_webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
			_webView.OnReceivedKeyCode += ReceivedKeyCodeDelegate;
		}

		_webView.LoadHTMLString(html, null);
	}

	void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
	{
		if (success)
		{
			webView.Show();
		}
		else
		{
			Debug.LogError("Something wrong in webview loading: " + errorMessage);
		}
	}

	/// <summary>
	/// Allows the close request only for the view this screen owns. It clears the field so that
	/// later pause or disable handling leaves it alone.
	/// </summary>
	bool OnWebViewShouldClose(UniWebView webView)
	{
		if (webView == _webView)
		{
			_webView = null;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Insets are computed from screen height. For example, with a 1280x720 screen and wantWidth
	/// equal to 1: realWidth = 441.6, each side margin = 419, top = 134 and bottom = 219.
	/// </summary>
	UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
	{
		float wantWidth = (float)Util.Screen.OriginWidth / (float)UniWebViewHelper.screenWidth;

		float realWidth = 1280f * UniWebViewHelper.screenHeight / 720f * 0.345f;

		int sideMargin = (int)((UniWebViewHelper.screenWidth - realWidth) / 2f * wantWidth);

		return new UniWebViewEdgeInsets((int)(UniWebViewHelper.screenHeight * 0.187f * wantWidth), sideMargin, (int)(UniWebViewHelper.screenHeight * 0.305f * wantWidth), sideMargin);
	}

	void ReceivedKeyCodeDelegate(UniWebView webView, int keyCode)
	{
		if (KEYCODE_BACK == keyCode)
		{
			Application.Quit();
		}
	}

	/// <summary>
	/// Hides the native web view while the app is paused and shows it again on resume.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			if (null != _webView) { _webView.Hide(); }
		}
		else
		{
			if (null != _webView) { _webView.Show(); }
		}
	}
}
