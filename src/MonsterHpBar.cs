/*
 * Pooled HP bar for one monster. SetMonster attaches it and picks the attribute icon. Each frame
 * the bar then mirrors the monster's HP and follows its effect point while the monster is alive
 * and active. During a skill attack it hides and stays frozen until ActionSkillEffectAttack or
 * FinishActionSkillAttack lifts the stop.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class MonsterHpBar : MonoBehaviour
{
    public enum ObjectPoolName
    {
        MonsterHpBar
    }

    public enum ObjectName
    {
        MonsterHpBar
    }

    public GameObject BarBack;
    public UITexture Bar;
    public UILabel Label;
    public UITexture Attribute;

    public Texture[] AttributeList;

    private MonsterCharacter _monster;

    private Vector3 _bossPos;

    private bool _updateStop;

    void Awake()
    {
        Disable();
    }

    public void SetMonster(MonsterCharacter monster)
    {
        _monster = monster;

        // Attribute values start at 1, so attribute 1 uses AttributeList[0].
        Attribute.mainTexture = AttributeList[(int)_monster.MonsterData.Attribute - 1];
        Enable();
    }

    void Update()
    {
        if (_updateStop)
            return;

        if (null != _monster)
        {
            // The monster reference is kept after death or deactivation; the bar just hides, and
            // shows again if the same monster becomes active and alive.
            if (_monster.CurrentState != BaseCharacter.State.Die && _monster.gameObject.activeSelf)
            {
                Enable();

                UpdateHp();
                UpdatePosition();
            }
            else
            {
                Disable();
            }
        }
        else
        {
            Disable();
        }
    }

    private void UpdateHp()
    {
        if(0 >= _monster.Hp)
        {
            Bar.fillAmount = 0f;
            Label.text = "0";    
            return;
        }

        // Example: 300 of 1200 HP gives a fill of 0.25.
        float hpRate = (float)_monster.Hp / _monster.MaxHp;
        if(0f < hpRate)
        {
            Bar.fillAmount = hpRate;
            Label.text = _monster.Hp.ToString();
        }
    }

    private void UpdatePosition()
    {
        _bossPos = _monster.EffectPoint;
        _bossPos.x -= Camera.main.transform.position.x;
        // Raised 1.7 above the effect point, with x relative to the camera and z taken from the
        // monster's transform.
        _bossPos.y += 1.7f;
        _bossPos.z = _monster.transform.position.z;
        transform.position = _bossPos;
    }

    private void Enable()
    {
        BarBack.SetActive(true);
        Bar.gameObject.SetActive(true);
        Label.gameObject.SetActive(true);
        Attribute.gameObject.SetActive(true);
    }

    private void Disable()
    {
        BarBack.SetActive(false);
        Bar.gameObject.SetActive(false);
        Label.gameObject.SetActive(false);
        Attribute.gameObject.SetActive(false);
    }

    void ActionSkillAttack(SkillDirectionData directionData)
    {
        Disable();

        // Stopping Update is needed as well, since otherwise the next frame would re-enable the
        // bar.
        _updateStop = true;
    }

    void ActionSkillEffectAttack()
    {
        _updateStop = false;
    }

    void FinishActionSkillAttack()
    {
        _updateStop = false;
    }
}
