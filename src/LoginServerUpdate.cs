/*
 * Shows the update-required screen in a web view. A compulsory update shows CompelContent and
 * hides Skip. An optional update shows Content and offers Skip, which shows the login tip,
 * deactivates this screen and asks for CDN data. Enabling the screen hides live chat and shows the
 * ticket button only when JALVEDORSignedKey is non-empty. Disabling it restores live chat and
 * releases the web view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoginServerUpdate : MonoBehaviour 
{
	public class Data
	{
		public string UpdateURL;
		public string Content;
		public string CompelContent;
		public bool Compel;
	}
	
	public GameObject		LiveChatPanel;
	public GameObject		SkipButton;

	public GameObject		SendATicketButton;

	Data					_data;
	UniWebView				_webView;

	readonly int KEYCODE_BACK = 4;

	void Start()
	{
	}

	void OnEnable()
	{
		LiveChatPanel.SetActive(false);

		SendATicketButton.SetActive(!string.IsNullOrEmpty(PlayerSettingManager.Instance.JALVEDORSignedKey));

		Debug.Log("LoginServerUpdate OnEnable");
	}

	void OnDisable()
	{
		LiveChatPanel.SetActive(true);

		Debug.Log("LoginServerUpdate OnDisable");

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

	public void Click_LiveChat()
	{
		Application.OpenURL(PlayerSettingManager.Instance.WebAddress_SendATicket);
	}

	public void Click_Update()
	{
		Application.OpenURL(_data.UpdateURL);
	}

	public void Click_Skip()
	{
		StartCoroutine(StartLoginCoroutine());
	}

	/// <summary>
	/// The one-frame yield lets the tip appear before this screen is deactivated. Deactivation runs
	/// OnDisable, which releases the web view.
	/// </summary>
	IEnumerator StartLoginCoroutine()
	{
		transform.root.BroadcastMessage(MessageID.LoginMsg.ShowLoginTip.ToString());

		yield return null;

		gameObject.SetActive(false);
		// The broadcast still runs because it is in the same step as SetActive(false).
		transform.root.BroadcastMessage(MessageID.LoginMsg.RequestCDNData.ToString());
	}

	public void Click_Exit()
	{
		Application.Quit();
	}

	/// <summary>
	/// The Compel flag chooses both the HTML shown and whether Skip is visible.
	/// </summary>
	public void SetData(Data data)
	{
		Debug.Log("LoginServerUpdate SetData");

		_data = data;

		string html = _data.CompelContent;

		if(_data.Compel)
		{
			html = _data.CompelContent;
			SkipButton.SetActive(false);
		}
		else
		{
			html = _data.Content;
			SkipButton.SetActive(true);
		}

		_webView = GetComponent<UniWebView>();
		// A reused UniWebView component keeps its existing handlers, so they are attached only
		// when the component is added.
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
	/// Clears the field only when the view asking to close is this screen's own.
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
	/// Same layout as the maintenance screen but with different top and bottom factors. For
	/// 1280x720 with wantWidth equal to 1, top = 154, bottom = 204 and each side = 419.
	/// </summary>
	UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
	{
		float wantWidth = (float)Util.Screen.OriginWidth / (float)UniWebViewHelper.screenWidth;

		float realWidth = 1280f * UniWebViewHelper.screenHeight / 720f * 0.345f;

		int sideMargin = (int)((UniWebViewHelper.screenWidth - realWidth) / 2f * wantWidth);

		return new UniWebViewEdgeInsets((int)(UniWebViewHelper.screenHeight * 0.215f * wantWidth), sideMargin, (int)(UniWebViewHelper.screenHeight * 0.284f * wantWidth), sideMargin);
	}

	void ReceivedKeyCodeDelegate(UniWebView webView, int keyCode)
	{
		if (KEYCODE_BACK == keyCode)
		{
			Application.Quit();
		}
	}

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
