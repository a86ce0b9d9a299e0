/*
 * Animates an on/off toggle by sliding its knob along local x: -37.5 for on, 37.5 for off. On and
 * Off set the state at once, hide both labels and block clicks. They then either jump the knob and
 * finish at once, or tween it over 0.1 seconds and finish in the FinishMove callback. FinishMove
 * re-enables clicks and shows one label.
 */
using UnityEngine;

public class LogSettingOnOffSwitch : MonoBehaviour
{
    public GameObject Button;
    public GameObject OnLabel;
    public GameObject OffLabel;

    private float _minButtonX = -37.5f;
    private float _maxButtonX = 37.5f;
    /// <summary>
    /// Changes as soon as On or Off starts, so IsOn already reports the new state during the tween.
    /// </summary>
    private bool _isOn = true;
    /// <summary>
    /// False from the start of a move until FinishMove, so Click is ignored mid-tween.
    /// </summary>
    private bool _enable = true;
    private float _moveTime = 0.1f;


    public bool IsOn
    {
        get
        {
            return _isOn;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Off(bool ani)
    {
        _isOn = false;
        OnLabel.SetActive(false);
        OffLabel.SetActive(false);
        _enable = false;

        if (!ani)
        {
            Vector3 v = Button.transform.localPosition;
            v.x = _maxButtonX;
            Button.transform.localPosition = v;
            FinishMove();
        }
        else
        {
            // iTween calls FinishMove by name on this object when the tween ends. Ignoring the
            // time scale keeps the tween running while game time is scaled or paused.
            iTween.MoveTo(Button, iTween.Hash(
                "x", _maxButtonX,
                "time", _moveTime,
                "islocal", true,
                "ignoretimescale", true,
                "easetype", iTween.EaseType.linear,
                "oncompletetarget", gameObject,
                "oncomplete", "FinishMove"
                ));
        }
    }

    public void On(bool ani)
    {
        _isOn = true;
        OnLabel.SetActive(false);
        OffLabel.SetActive(false);
        _enable = false;

        if (!ani)
        {
            Vector3 v = Button.transform.localPosition;
            v.x = _minButtonX;
            Button.transform.localPosition = v;
            FinishMove();
        }
        else
        {
            iTween.MoveTo(Button, iTween.Hash(
                "x", _minButtonX,
                "time", _moveTime,
                "islocal", true,
                "ignoretimescale", true,
                "easetype", iTween.EaseType.linear,
                "oncompletetarget", gameObject,
                "oncomplete", "FinishMove"
                ));
        }
    }

    private void FinishMove()
    {
        _enable = true;

        // When the switch is on, the Off label shows; when it is off, the On label shows.
        if (_isOn)
        {
            OffLabel.SetActive(true);
        }
        else
        {
            OnLabel.SetActive(true);
        }
    }

    public void Click()
    {
        if (!_enable)
        {
            return;
        }

        if (_isOn)
        {
            Off(true);
        }
        else
        {
            On(true);
        }
    }
}
