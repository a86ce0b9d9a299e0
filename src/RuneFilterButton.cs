/*
 * Drives the rune list's mode buttons. Each touch plays the click sound, resets the buttons to
 * their default look, then broadcasts the chosen filter and a sell reset from the root. Level-up
 * mode gives the enhance button the confirm texture and swaps the sell button for cancel. Sell
 * mode shows cancel and sell-confirm while hiding sell and enhance.
 */
using UnityEngine;

public class RuneFilterButton : MonoBehaviour
{
    public GameObject sellButton;
    public GameObject enhanceButton;
    public GameObject cancelButton;
    public GameObject sellConfirmButton;

    public BoxCollider sellConfirmButtonCollider;

    public Texture normalButtonTexture;
    public Texture redButtonTexture;
    public Texture confirmButtonTexture;
    public Texture grayButtonTexture;

    void ResetButtonTexture()
    {
        sellButton.SetActive(true);
        enhanceButton.GetComponent<UITexture>().mainTexture = normalButtonTexture;
        enhanceButton.SetActive(true);

        if (cancelButton.activeInHierarchy)
        {
            cancelButton.SetActive(false);
        }
        if (sellConfirmButton.activeInHierarchy)
        {
            sellConfirmButton.SetActive(false);
        }

        // Sell-confirm always restarts gray with its collider off; nothing in this class turns it
        // back on.
        sellConfirmButton.GetComponent<UITexture>().mainTexture = grayButtonTexture;
        sellConfirmButtonCollider.enabled = false;
    }

    public void Touched_CancelButton()
    {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        ResetButtonTexture();
        SetCurrentEnabledFilter(UI.EnabledFilter.Default);
    }

    public void Touched_LevelupButton()
    {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        ResetButtonTexture();
        SetCurrentEnabledFilter(UI.EnabledFilter.LevelUp);

        enhanceButton.GetComponent<UITexture>().mainTexture = confirmButtonTexture;
        sellButton.SetActive(false);
        cancelButton.SetActive(true);
    }

    public void Touched_SellButton()
    {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        ResetButtonTexture();
        SetCurrentEnabledFilter(UI.EnabledFilter.Sell);

        sellButton.SetActive(false);
        cancelButton.SetActive(true);
        sellConfirmButton.SetActive(true);
        enhanceButton.SetActive(false);
    }

    void SetCurrentEnabledFilter(UI.EnabledFilter filter)
    {
        // The filter goes out first, then the sell reset. With DontRequireReceiver, a missing
        // receiver is not an error.
        transform.root.BroadcastMessage("CurrentFilterIs", filter, SendMessageOptions.DontRequireReceiver);
        transform.root.BroadcastMessage("ResetSellCardsArray", SendMessageOptions.DontRequireReceiver);
    }

}
