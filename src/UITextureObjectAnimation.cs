/*
 * Plays a flipbook made of this object's children, showing one child at a time at Frame steps per
 * second. Each Update hides every child, runs the optional Delay countdown and time accumulator,
 * then reactivates the child at _currentPos. Without Loop it stops on the last child; with Loop it
 * wraps to the first, and during a Delay pause no child is visible.
 */
using UnityEngine;

public class UITextureObjectAnimation : MonoBehaviour {
    public int Frame = 15;

    public bool Snap;
    public bool UnscaledTime = true;
    public bool Loop;
    public float Delay;

    public bool IsPlaying {
        get {
            return _isPlaying;
        }
    }

    private bool _isPlaying = true;
    private bool _delay = false;
    private float _frameRate = 1f;

    private float _accTime;
    private float _delayCheck;

    private int _currentPos;
    private int _prePos;

    /// <summary>
    /// True when the advance branch has already activated a child this frame, so the fallback at
    /// the end is skipped.
    /// </summary>
    private bool _check;

    void OnEnable() {
        Init();
    }

    public void Update() {
        if (!IsPlaying) {
            return;
        }

        for(int i = 0; i < transform.childCount; i++) {
            transform.GetChild(i).gameObject.SetActive(false);
        }

        _check = false;
        
        if(_delay) {
            if(UnscaledTime) {
                _delayCheck -= Time.unscaledDeltaTime;
            } else {
                _delayCheck -= Time.deltaTime;
            }

            // During the delay this early return leaves every child hidden.
            if(0f < _delayCheck) {
                return;
            }

            _delay = false;
        }
        
        if(UnscaledTime) {
            _accTime += Time.unscaledDeltaTime;
        } else {
            _accTime += Time.deltaTime;
        }

        if (_frameRate < _accTime) {
            _accTime = 0f;
            _currentPos++;
            _prePos++;

            if (transform.childCount <= _currentPos) {
                if (Loop) {
                    _currentPos = 0;
                    _prePos = -1;

                    if (0f < Delay) {
                        _check = true;
                        _delay = true;
                        _delayCheck = Delay;
                    } else {
                        _check = true;
                        transform.GetChild(_currentPos).gameObject.SetActive(true);
                    }
                } else {
                    // Without Loop, playback stays on the last child; _check stays false, so that
                    // child is reactivated below and remains visible once Update stops doing
                    // anything.
                    _currentPos = transform.childCount - 1;
                    _isPlaying = false;
                }
            } else {
                _check = true;
                transform.GetChild(_currentPos).gameObject.SetActive(true);
            }
        }

        if(!_check) {
            // Requires at least one child, since GetChild throws otherwise.
            transform.GetChild(_currentPos).gameObject.SetActive(true);
        }
    }

    public void ResetToBeginning() {
        Init();

        _currentPos = 0;
        _prePos = -1;
    }

    public void Play() {
        _isPlaying = true;
    }

    private void Init() {
        // Frame is read only here, on enable and in ResetToBeginning, so later changes to it take
        // effect only then.
        _frameRate = 1f / Frame;
    }
}
