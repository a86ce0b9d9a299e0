/*
 * Tab bar for the battle tool: each button hides the other three panels and shows only its own.
 * The party and monster tabs also fill their panel with the manager's current id lists, where 0
 * marks an empty slot.
 */
using UnityEngine;

public class ToolBattleTopPanel : MonoBehaviour
{
    public ToolBattleManager ToolBattleManager;
    public ToolBackgroundPanel BackgroundPanel;
    public ToolPartyPanel PartyPanel;
    public ToolMonsterPanel MonsterPanel;
    public ToolCardDetailPanel CardDetailPanel;

	void Start () {
        BackgroundPanel.gameObject.SetActive(false);
        PartyPanel.gameObject.SetActive(false);
        MonsterPanel.gameObject.SetActive(false);
        CardDetailPanel.gameObject.SetActive(false);
	}

    public void ClickBackgroundButton()
    {
        PartyPanel.gameObject.SetActive(false);
        MonsterPanel.gameObject.SetActive(false);
        CardDetailPanel.gameObject.SetActive(false);
        BackgroundPanel.gameObject.SetActive(true);
    }

    public void ClickPartyButton()
    {
        BackgroundPanel.gameObject.SetActive(false);
        MonsterPanel.gameObject.SetActive(false);
        CardDetailPanel.gameObject.SetActive(false);
        PartyPanel.gameObject.SetActive(true);
        PartyPanel.SetPartyList(ToolBattleManager.GetCardParty());
    }

    public void ClickMonsterButton()
    {
        BackgroundPanel.gameObject.SetActive(false);
        PartyPanel.gameObject.SetActive(false);
        CardDetailPanel.gameObject.SetActive(false);
        MonsterPanel.gameObject.SetActive(true);
        MonsterPanel.SetMonsterList(ToolBattleManager.GetMonsterParty());
    }

    /// <summary>
    /// Clears all spawned characters without changing either party.
    /// </summary>
    public void ClickReset()
    {
        ToolBattleManager.ResetCharacters();
    }   

    /// <summary>
    /// Flips a static flag on StageTime, so the change is shared beyond this panel.
    /// </summary>
    public void ClickDash()
    {
        StageTime.DashMode = !StageTime.DashMode;
    }
}
