/*
 * Runs the lobby's notice buttons. OnEnable hides the badges, shows the mail badge when
 * NoticeManager reports new notices, and shows the monthly card button only if the card was
 * bought. The Touched_ methods play the button sound, then load a scene or open a popup or panel.
 * EscapeScene closes the monthly card panel if it is open, and otherwise asks to quit.
 */
using UnityEngine;

public class NotifyButton : MonoBehaviour {
	public GameObject GiftButton;
	public GameObject MailButton;
	public GameObject SpringButton;
	public GameObject PointCardButton;

    // flags for making screen active properly.
    public GameObject GiftCount;
    public GameObject MailNewTexture;
    public GameObject SpringNewTexture;

   
    public GameObject MonthlyCardPanel;

    void OnEnable()
    {
        // The gift count and spring badges are only hidden here. Nothing in this class shows them
        // again.
        GiftCount.SetActive(false);
        MailNewTexture.SetActive(false);
        SpringNewTexture.SetActive(false);

        if (Singleton<NoticeManager>.Instance.IsNew())
        {
            MailNewTexture.SetActive(true);
        }

        UpdateMonthlyCardIcon();
    }

    /// <summary>
    /// Runs on enable and, by name, when LobbyMonthlyCardPanel broadcasts UpdateMonthlyCardIcon
    /// after a collect.
    /// </summary>
    void UpdateMonthlyCardIcon()
    {
        PointCardButton.SetActive(false);

        if (PurchaseManager.Instance.IsPurchasedMonthlyCard)
            PointCardButton.SetActive(true);
    }

    public void Touched_Gift()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        // Loads the present window by a literal scene name, without pushing the events tab flag
        // that Touched_Event pushes.
        Singleton<SceneManager>.Instance.LoadScene("PresentWindow");
	}

	public void Touched_Mail()
	{
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        Singleton<PopupManager>.Instance.ShowPopup(PopupManager.Popup.Notice);
		// Opening the notice popup clears the new mail badge until the next enable.
		MailNewTexture.SetActive(false);
	}

	public void Touched_Spring()
	{
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        Singleton<SceneManager>.Instance.LoadScene(SceneIndex.MysterySpring.ToString());
	}

    public void Touched_Event()
    {
        // Stores a flag for the present window before loading it.
        DataStorageManager.Instance.PushData(DataStorageManager.DataType.PresentTap_Events, 1);
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        Singleton<SceneManager>.Instance.LoadScene(SceneIndex.PresentWindow.ToString());
    }

    public void Touched_PointCard()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        MonthlyCardPanel.SetActive(true);
    }

    private void EscapeScene()
    {
        // Escape closes an open monthly card panel first, and only otherwise shows the quit popup.
        if (MonthlyCardPanel.activeSelf)
        {
            MonthlyCardPanel.SetActive(false);
        }
        else
        {
            Singleton<PopupManager>.Instance.ShowPopupApplicationQuit();
        }
    }
}
