/*
 * Dash toggle: each click flips the shared StageTime.DashMode and the On marker. A boss warning or
 * a skill attack blocks changes, and the button is hidden in the first tutorial stage.
 */
using UnityEngine;

public class DashButton : MonoBehaviour
{
    public GameObject On;

    private bool _direction;
    
    void Awake()
    {
        On.SetActive(false);
    }

    void Start()
    {
        switch(StageInfoManager.Instance.CurrentStageType)
        {
            case StageInfoManager.StageType.Tutorial_1:
                this.gameObject.SetActive(false);
                break;
        }
    }


    public void ClickDash()
    {
        if (!StageTime.DashMode)
        {   
            PressDash();
        }
        else
        {
            ReleaseDash();
        }
    }

    public void PressDash()
    {
        // _direction is true between ActionBossWarning or ActionSkillAttack and the matching
        // Finish call; presses in that time are ignored.
        if (_direction)
            return;
        
        StageTime.DashMode = true;
        On.SetActive(true);
    }

    public void ReleaseDash()
    {
        if (_direction)
            return;

        StageTime.DashMode = false;
        On.SetActive(false);
    }

    void ActionBossWarning()
    {
        _direction = true;
    }

    void FinishActionBossWarning()
    {
        _direction = false;
    }

    void ActionSkillAttack(SkillDirectionData directionData)
    {
        _direction = true;
    }

    void FinishActionSkillAttack()
    {
        _direction = false;
    }

    /// <summary>
    /// Turns dash off even while _direction blocks presses.
    /// </summary>
    void QuestFail()
    {
        On.SetActive(false);
        StageTime.DashMode = false;
    }
}
