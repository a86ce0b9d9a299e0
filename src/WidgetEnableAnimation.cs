/*
 * Fades the required UIWidget's alpha between 0 and 1 over 0.15 s with DOTween, forward in
 * StartAnimation and backward in BackwardAnimation. Both methods set the starting alpha first, and
 * Rand adds a random delay of up to 0.2 s.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(UIWidget))]
public class WidgetEnableAnimation : MonoBehaviour {

    private UIWidget _uiWidget;
	
    public bool StartOnNonTransparency;

    void Awake()
    {
        _uiWidget = GetComponent<UIWidget>();

        // Unless StartOnNonTransparency is set, the widget stays invisible until StartAnimation
        // runs.
        if (!StartOnNonTransparency)
        {
            _uiWidget.alpha = 0.0f;
        }
    }

    public void StartAnimation(bool Rand = false)
    {
        if (_uiWidget != null)
            _uiWidget.alpha = 0.0f;

        if (Rand)
        {
            // SetUpdate(true) makes the fade ignore Time.timeScale.
            DOTween.To(UpdateAlpha, 0.0f, 1.0f, 0.15f).SetUpdate(true).SetDelay(Random.Range(0.0f, 0.2f));
        }
        else
        {
            DOTween.To(UpdateAlpha, 0.0f, 1.0f, 0.15f).SetUpdate(true);
        }
    }

    public void BackwardAnimation(bool Rand = false)
    {
        if (_uiWidget != null)
            _uiWidget.alpha = 1.0f;

        if (Rand)
        {
            DOTween.To(UpdateAlpha, 1.0f, 0.0f, 0.15f).SetUpdate(true).SetDelay(Random.Range(0.0f, 0.2f));
        }
        else
        {
            DOTween.To(UpdateAlpha, 1.0f, 0.0f, 0.15f).SetUpdate(true);
        }
    }
	
    void UpdateAlpha(float value)
    {
        _uiWidget.alpha = value;
    }
}
