/*
 * Broadcasts MonsterDied through the whole root hierarchy and stops the animation. After 0.6
 * seconds the monster fades out over 0.4 seconds, and then it is removed and cleaned up.
 */
using UnityEngine;
using DG.Tweening;

public class MonsterDieState : DieState 
{
	protected override void OnEnableImpl()
	{
		transform.root.BroadcastMessage(MessageID.StageMsg.MonsterDied.ToString(), Character);

		DOTween.To(UpdateAlpha, 1.0f, 0.0f, 0.4f).SetDelay(0.6f).OnComplete(()=>
			{
			CharacterManager.MonsterRemoved(Character);
			((MonsterCharacter)Character).MonsterRemoved(Character);
			});

		Character.StopAnimation ();
	}

	void UpdateAlpha(float value)
	{
		Character.SetAlpha(value);
	}
}
