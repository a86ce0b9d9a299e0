/*
 * Keeps one icon per skill effect type under a child parent object and cycles through the icons so
 * one shows at a time. AddSkillEffectIcon spawns an icon from a prefab the first time a type
 * appears and refreshes it after that. RemoveIcon and ResetSkill destroy icons. When more than one
 * icon exists, Update switches the visible icon every second. SetIconPosition must run before any
 * icon is added, since it creates the parent the icons attach to.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillEffectIconController : MonoBehaviour
{
    private GameObject _skillEffectParent;
    /// <summary>
    /// The lookup by type and the list hold the same icons; the list order sets the rotation order.
    /// </summary>
    private Dictionary<Type_SkillEffect, SkillEffectIcon> _skillEffectIcons = new Dictionary<Type_SkillEffect, SkillEffectIcon>();
    private List<SkillEffectIcon> _skillEffectList = new List<SkillEffectIcon>();
    /// <summary>
    /// Position in _skillEffectList of the icon now shown.
    /// </summary>
    private int _skillEffectListIndex;
    /// <summary>
    /// Seconds since the last rotation.
    /// </summary>
    private float _checkTime;
    /// <summary>
    /// Local position that SetVisibleSkillIcon(true) restores.
    /// </summary>
    private Vector3 _basePos;

    // Use this for initialization
    void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // With zero or one icon there is nothing to rotate, and the index resets so rotation
        // restarts at the first icon.
        if (1 < _skillEffectList.Count)
        {
            _checkTime += Time.deltaTime;
            // After more than one second, the index advances and wraps. Example: with three icons
            // at index 2 it wraps to 0, all icons are hidden, and then only icon 0 is shown.
            if (1f < _checkTime)
            {
                _skillEffectListIndex += 1;
                if (_skillEffectList.Count <= _skillEffectListIndex)
                {
                    _skillEffectListIndex = 0;
                }

                for (int i = 0; i < _skillEffectList.Count; ++i)
                {
                    _skillEffectList[i].gameObject.SetActive(false);
                }

                _skillEffectList[_skillEffectListIndex].gameObject.SetActive(true);
                _checkTime = 0f;
            }
        }
        else
        {
            _skillEffectListIndex = 0;
        }
    }

    public void AddSkillEffectIcon(SkillEffectInfo skilleffectInfo)
    {
        SkillEffectIcon skillEffectIcon = null;
        // The prefab is looked up by ResourceName once per type. A failed lookup caches nothing,
        // so the next add of that type tries again.
        if (false == _skillEffectIcons.TryGetValue(skilleffectInfo.SkillEffectType, out skillEffectIcon))
        {
            GameObject iconObject = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.UI_Prefab, skilleffectInfo.ResourceName);
            if (null != iconObject)
            {
                iconObject.transform.parent = _skillEffectParent.transform;
                iconObject.transform.localPosition = Vector3.zero;
                // A new icon starts hidden unless it is the only one, because Update shows icons
                // in turn only when two or more exist.
                iconObject.SetActive(false);
                skillEffectIcon = iconObject.GetComponent<SkillEffectIcon>();

                _skillEffectIcons.Add(skilleffectInfo.SkillEffectType, skillEffectIcon);
                _skillEffectList.Add(skillEffectIcon);
                if (1 == _skillEffectList.Count)
                {
                    skillEffectIcon.gameObject.SetActive(true);
                }
            }
        }

        // New and existing icons both get the latest info, so the stack number stays current.
        if (null != skillEffectIcon)
        {
            skillEffectIcon.SetSkillEffectInfo(skilleffectInfo);
        }
    }

    public void SetIconPosition(Vector3 pos)
    {
        _basePos = pos;

        // Each call creates a new parent object under this transform at the given local position.
        _skillEffectParent = new GameObject();
        _skillEffectParent.name = "SkillEffect";
        _skillEffectParent.transform.parent = transform;
        _skillEffectParent.transform.localPosition = pos;
        _skillEffectParent.SetActive(true);
    }

    public void ResetSkill()
    {
        for (int i = 0; i < _skillEffectList.Count; ++i)
        {
            // Only the icons are destroyed; the parent stays in place for later adds.
            Destroy(_skillEffectList[i].gameObject);
        }

        _skillEffectList.Clear();
        _skillEffectIcons.Clear();
    }

    public void RemoveIcon(Type_SkillEffect skillEffect)
    {
        SkillEffectIcon skillEffectIcon = null;
        if (_skillEffectIcons.TryGetValue(skillEffect, out skillEffectIcon))
        {
            _skillEffectList.Remove(skillEffectIcon);
            _skillEffectIcons.Remove(skillEffect);
            Destroy(skillEffectIcon.gameObject);
            // When exactly one icon is left it is shown directly, because Update no longer
            // rotates.
            if (1 == _skillEffectList.Count)
            {
                _skillEffectList[0].gameObject.SetActive(true);
            }
        }
    }

    public void StopSKillEffect(Type_SkillEffect skillEffect)
    {
        // Only blessing and curse icons are removed here. BroadcastMessage reaches this method by
        // name when the controller's timers run out.
        switch (skillEffect)
        {
            case Type_SkillEffect.CurseOfMisfortune:
            case Type_SkillEffect.TheFairysBlessing:
                RemoveIcon(skillEffect);
                break;
        }
    }

    public void SetVisibleSkillIcon(bool visible)
    {
        if (visible)
        {
            _skillEffectParent.transform.localPosition = _basePos;
        }
        else
        {
            // Hides the icons by moving the parent far away instead of deactivating it, so icon
            // state and rotation carry on.
            _skillEffectParent.transform.localPosition = new Vector3(10000, 10000, 10000);
        }
    }
}
