/*
 * Sets up a popup as either a one-button OK dialog or a yes/no dialog, with one of three optional
 * titles, and stores a callback for the user's choice. Either button calls that callback at most
 * once, disables a button collider against repeat clicks, plays the button sound and sends
 * ClosePopup to this object. CloseTweenEnd then destroys the popup's GameObject.
 */
using UnityEngine;

public class CommonPopup : MonoBehaviour
{
    public delegate void PopupResponseDelegate(bool yes);

    public GameObject PopupOK;
    public GameObject PopupYesOrNo;

    public UILabel Lable;

    public GameObject TitleInbox;
    public GameObject TitleNews;
    public GameObject TitleAddFriend;

    public Collider OkButton;
    public Collider YesButton;

    private PopupResponseDelegate _responseDelegate = null;

    public void Set(string text, PopupType popupType, PopupTitle title, PopupResponseDelegate responseDelegate)
    {
        _responseDelegate = responseDelegate;

        // Both variants and all titles are hidden first, so a reused popup shows only the ones
        // chosen now; PopupTitle.None leaves every title hidden.
        PopupOK.SetActive(false);
        PopupYesOrNo.SetActive(false);
        switch (popupType)
        {
            case PopupType.OK:
                PopupOK.SetActive(true);
                break;
            case PopupType.YesOrNo:
                PopupYesOrNo.SetActive(true);
                break;
        }

        TitleInbox.SetActive(false);
        TitleNews.SetActive(false);
        TitleAddFriend.SetActive(false);
        switch (title)
        {
            case PopupTitle.None:
                break;
            case PopupTitle.Inbox:
                TitleInbox.SetActive(true);
                break;
            case PopupTitle.News:
                TitleNews.SetActive(true);
                break;
            case PopupTitle.AddFriend:
                TitleAddFriend.SetActive(true);
                break;
        }

        Lable.text = text;
    }

    public void ClickYes()
    {
        ResponseCommonPopup(true);

        YesButton.enabled = false;
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        SendMessage("ClosePopup");
    }

    public void ClickNo()
    {
        ResponseCommonPopup(false);

        OkButton.enabled = false;
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        SendMessage("ClosePopup");
    }

    private void ResponseCommonPopup(bool yes)
    {
        if(_responseDelegate != null)
        {
            _responseDelegate(yes);
            // Cleared after the call so that a second click before the popup closes does not
            // invoke the callback again.
            _responseDelegate = null;
        }
    }

    public void CloseTweenEnd()
    {
        Destroy(gameObject);
    }
}
