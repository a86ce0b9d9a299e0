/*
 * Shakes an icon sideways for one second of real time, then calls the delegate it was given. The
 * unscaled delta means the shake runs even when time scale is zero. Every 0.05 seconds the x
 * offset moves by a random amount of up to 0.1. Steps alternate right and left from zero, starting
 * with a step right.
 */
using UnityEngine;

public class ExclamationIcon : MonoBehaviour {

	public delegate void EndAnimation();

	EndAnimation _endAnimationDelegate;

	float _amount = 0.1f;
	float _checkShakeDelay = 0.0f;
	float _shakeDelay = 0.05f;

	float _duration = 1.0f;
	float _checkDuration = 0.0f;

	Vector3 _checkPos;

	int _checkIndex = 1;

	public void StartAnimation(EndAnimation endAnimationDelegate)
	{
		_endAnimationDelegate = endAnimationDelegate;
		_checkPos = Vector3.zero;
		_checkDuration = _duration;
		_checkShakeDelay = _shakeDelay;
		_checkIndex = 1;
	}

	void Update()
	{
		// Nothing happens until StartAnimation sets a duration.
		if (_checkDuration > 0)
		{
			_checkDuration -= Time.unscaledDeltaTime;
			_checkShakeDelay -= Time.unscaledDeltaTime;

			if (_checkShakeDelay <= 0)
			{
				_checkShakeDelay = _shakeDelay;

				if (_checkIndex%2 == 0)
				{
					_checkPos.x -= Random.Range(0, _amount);
				}
				else
				{
					_checkPos.x += Random.Range(0, _amount);
				}
				++_checkIndex;

				transform.localPosition = _checkPos;
			}

			if (_checkDuration <= 0)
			{
				FinishShake();
			}
		}
	}

	void FinishShake()
	{
		if (_endAnimationDelegate != null)
			_endAnimationDelegate();
	}
}
