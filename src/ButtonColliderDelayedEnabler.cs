/*
 * Debounces a button: a click disables its BoxCollider and EnableCollider turns it back on after
 * delay seconds, with a grayed look in between. Inside a UI panel, the grayed look comes from
 * swapping between paired normal and gray textures for the locked and unlocked states. Outside a
 * panel, it swaps the UITexture's shader to a grayscale one loaded from Resources in Start.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider))]
public class ButtonColliderDelayedEnabler : MonoBehaviour {

    public float delay = 1.0f;

    public bool InUiPanel = false;

    public Texture unlockedNormalTexture;
    public Texture unlockedGrayTexture;
    public Texture lockedNormalTexture;
    public Texture lockedGrayTexture;

    Shader normal;
    Shader gray;
    UITexture buttonTexture;

    // Use this for initialization
    void Start()
    {
        buttonTexture = GetComponent<UITexture>();

        // Panel buttons use texture swaps and never the shaders, so they skip loading them.
        if (InUiPanel == true)
            return;

        normal = Resources.Load("UI/" + "UnlitTransparentColored") as Shader;
        gray = Resources.Load("UI/" + "SpritesGrayScale") as Shader;
    }

    void OnClick()
    {
        GetComponent<BoxCollider>().enabled = false;

        if (buttonTexture != null && true == InUiPanel)
        {
            // A click maps unlockedNormal to lockedGray and lockedNormal to unlockedGray, and
            // EnableCollider keeps that state in normal colors. So each click toggles the lock
            // look, e.g. unlockedNormal → lockedGray → lockedNormal after the delay.
            if (buttonTexture.mainTexture == unlockedNormalTexture)
            {
                buttonTexture.mainTexture = lockedGrayTexture;
            }
            else if (buttonTexture.mainTexture == lockedNormalTexture)
            {
                buttonTexture.mainTexture = unlockedGrayTexture;
            }
        }
        else if (buttonTexture != null)
        {
            buttonTexture.shader = gray;
        }
        Invoke("EnableCollider", delay);
    }

    void EnableCollider()
    {
        GetComponent<BoxCollider>().enabled = true;
        if (buttonTexture != null && true == InUiPanel)
        {
            if (buttonTexture.mainTexture == unlockedGrayTexture)
            {
                buttonTexture.mainTexture = unlockedNormalTexture;
            }
            else if (buttonTexture.mainTexture == lockedGrayTexture)
            {
                buttonTexture.mainTexture = lockedNormalTexture;
            }
        }
        else if (buttonTexture != null)
        {
            buttonTexture.shader = normal;
        }
    }
}
