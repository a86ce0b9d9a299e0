/*
 * Moves the user character right at a fixed 0.6 units per second while CheckRun reports a monster,
 * and switches to Wait as soon as it reports none.
 */
using UnityEngine;

public class UserRunState : RunState
{
    private float _moveSpeed;
    private Vector3 _localPos;

    protected override void OnEnableImpl()
    {
        _moveSpeed = 0.6f;
        if (CheckRun())
        {
            PlayAnimation(BaseCharacter.Animation.Run, true);
        }
        else
        {
            Character.ChangeState(BaseCharacter.State.Wait);
        }
    }

    protected override void UpdateImpl()
    {
        _localPos = transform.localPosition;
        _localPos.x += Time.deltaTime * _moveSpeed;
        transform.localPosition = _localPos;

        StopCheck();
    }

    private void StopCheck()
    {
        if (false == CheckRun())
        {
            ChangeState(BaseCharacter.State.Wait);
        }
    }

    private bool CheckRun()
    {
        bool hasMonster = false;
        // Running is possible only at world x 8 or less. The search passes x + 5 and x + 100 to
        // GetRange; at x 3, for example, it passes 8 and 103.
        if (8f >= transform.position.x)
        {
            var monsterList = CharacterManager.GetRange(4, transform.position.x + 5f, transform.position.x + 100f, false);
            hasMonster = (0 < monsterList.Count);
        }

        return hasMonster;
    }
}
