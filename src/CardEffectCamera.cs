/*
 * Puts a given sprite on the illustration renderer.
 */
using UnityEngine;

public class CardEffectCamera : MonoBehaviour
{
    public SpriteRenderer Illustration;


    public void SetIllustrantion(Sprite sprite)
    {
        Illustration.sprite = sprite;
    }
}
