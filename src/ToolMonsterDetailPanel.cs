/*
 * Editor panel for one monster's data, filled by broadcast from the bottom panel. Apply and Save
 * send ApplyData to the children and then resend the data, and Revert first reloads the data from
 * local storage.
 */
using System;
using UnityEngine;

public class ToolMonsterDetailPanel : TooUI_Panel
{
    MonsterData _monsterData;

    void SetMonsterData(MonsterData monster)
    {
        _monsterData = monster;
    }

    public void ClickBack()
    {
        gameObject.SetActive(false);
    }

    public void ClickApply()
    {
        BroadcastMessage(MessageID.ToolMsg.ApplyData.ToString());
        BroadcastMessage(MessageID.ToolMsg.SetMonsterData.ToString(), _monsterData);
    }

    public void ClickSave()
    {
        ClickApply();
    }

    public void ClickRevert()
    {
        LocalDataManager.Instance.Reload<MonsterData>(LocalDataManager.Type.Monster, _monsterData.Index);
        BroadcastMessage(MessageID.ToolMsg.SetMonsterData.ToString(), _monsterData);
    }
}
