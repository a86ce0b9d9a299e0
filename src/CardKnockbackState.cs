/*
 * Knocks a card back in a small arc over 0.3 seconds. It moves 0.25 left and up, then lands 0.5
 * left of where it started, and then switches the card to Run.
 */
using UnityEngine;
using DG.Tweening;

public class CardKnockbackState : KnockbackState 
{
	Vector3 _middle;
	Vector3 _end;

	float _moveX = 0.5f;

	protected override void OnEnableImpl()
	{
		_middle = transform.localPosition;
		_middle.x -= _moveX / 2.0f;
		_middle.y += _moveX / 2.0f;

		_end = transform.localPosition;
		_end.x -= _moveX;

		PlayAnimation(BaseCharacter.Animation.Wait, false );
		Sequence motionSequence = DOTween.Sequence (); 
		motionSequence.Append (transform.DOLocalMove(_middle, 0.15f).SetEase(Ease.InQuad) );
		motionSequence.Append (transform.DOLocalMove(_end, 0.15f).SetEase (Ease.InQuad).OnComplete (() => {
			Character.ChangeState(BaseCharacter.State.Run, false);
		})); 
	}
}
