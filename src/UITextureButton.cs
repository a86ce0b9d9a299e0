/*
 * Swaps the target UITexture between normal, hover, pressed and disabled textures in response to
 * NGUI hover and press events. The enabled state comes from this object's collider, and any state
 * texture left unset falls back to the target's current texture.
 */
using UnityEngine;

public class UITextureButton : MonoBehaviour {
    public UITexture target;
    public Texture normalSprite;
    public Texture hoverSprite;
    public Texture pressedSprite;
    public Texture disabledSprite;
    public bool pixelSnap = true;


    public bool isEnabled {
        get {
            // Having no collider counts as disabled, and setting isEnabled then does nothing.
            UnityEngine.Collider c = collider;
            return c && c.enabled;
        }
        set {
            UnityEngine.Collider c = collider;

            if (!c) return;
            if (c.enabled != value) {
                c.enabled = value;
                UpdateImage();
            }
        }
    }

    void OnEnable () 
    {
        if (target == null) {
            target = GetComponentInChildren<UITexture>();
        }

        // Called here as well so the fallback textures are filled in builds, where Unity calls
        // OnValidate only in the editor.
        OnValidate();

        UpdateImage();
    }

    void OnValidate () 
    {
        if (target != null) {
            if (null == normalSprite) normalSprite = target.mainTexture;
            if (null == hoverSprite) hoverSprite = target.mainTexture;
            if (null == pressedSprite) pressedSprite = target.mainTexture;
            if (null == disabledSprite) disabledSprite = target.mainTexture;
        }
    }

    void UpdateImage () 
    {
        if (target != null)
        {
            if (isEnabled)
            {

                SetTexture(UICamera.IsHighlighted(gameObject) ? hoverSprite : normalSprite);
            }
            else
            {
                SetTexture(disabledSprite);
            }
        }
    }

    void OnHover (bool isOver) 
    {
        if (isEnabled && target != null)
        {
            SetTexture(isOver ? hoverSprite : normalSprite);
        }
    }

    void OnPress (bool pressed) 
    {
        if(pressed)
        {
            SetTexture(pressedSprite);
        }
        else
        {
            // On release, shows the hover, normal or disabled texture to match the current state.
            UpdateImage();
        }
    }

    private void SetTexture(Texture texture)
    {
        // A null texture keeps the current one. With pixelSnap, MakePixelPerfect resizes the
        // widget to the texture.
        if (null == texture)
        {
            return;
        }

        target.mainTexture = texture;

        if (pixelSnap)
        {
            target.MakePixelPerfect();
        }
    }
}
