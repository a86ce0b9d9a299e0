/*
 * Switches between the present and event panels in response to the SelectTapButton broadcast. On
 * start it picks the first tab: Events when PopData returns a stored PresentTap_Events entry, and
 * Present otherwise.
 */
using UnityEngine;

public class PresentTapManager : MonoBehaviour
{
    public GameObject PresentPanel;
    public GameObject EventPanel;

    void Start()
    {
        // This object also receives the SelectTapButton broadcast below, so it activates the
        // chosen panel after this hides the present panel.
        PresentPanel.SetActive(false);

        if (DataStorageManager.Instance.PopData(DataStorageManager.DataType.PresentTap_Events) != null)
        {
            transform.root.BroadcastMessage(MessageID.PresentMsg.SelectTapButton.ToString(), PresentTapButton.ButtonType.Events);
        }
        else
        {
            transform.root.BroadcastMessage(MessageID.PresentMsg.SelectTapButton.ToString(), PresentTapButton.ButtonType.Present);
        }
    }

    void SelectTapButton(PresentTapButton.ButtonType selectedType)
    {
        switch (selectedType)
        {
            case PresentTapButton.ButtonType.Present:
                PresentPanel.SetActive(true);
                EventPanel.SetActive(false);

                // 選物画像の更新を促してみる
                int num = 0;
                // Showing the present panel also broadcasts RefreshGiftList with 0 to the whole
                // hierarchy.
                this.transform.root.BroadcastMessage(MessageID.PresentMsg.RefreshGiftList.ToString(), num);
                break;
            case PresentTapButton.ButtonType.Events:
                PresentPanel.SetActive(false);
                EventPanel.SetActive(true);
                break;
        }
    }
}
