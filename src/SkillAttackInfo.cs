/*
 * Shows attack and link counters during a skill attack. ActionSkillAttack turns all four objects
 * on, resets the attack count and applies the data's link count through SetSkillLink.
 * FinishActionSkillAttack hides them all; Awake calls it, so the display starts hidden.
 */
using UnityEngine;

public class SkillAttackInfo : MonoBehaviour
{
    public GameObject Atk;
    public GameObject Link;
    public UILabel AtkValue;
    public UILabel LinkValue;
    public UIWidget AtkWidget;
    public UIWidget LinkWidget;

    public Vector3[] AtkPos;
    public Vector3[] LinkPos;

    int _attack = 0;
    int _link = 0;

    void Awake()
    {
        FinishActionSkillAttack();
    }

    void ActionSkillAttack(SkillDirectionData directionData)
    {
        Atk.SetActive(true);
        Link.SetActive(true);
        AtkValue.gameObject.SetActive(true);
        LinkValue.gameObject.SetActive(true);

        _attack = 0;
        _link = directionData.LinkCount;

        SetSkillLink(_link);
    }

    void FinishActionSkillAttack()
    {
        Atk.SetActive(false);
        Link.SetActive(false);
        AtkValue.gameObject.SetActive(false);
        LinkValue.gameObject.SetActive(false);
    }

    private void SetSkillAttack(int value)
    {
        _attack = value;

        AtkValue.text = _attack.ToString();
    }


    private void SetSkillLink(int value)
    {
        _link = value;

        // Example: a link count of 1 hides the link display and 2 shows "2". The label text is
        // updated even while hidden.
        if( 1 < value ) // 2 포함 상태
        {
            Link.SetActive(true);
            LinkValue.gameObject.SetActive(true);
        }
        else // 1 상태
        {
            Link.SetActive(false);
            LinkValue.gameObject.SetActive(false);
        }

        LinkValue.text = _link.ToString();
    }
}
