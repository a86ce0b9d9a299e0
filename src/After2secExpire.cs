/*
 * Starts the attached UITexture fully transparent. On request it makes the texture opaque and
 * replays its scale tween from the start, or replays its alpha tween on its own.
 */
using UnityEngine;

public class After2secExpire : MonoBehaviour
{
    void Start()
    {
        gameObject.GetComponent<UITexture>().color = new Color32(255, 255, 255, 0);
    }
    public void makePopup()
    {
        gameObject.GetComponent<UITexture>().color = new Color32(255, 255, 255, 255);
        gameObject.GetComponent<TweenScale>().ResetToBeginning();
        gameObject.GetComponent<TweenScale>().enabled = true;
    }
    public void startTweenAlpha()
    {
        gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        gameObject.GetComponent<TweenAlpha>().enabled = true;
    }
}
