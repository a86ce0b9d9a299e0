/*
 * Shows lobby notice HTML in a UniWebView on this object, and shows the view only after a
 * successful load. The view is hidden and removed on disable, and hidden and shown again across
 * app pause and resume. The back key closes the popup via ClosePopup, and CloseTweenEnd then
 * broadcasts a RequestDailyLoginData message from the root and destroys the object.
 */
using UnityEngine;

public class LobbyNoticeViewer : MonoBehaviour
{
    private readonly int KEYCODE_BACK = 4;

    private UniWebView _webView;

    private void OnDisable()
    {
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

    public void SetContent(string content)
    {
        // Handlers are attached only when the component is newly added, so a UniWebView already on
        // the object keeps whatever handlers it has.
        _webView = this.GetComponent<UniWebView>();
        if (_webView == null)
        {
            _webView = gameObject.AddComponent<UniWebView>();
            _webView.OnLoadComplete += OnLoadComplete;
            _webView.OnWebViewShouldClose += OnWebViewShouldClose;
            _webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
            _webView.OnReceivedKeyCode += ReceivedKeyCodeDelegate;
        }
        _webView.LoadHTMLString(content, null);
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

    bool OnWebViewShouldClose(UniWebView webView)
    {
        if (webView == _webView)
        {
            // Clearing the field lets the web view close itself and keeps OnDisable and the pause
            // handling from touching it afterwards.
            _webView = null;
            return true;
        }
        return false;
    }

    UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
    {
        // E.g. with a 1280 x 720 screen and an OriginWidth of 1280, Ratio is 1 and expectedWidth
        // is 1280 * 720 / 720 * 0.679 = 869.12. Each side inset is then (1280 - 869.12) / 2 = 205,
        // and the first and third insets are 241 and 155.
        float Ratio = ((float)Util.Screen.OriginWidth) / (float)UniWebViewHelper.screenWidth;
        float expectedWidth = 1280f * UniWebViewHelper.screenHeight / 720f * 0.679f;
        int leftAndRight = (int) ( ( ( (float)UniWebViewHelper.screenWidth - expectedWidth ) / 2 ) * Ratio);

        return new UniWebViewEdgeInsets((int)(UniWebViewHelper.screenHeight * 0.336f * Ratio), leftAndRight, (int)(UniWebViewHelper.screenHeight * 0.216f * Ratio), leftAndRight);
    }

    public void Click_Close()
    {
        gameObject.SendMessage("ClosePopup");
    }

    private void ReceivedKeyCodeDelegate(UniWebView webView, int keyCode)
    {
        if (KEYCODE_BACK == keyCode)
        {
            Click_Close();
        }
    }

    private void CloseTweenEnd()
    {
        transform.root.BroadcastMessage(MessageID.LobbyMsg.RequestDailyLoginData.ToString(), SendMessageOptions.DontRequireReceiver);
        Destroy(gameObject);
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if (null != _webView)
                _webView.Hide();
        }
        else
        {
            if (null != _webView)
                _webView.Show();
        }
    }
}
