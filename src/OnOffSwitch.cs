/*
 * Sliding on/off switch. On and Off set the state, hide both labels and lock input, then either
 * place the knob at once or slide it. FinishMove unlocks input and shows one label, and Click
 * flips the state only while unlocked.
 */
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

public class OnOffSwitch : MonoBehaviour
{
    public GameObject Button;

    public GameObject OnLabel;
    public GameObject OffLabel;

    /// <summary>
    /// The knob sits at x = -7 when on and x = 60 when off.
    /// </summary>
    private float _minButtonX = -7f;
    private float _maxButtonX = 60f;

    // true ON, false OFF
    private bool _isOn = true;
    // 체인지 가능 여부
    private bool _enable = true;
    // 움직이는 속도
    private float _moveTime = 0.1f;

    public bool IsOn { get { return this._isOn; } }

    void Start()
    {
       
    }

    void Update()
    {
        
    }

    /// <summary>
    /// With ani false the knob jumps and FinishMove runs at once; with true, FinishMove runs when
    /// the slide ends.
    /// </summary>
    public void Off(bool ani)
    {
        this._isOn = false;

        this.OnLabel.SetActive(false);
        this.OffLabel.SetActive(false);

        this._enable = false;

        if(false == ani)
        {
            Vector3 temp = this.Button.transform.localPosition;
            temp.x = this._maxButtonX;
            this.Button.transform.localPosition = temp;

            FinishMove();
        }
        else
        {
            // SetUpdate(true) makes the tween ignore Time.timeScale, so the switch still slides
            // while game time is paused.
            this.Button.transform.DOLocalMoveX(_maxButtonX, _moveTime).OnComplete(FinishMove)
                .SetUpdate(true);

        }
    }

    public void On(bool ani)
    {
        this._isOn = true;

        this.OnLabel.SetActive(false);
        this.OffLabel.SetActive(false);

        this._enable = false;
        if (false == ani)
        {
            Vector3 temp = this.Button.transform.localPosition;
            temp.x = this._minButtonX;
            this.Button.transform.localPosition = temp;

            FinishMove();
        }
        else
        {
            this.Button.transform.DOLocalMoveX(_minButtonX, _moveTime).OnComplete(FinishMove)
                .SetUpdate(true);
        }
    }

    void FinishMove()
    {
        this._enable = true;

        // OffLabel is shown in the on state and OnLabel in the off state.
        if (this._isOn)
        {
            this.OffLabel.SetActive(true);
        }
        else
        {
            this.OnLabel.SetActive(true);
        }
    }

    public void Click()
    {
        // Clicks during a slide are dropped.
        if (this._enable == false)
            return;

        if (this._isOn)
        {
            Off(true);
        }
        else
        {
            On(true);
        }
    }
}
