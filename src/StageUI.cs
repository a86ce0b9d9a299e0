/*
 * Switches stage UI pieces in response to stage events. StageCollider is hidden from StartGame
 * until monsters are cleared, the goal is reached, the user dies or the defence monsters are
 * removed. A skill attack hides TopUI and disables the pause and log buttons until
 * FinishActionSkillAttack.
 */
using UnityEngine;

public class StageUI : MonoBehaviour
{
    public GameObject TopUI;
    public GameObject StageCollider;
    public PauseButton PauseButton;
    public StageLogButton StageLogButton;

    void StartGame(int wave) {
        StageCollider.SetActive(false);
    }
    void ActionSkillAttack(SkillDirectionData directionData) {        
        TopUI.SetActive(false);
        PauseButton.IsEnable = false;
        StageLogButton.IsEnable = false;
    }
    /// <summary>
    /// Shows TopUI again but leaves both buttons disabled.
    /// </summary>
    void ActionSkillEffectAttack() {
        TopUI.SetActive(true);
    }
    void FinishActionSkillAttack() {        
        TopUI.SetActive(true);
        PauseButton.IsEnable = true;
        StageLogButton.IsEnable = true;
    }
    void AllMonsterRemoved() {
        StageCollider.SetActive(true);
    }
    void ArrivedGoal() {
        StageCollider.SetActive(true);
    }
    void UserDied() {
        StageCollider.SetActive(true);
    }
    void RemoveAllDefenceMonster() {
        StageCollider.SetActive(true);
    }
}
