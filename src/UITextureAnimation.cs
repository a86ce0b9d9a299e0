/*
 * Plays a frame animation on the required UITexture by stepping its mainTexture through
 * TextureList at Frame steps per second, in scaled or unscaled time. Update initialises lazily,
 * adds elapsed time, and after each frame period advances one texture. At the end it either wraps
 * to the start, optionally after a Delay pause, or stops.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class UITextureAnimation : MonoBehaviour {
    public int Frame = 15;
    public Texture[] TextureList;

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
    /// <summary>
    /// Seconds per texture, set to 1/Frame in Init on the first Update; Frame 15 gives about 0.067
    /// s.
    /// </summary>
    private float _frameRate = 1f;

    private float _accTime;
    private float _delayCheck;

    private int _currentPos;

    private UITexture _uiTexture;

    public void Update() {
        Init();

        if (!IsPlaying) {
            return;
        }

        if (_delay) {
            if(UnscaledTime) {
                _delayCheck -= Time.unscaledDeltaTime;
            } else {
                _delayCheck -= Time.deltaTime;
            }

            if (0f < _delayCheck) {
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
            // Overshoot is dropped rather than carried. The first advance shows index 1, so index
            // 0 appears only through ResetToBeginning or a wrap without Delay.
            _accTime = 0f;
            _currentPos++;

            Texture nextTexture = null;

            if (TextureList.Length <= _currentPos) {
                if (Loop) {
                    _currentPos = 0;

                    // With a Delay, and when playback ends without Loop, nextTexture stays null,
                    // so the texture is cleared.
                    if (0f < Delay) {
                        _delay = true;
                        _delayCheck = Delay;
                    } else {
                        nextTexture = TextureList[_currentPos];
                    }
                } else {
                    _isPlaying = false;
                }
            } else {
                nextTexture = TextureList[_currentPos];
            }

            _uiTexture.mainTexture = nextTexture;
            if (null != nextTexture && Snap) {
                _uiTexture.MakePixelPerfect();
            }
        }
    }

    public void ResetToBeginning() {
        Init();

        _currentPos = 0;
        _uiTexture.mainTexture = TextureList[_currentPos];
    }

    public void Play() {
        _isPlaying = true;
    }

    private void Init() {
        if (null == _uiTexture) {
            _uiTexture = GetComponent<UITexture>();
            _frameRate = 1f / Frame;
        }
    }
}
