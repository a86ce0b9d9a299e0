/*
 * Each enable shows Screen, restarts its alpha tween from the beginning and shows ClearTween;
 * disabling hides both.
 */
using UnityEngine;

public class StageWaveClear : MonoBehaviour 
{
    public GameObject Screen;
    public GameObject ClearTween;

    public void OnEnable()
    {
        Screen.SetActive(true);
        Screen.GetComponent<TweenAlpha>().ResetToBeginning();
        Screen.GetComponent<TweenAlpha>().PlayForward();
        ClearTween.SetActive(true);
    }

    public void OnDisable()
    {
        Screen.SetActive(false);
        ClearTween.SetActive(false);
    }
}
