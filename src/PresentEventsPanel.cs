/*
 * Shows an events web page in a UniWebView while this panel is enabled, and hides it whenever a
 * popup is open or the app is paused. OnEnable builds the URL, appending the user's access key
 * escaped when one exists, then creates or reuses the web view. It also starts a coroutine that
 * hides or shows the view every 0.1 seconds. _webViewShow tracks the current state, so WebViewShow
 * and WebViewHide only call the web view when that state changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PresentEventsPanel : MonoBehaviour
{
	private UniWebView _webView;
	
	private bool _webViewShow;
	private bool _pause;
	
	private void OnEnable()
	{
		string acceptKey = null;
		if(Singleton<UserManager>.Instance.JALVEDORInfo != null)
		{
			acceptKey = Singleton<UserManager>.Instance.JALVEDORInfo.AccessKey;
		}

		string url = "https://events.example/events/?gid=GAME_ID&signed_key=";
		if(!string.IsNullOrEmpty(acceptKey))
			url += System.Uri.EscapeDataString(acceptKey);
		SetUrl(url);
		StartCoroutine(CheckWebViewState());
	}
	
	private void OnDisable()
	{
		if (_webView != null)
		{
			WebViewHide();
		}
	}
	
	/// <summary>
	/// Hides the view, destroys the component and detaches the three handlers. Destroy takes effect
	/// at frame end, so the handlers can still be removed afterwards.
	/// </summary>
	private void OnDistroy()
	{
		if (_webView != null)
		{
			WebViewHide();
			Destroy(_webView);
			_webView.OnLoadComplete -= OnLoadComplete;
			_webView.OnWebViewShouldClose -= OnWebViewShouldClose;
			_webView.InsetsForScreenOreitation -= InsetsForScreenOreitation;
			_webView = null;
		}
	}
	
	IEnumerator CheckWebViewState()
	{
		yield return null;
		while(true)
		{
			if (Singleton<PopupManager>.Instance.PopupCount > 0 || _pause)
			{
				WebViewHide();
			}
			else
			{
				WebViewShow();
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	public void SetUrl(string url)
	{
		// Handlers are attached and the URL loaded only when the component is created here; an
		// existing component is just shown.
		_webView = this.GetComponent<UniWebView>();
		if (_webView == null)
		{
			_webView = gameObject.AddComponent<UniWebView>();
			_webView.OnLoadComplete += OnLoadComplete;
			_webView.OnWebViewShouldClose += OnWebViewShouldClose;
			_webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
			_webView.Load(url);
		}
		else
		{
			WebViewShow();
		}
	}
	
	private void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
	{
		if (success)
		{
			WebViewShow();
		}
		else
		{
			Debug.LogError("Something wrong in webview loading: " + errorMessage);
		}
	}
	
	/// <summary>
	/// Returning true lets the view close. Clearing the field makes later show and hide calls find
	/// null.
	/// </summary>
	private bool OnWebViewShouldClose(UniWebView webView)
	{
		if (webView == _webView)
		{
			_webView = null;
			_webViewShow = false;
			return true;
		}
		return false;
	}
	
	private UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
	{
		// With a 2400 by 1080 screen and OriginWidth 1280, scale is 0.533 and the 16:9 width is
		// 1080*1280/720 = 1920. Each side inset is then (2400-1920)/2*0.533 = 128, the top inset
		// is 1080*0.155*0.533, about 89, and the bottom inset is 0.
		float scale = (float)Util.Screen.OriginWidth / UniWebViewHelper.screenWidth;
		float height = 1280.0f * UniWebViewHelper.screenHeight / 720.0f * 1.0f;
		int sideWidth = (int)((UniWebViewHelper.screenWidth - height) / 2.0f * scale);
		
		return new UniWebViewEdgeInsets((int)(UniWebViewHelper.screenHeight *  0.155f * scale), sideWidth, (int)(UniWebViewHelper.screenHeight * 0f * scale), sideWidth);
	}
	
	
	private void TouchedBottomMenuButton(string sceneName)
	{
		// These four scene names tear the view down; any other scene name only hides it.
		switch(sceneName)
		{
		case "Lobby":
		case "Worldmap":
		case "ScoutScene":
		case "Guild":
			OnDistroy();
			break;
			
		default:
			WebViewHide();
			break;
		}
	}
	
	private void WebViewShow()
	{
		if (_webViewShow)
			return;
		
		if (_webView != null)
		{
			_webViewShow = true;
			_webView.Show();
		}
	}
	
	private void WebViewHide()
	{
		if (!_webViewShow)
			return;
		_webViewShow = false;
		
		if (_webView != null)
		{
			_webView.Hide();
		}
	}
	
	/// <summary>
	/// _pause is stored after the call, so the polling coroutine keeps the view hidden while the
	/// app stays paused.
	/// </summary>
	private void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			WebViewHide();
		}
		else
		{
			WebViewShow();
		}
		_pause = pause;
	}
}
