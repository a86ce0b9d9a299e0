/*
 * Moves an escaping card through three phases: it runs left to the escape destination, waits there
 * and heals, and runs right again if the destination moves right. A phase requested in
 * _changeState takes effect at the top of the next update. There it sets the facing, speed and
 * looping animation once. The per-frame switch then moves the card, and StopCheck requests the
 * next phase from the destination's x.
 */
using UnityEngine;
using DG.Tweening;

public class CardEscapeState : EscapeState
{
	enum EscapeState
	{
		None = 0,
		Back,
		Wait,
		Run,
	}

	float _timeCheck;
	float _healingCheck = 1.0f;
	float _moveSpeed;
	Vector3 _localPos;

	EscapeState _currentState = EscapeState.None;
	EscapeState _changeState = EscapeState.Back;

	protected override void OnEnableImpl()
	{
		// Clearing the current phase and requesting Back makes the first update run the Back setup
		// again on every re-entry.
		_currentState = EscapeState.None;
		_changeState = EscapeState.Back;
		_timeCheck = _healingCheck;
	}

	protected override void UpdateImpl()
	{
		if (_currentState != _changeState)
		{
			switch (_changeState)
			{
			case EscapeState.Back:
				Character.FlipX = true;
				// Back runs at one and a half times the card's own speed, so 2 becomes 3 units per
				// second.
				_moveSpeed = Character.GetMoveSpeed() * 1.5f;
				PlayAnimation (BaseCharacter.Animation.Run, true);
				break;
			case EscapeState.Wait:
				Character.FlipX = false;
				PlayAnimation(BaseCharacter.Animation.Wait, true);
				break;
			case EscapeState.Run:
				Character.FlipX = false;
				_moveSpeed = 0.6f;
				PlayAnimation(BaseCharacter.Animation.Run, true);
				break;
			}
			_currentState = _changeState;
		}
		switch (_currentState)
		{
		case EscapeState.Back:
			_localPos = transform.localPosition;
			_localPos.x -= Time.deltaTime * _moveSpeed;
			transform.localPosition = _localPos;
			break;
		case EscapeState.Wait:
			// The 0.001 margin keeps a card that has just arrived from switching straight back to
			// Run.
			if (CharacterManager.GetEscapeDestinationPosition().x - transform.position.x > 0.001f)
				_changeState = EscapeState.Run;
			_timeCheck -= Time.deltaTime;
			if (_timeCheck < 0.0f)
			{
				_timeCheck = _healingCheck;
				Healing();
			}
			break;
		case EscapeState.Run:
			_localPos = transform.localPosition;
			_localPos.x += Time.deltaTime * _moveSpeed;
			transform.localPosition = _localPos;
			break;
		}
		StopCheck ();

	}

	void StopCheck()
	{
		switch (_currentState)
		{
		case EscapeState.Back:
			// Uses >= so a card that passes the destination within one frame still stops.
			if (CharacterManager.GetEscapeDestinationPosition().x >= transform.position.x)
			{
				_changeState = EscapeState.Wait;
			}
			break;
		case EscapeState.Wait:
			break;
		case EscapeState.Run:
			if (CharacterManager.GetEscapeDestinationPosition().x <= transform.position.x)
			{
				_changeState = EscapeState.Wait;
			}
			break;
		}
	}

	void Healing()
	{
		((CardCharacter)Character).EscapeHealing ();
	}
}
