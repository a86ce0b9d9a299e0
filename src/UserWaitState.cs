/*
 * Stays in Wait while CheckRun finds no monster and switches to Run once it finds one, both on
 * enable and every frame. CheckRun is the same test as in UserRunState, so the two states agree on
 * when to run.
 */
using UnityEngine;

public class UserWaitState : WaitState
{
    protected override void OnEnableImpl()
    {
        if (false == CheckRun())
        {
            PlayAnimation(BaseCharacter.Animation.Wait, true);
        }
        else
        {
            Character.ChangeState(BaseCharacter.State.Run);
        }
    }

    protected override void UpdateImpl()
    {
        if (true == CheckRun())
        {
            Character.ChangeState(BaseCharacter.State.Run);
        }
    }

    private bool CheckRun()
    {
        bool hasMonster = false;
        if (8f >= transform.position.x)
        {
            var monsterList = CharacterManager.GetRange(4, transform.position.x + 5f, transform.position.x + 100f, false);
            hasMonster = (0 < monsterList.Count);
        }

        return hasMonster;
    }
}
