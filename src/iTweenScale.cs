/*
 * Pulses the object's uniform local scale between StartScale and EndScale every frame, reversing
 * direction once a bound is passed.
 */
using UnityEngine;

public class iTweenScale : MonoBehaviour {
	public float	StartScale = 1.0f;
	public float	EndScale = 1.3f;
	public float	Duration = 5.0f;
	
	private float	_changedValue;
	private float	_scale;
	private Vector3	_localScale;
	private bool	_forward = true;
	// Use this for initialization
	void Start ()
	{
		_changedValue = EndScale - StartScale;
		_scale = 1.0f;
	}
	
	// Update is called once per frame
	void Update () {
		// Changes by the full range per second, so a range of 1.0 to 1.3 changes by 0.3 per second
		// and each leg lasts about one second.
		_scale += Time.deltaTime * _changedValue;
		if( _forward == true )
		{
			if( EndScale < _scale )
			{
				_forward = false;
				_changedValue *= (-1.0f);
			}
		}
		else
		{
			if( StartScale > _scale )
			{
				_forward = true;
				_changedValue *= (-1.0f);
			}
		}
		_localScale.x = _scale;
		_localScale.y = _scale;
		_localScale.z = _scale;
		transform.localScale = _localScale;
	}
}
