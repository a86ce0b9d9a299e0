/*
 * Slides this widget in two short iTween legs from a position captured in Awake, fading it in on
 * Show and out on Hide. Show starts from the base position at alpha 0.2 and moves 30 units right,
 * then EndShow1 moves back to the base x while alpha rises to 1. Hide moves 30 left, then EndHide1
 * moves back while alpha drops to 0. iTween calls the oncomplete and onupdate methods by name on
 * this GameObject.
 */
using UnityEngine;

public class SlotBarChange : MonoBehaviour
{
    private float _showMove1XValue;
    private float _showMove2XValue;
    private float _hideMove1XValue;
    private float _hideMove2XValue;
    private float _showMove1X = 30f;
    /// <summary>
    /// _showMove2X and _hideMove2X keep their default of 0, so the second leg of each animation
    /// ends at the original x.
    /// </summary>
    private float _showMove2X;
    private float _hideMove1X = -30f;
    private float _hideMove2X;
    private Vector3 _basePosition;
    
    public void Awake()
    {
        // The targets are fixed here from the starting x. Example: a base x of 100 gives a show
        // peak of 130, a hide peak of 70 and second legs ending at 100.
        _showMove1XValue = transform.localPosition.x + _showMove1X;
        _showMove2XValue = transform.localPosition.x + _showMove2X;

        _hideMove1XValue = transform.localPosition.x + _hideMove1X;
        _hideMove2XValue = transform.localPosition.x + _hideMove2X;

        _basePosition = transform.localPosition;
    }

    public void Show()
    {
        // Show sets alpha to 0.2 before the first leg, so the bar starts faint. Hide leaves alpha
        // unchanged during its first leg.
        GetComponent<UIWidget>().alpha = 0.2f;
        //1> max / 3> 위치

        transform.localPosition = _basePosition;

        iTween.MoveTo( gameObject, 
            iTween.Hash("x", _showMove1XValue,
                "islocal", true,
                "time", _aniTime,
                "easetype", iTween.EaseType.easeInQuad,
                "oncomplete", "EndShow1"));
    }

    /// <summary>
    /// Every leg and fade lasts 0.1 s, so a full show or hide takes 0.2 s.
    /// </summary>
    const float _aniTime = 0.1f;

    /// <summary>
    /// The fade starts from the current alpha (0.2 after Show) and runs at the same time as the
    /// move.
    /// </summary>
    void EndShow1()
    {
        //2> min / 3> 위치
        iTween.MoveTo( gameObject, 
            iTween.Hash("x", _showMove2XValue,
                "islocal", true,
                "time", _aniTime,
                "easetype", iTween.EaseType.easeInQuad,
                "oncomplete", "EndHide2"));

        //2> 투명도에서 -> 불투명 
        iTween.ValueTo( gameObject, 
            iTween.Hash("from", GetComponent<UIWidget>().alpha,
                "to", 1f,
                "time", _aniTime,
                "easetype", iTween.EaseType.linear,
                "onupdate", "UpdateAlpha"));
    }

    public void Hide()
    {
        //1> 포지션 / 1
        transform.localPosition = _basePosition;

        iTween.MoveTo( gameObject, 
            iTween.Hash("x", _hideMove1XValue,
                "islocal", true,
                "time", _aniTime,
                "easetype", iTween.EaseType.easeInQuad,
                "oncomplete", "EndHide1"));
    }

    /// <summary>
    /// Unlike EndShow1, the fade always starts from 1, whatever the current alpha is.
    /// </summary>
    void EndHide1()
    {
        //2> max / 1
        iTween.MoveTo( gameObject, 
            iTween.Hash("x", _hideMove2XValue,
                "islocal", true,
                "time", _aniTime,
                "easetype", iTween.EaseType.easeInQuad,
                "oncomplete", "EndHide2"));

        //2> 불투명 -> 투명
        iTween.ValueTo( gameObject, 
            iTween.Hash("from", 1f,
                "to", 0f,
                "time", _aniTime,
                "easetype", iTween.EaseType.linear,
                "onupdate", "UpdateAlpha"));
    }

    /// <summary>
    /// iTween's onupdate passes each interpolated value here, once per frame.
    /// </summary>
    void UpdateAlpha(float value)
    {
        GetComponent<UIWidget>().alpha = value;
    }
}
