/*
 * A tab button that broadcasts its own ButtonType to the whole hierarchy when clicked. When it
 * receives that broadcast, it shows the selected texture if the type matches its own, and the
 * unselected one otherwise.
 */
using UnityEngine;

public class PresentTapButton : MonoBehaviour
{

    public enum ButtonType {
        Present,
        Events
    }
    public Texture SelectedTexture;
    public Texture UnselectedTexture;
    public ButtonType Type;
    
    public void Click_Button()
    {
        transform.root.BroadcastMessage(MessageID.PresentMsg.SelectTapButton.ToString(), Type);
    }

    //PresentTap과 함께.
    void SelectTapButton(ButtonType selectedType)
    {
        if (selectedType == Type)
        {
            GetComponent<UITexture>().mainTexture = SelectedTexture;
        }
        else
        {
            GetComponent<UITexture>().mainTexture = UnselectedTexture;
        }
    }
}
