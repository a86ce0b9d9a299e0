/*
 * Drives an on/off slider. On and Off set the state, hide both labels and lock input, then move
 * the knob to x -39 for on or 39 for off, either instantly or over a 0.1 s iTween that ignores
 * time scale. FinishMove unlocks input and shows OffLabel when on and OnLabel when off. Toggle
 * does nothing during a move and returns the resulting state.
 */
using UnityEngine;

public class SettingOnOffSwitch : MonoBehaviour
{
    public GameObject Button;        // ON/OFF SWITCH

    public GameObject OnLabel;

    public GameObject OffLabel;

    private float _minButtonX = -39f;
    private float _maxButtonX = 39f;


    private bool _isOn = true;

    /// <summary>
    /// ON/OFF 상태에 대한 프로퍼티
    /// </summary>
    public bool IsOn
    {
        get { return _isOn; }
    }

    /// <summary>
    /// False from the start of a move until FinishMove runs; while it is false, Toggle changes
    /// nothing.
    /// </summary>
    private bool _enable = true;

    private float _moveTime = 0.1f;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Applies a state without animation, so FinishMove runs at once and the switch stays usable.
    /// </summary>
    public void Set(bool on)
    {
        if(on)
        {
            On(false);
        }
        else
        {
            Off(false);
        }
    }

    /// <summary>
    /// OFF를 시킨다.
    /// </summary>
    public void Off(bool ani)
    {
        _isOn = false;
        OnLabel.SetActive(false);
        OffLabel.SetActive(false);
        _enable = false;

        if(ani == false)
        {
            Vector3 pos = Button.transform.localPosition;
            pos.x = _maxButtonX;
            Button.transform.localPosition = pos;
            FinishMove();
        }
        else
        {
            // iTween calls FinishMove by name on this object when the tween completes;
            // ignoretimescale keeps the knob moving when Time.timeScale is 0.
            iTween.MoveTo(Button, iTween.Hash("x", _maxButtonX, "time", _moveTime, "islocal", true,
                "ignoretimescale", true, "easetype", iTween.EaseType.linear,
                "oncompletetarget", gameObject, "oncomplete", "FinishMove"));
        }
    }

    /// <summary>
    /// On시킨다
    /// </summary>
    /// <param name='ani'>
    ///애니메이팅 여부
    /// </param>
    public void On(bool ani)
    {
        _isOn = true;
        OnLabel.SetActive(false);
        OffLabel.SetActive(false);
        _enable = false;

        if(ani == false)
        {
            Vector3 pos = Button.transform.localPosition;
            pos.x = _minButtonX;
            Button.transform.localPosition = pos;
            FinishMove();
        }
        else
        {
            iTween.MoveTo(Button, iTween.Hash("x", _minButtonX, "time", _moveTime, "islocal", true,
                "ignoretimescale", true, "easetype", iTween.EaseType.linear,
                "oncompletetarget", gameObject, "oncomplete", "FinishMove"));
        }
    }

    private void FinishMove()
    {
        _enable = true;

        if(_isOn)
        {
            OffLabel.SetActive(true);
        }
        else
        {
            OnLabel.SetActive(true);
        }
    }

    /// <summary>
    /// 토글링 시킴
    /// </summary>
    public bool Toggle()
    {
        // Returns the unchanged state while a move is running.
        if(_enable == false)
        {
            return _isOn;
        }
        if(_isOn)
        {
            Off(true);
        }
        else
        {
            On(true);
        }
        // On and Off set _isOn at their start, so the returned value is already the new state
        // before the tween ends.
        return _isOn;
    }
}
