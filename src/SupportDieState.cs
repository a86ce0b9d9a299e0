/*
 * Takes a support card off the field. On enable it sets FlipX and runs the character left at three
 * times its move speed. Once its world x is left of the card out position, it stops and broadcasts
 * EndCharacterSupport with the character.
 */
using UnityEngine;

public class SupportDieState : DieState
{
    private float _moveSpeed;
    private Vector3 _localPos;
    private bool _stop = false;

    protected override void OnEnableImpl()
    {
        // 항상 뒤로 회전
        _stop = false;
        Character.FlipX = true;

        _moveSpeed = Character.GetMoveSpeed() * 3f;
        PlayAnimation(BaseCharacter.Animation.Run, true);
    }

    protected override void UpdateImpl()
    {
        if (true == _stop)
        {
            return;
        }

        _localPos = transform.localPosition;
        _localPos.x -= Time.deltaTime * _moveSpeed;
        transform.localPosition = _localPos;

        StopCheck();
    }

    private void StopCheck()
    {
        if (this.CharacterManager.GetCardOutPositionX() > transform.position.x)
        {
            _stop = true;
            transform.root.BroadcastMessage(MessageID.StageMsg.EndCharacterSupport.ToString(), this.Character);
        }
    }
}
