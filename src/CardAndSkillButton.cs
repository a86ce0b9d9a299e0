/*
 * Flips between card mode and skill mode on each press by toggling a private flag and calling the
 * matching button. Presses are ignored while a skill attack locks it.
 */
using UnityEngine;

public class CardAndSkillButton : MonoBehaviour
{
    public bool isEnable { get; set; }

    private bool _toggle;

    public SkillButton SkillButton;
    public CardButton CardButton;

    void Awake()
    {
        isEnable = true;
    }

    public void CardAndSKillToggle()
    {
        if (!isEnable)
            return;

        // _toggle starts false, so the first press flips it to true and goes to skill mode; the
        // flag flips even if the called button ignores the press.
        _toggle = !_toggle;
        
        if(!_toggle)
        {
            CardButton.OnCardButton();
        }
        else
        {
            SkillButton.OnSkillButton();
        }

    }

    /// <summary>
    /// Locks the toggle until FinishActionSkillAttack sets isEnable back to true.
    /// </summary>
    void ActionSkillAttack(SkillDirectionData directionData)
    {
        isEnable = false;
    }

    void FinishActionSkillAttack()
    {
        isEnable = true;
    }
}
