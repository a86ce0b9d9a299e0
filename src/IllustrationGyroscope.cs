/*
 * Tilts this object by up to 10 degrees per axis from the device's gravity vector, setting its
 * local rotation every frame.
 */
using UnityEngine;

public class IllustrationGyroscope : MonoBehaviour {

    private Gyroscope   _gyroscope                  = null;
    
    private Vector3     _rotation                   = Vector3.zero;
    private Vector2     _value                      = Vector2.zero;
    private Vector2     _limitRotation              = new Vector2(10.0f, 10.0f);

    private void Start () {
        _gyroscope = Input.gyro;
        _gyroscope.enabled = true;
    }

    private void Update () {
        _value.x = _gyroscope.gravity.x * -_limitRotation.x;
        // The +0.5 offset makes a gravity.y of -0.5 the neutral pose: -0.5 gives 0 and -1 gives -5
        // degrees, while a gravity.x of 0.3 gives -3 degrees about y.
        _value.y = (_gyroscope.gravity.y + 0.5f) * _limitRotation.y;

        // Only upper bounds are clamped: a gravity.y of 0.2 gives 7, while 0.6 gives 11 and is cut
        // to 10.
        if (_limitRotation.x < _value.x) {
            _value.x = _limitRotation.x;
        }
        if (_limitRotation.y < _value.y) {
            _value.y = _limitRotation.y;
        }
            
        _rotation.y = _value.x;
        _rotation.x = _value.y;

        transform.localRotation = Quaternion.Euler(_rotation);
    }

}
