// Stand-in for UniWebView 2 (UniWebView): no web view can run here, so it records and logs what it would load and show, and reports each load complete a frame later.
using StandIn;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
	public delegate void ReceivedKeyCodeDelegate(UniWebView webView, int keyCode);
	public delegate UniWebViewEdgeInsets InsetsForScreenOrientationDelegate(UniWebView webView, UniWebViewOrientation orientation);

	public event LoadCompleteDelegate OnLoadComplete;
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;
	public event ReceivedKeyCodeDelegate OnReceivedKeyCode;
	public event InsetsForScreenOrientationDelegate InsetsForScreenOreitation;

	public string url;
	public string html;
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
	public bool shown;

	public void Load(string url)
	{
		this.url = url;
		html = null;
		Debug.Log("UniWebView: load " + url);
		LoadDone();
	}

	public void LoadHTMLString(string htmlString, string baseUrl)
	{
		url = baseUrl;
		html = htmlString;
		Debug.Log("UniWebView: load HTML (" + htmlString.Length + " chars)");
		LoadDone();
	}

	public void Show()
	{
		if (InsetsForScreenOreitation != null)
		{
			insets = InsetsForScreenOreitation(this, UniWebViewOrientation.LandScape);
		}
		shown = true;
		Debug.Log("UniWebView: show " + (url ?? "HTML") + " inset " + insets);
	}

	public void Hide()
	{
		shown = false;
		Debug.Log("UniWebView: hide");
	}

	// What the native view sends on a key press (the Android back key is 4).
	public void ReceivedKeyCode(string keyCode)
	{
		if (OnReceivedKeyCode != null)
		{
			OnReceivedKeyCode(this, int.Parse(keyCode));
		}
	}

	// What the native view sends when its close button is touched.
	public void WebViewDone(string unused)
	{
		if (OnWebViewShouldClose == null || OnWebViewShouldClose(this))
		{
			Hide();
			Destroy(this);
		}
	}

	void LoadDone()
	{
		Host.Post(delegate
		{
			if (this != null && OnLoadComplete != null)
			{
				OnLoadComplete(this, true, null);
			}
		});
	}
}
