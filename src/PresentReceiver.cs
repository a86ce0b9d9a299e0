/*
 * Passes present data to the present panel and claimed-gift results to the take-all popup,
 * activating the popup first, before the broadcast.
 */
using UnityEngine;


public class PresentReceiver : MonoBehaviour
{
    public GameObject PresentPanel;

    public GameObject TakeAllPopup;


    void SetPresentData(PresentData giftData)
    {
        PresentPanel.BroadcastMessage("PresentDataIs", giftData);
    }

    void SetReceivedMaterial(ReceivedGiftData data)
    {
        if (!TakeAllPopup.activeInHierarchy)
        {
            TakeAllPopup.SetActive(true);
        }

        TakeAllPopup.BroadcastMessage("ReceivedPresents", data);
    }
}
