/*
 * Shows PressedTexture on the sibling UITexture while the button is held, and on release restores
 * the texture captured in Start.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class ButtonClickImageChanger : MonoBehaviour {

    Texture normalTexture;
    public Texture PressedTexture;

    // Use this for initialization
    void Start ()
    {
        normalTexture = GetComponent<UITexture>().mainTexture;
    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            GetComponent<UITexture>().mainTexture = PressedTexture;
        }
        else
        {
            GetComponent<UITexture>().mainTexture = normalTexture;
        }
    }
}
