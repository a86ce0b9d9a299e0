/*
 * Plays a skill-attack effect for a monster class. Action clears any running effects, picks one of
 * three SkillInfo configurations by class and plays its sound, then starts one coroutine per
 * spawn. Each coroutine waits in real time, spawns pooled effect transforms and records them in
 * _skillList, while the main camera is optionally shaken in unscaled time. Stop only raises
 * _IsStop and finishes the camera tween; on the next Update, the coroutines are stopped, every
 * recorded effect is despawned, and the object deactivates itself. Real-time waits let all of this
 * run while the time scale is slowed or zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using PathologicalGames;

public class NewSkillEffect : MonoBehaviour
{
    public Transform SkillStartPos_1;
    public Transform SkillStartPos_2;
    public Transform SkillStartPos_3;
    private SkillInfo _skill1_Info;
    private SkillInfo _skill2_Info;
    private SkillInfo _skill3_Info;
    private SkillInfo _currentSkillInfo;
    /// <summary>
    /// Every spawned effect is kept here so it can be returned to the pool when the effect is
    /// replaced or stopped.
    /// </summary>
    private List<Transform> _skillList = new List<Transform>();
    private List<Transform> _skillRemoveList = new List<Transform>();
    /// <summary>
    /// Read by Update and by each spawn coroutine after its wait.
    /// </summary>
    private bool _IsStop = false;
    #region Enum
    enum PoolName
    {
        NewSkillEffect,
    }

    enum PoolObjectName
    {
        SkillAttack1,
        SkillAttack2,
        SkillAttack3
    }
    #endregion
    private void Awake()
    {
        // The first configuration spawns 10 effects 0.2 s apart at random children of its start
        // transform; the other two spawn once with no delay.
        _skill1_Info = new SkillInfo(10, 0.2f, PoolObjectName.SkillAttack1, SkillStartPos_1);
        _skill2_Info = new SkillInfo(1, 0.0f, PoolObjectName.SkillAttack2, SkillStartPos_2);
        _skill3_Info = new SkillInfo(1, 0.0f, PoolObjectName.SkillAttack3, SkillStartPos_3);

    }

    public void Action(int monsterClass, SkillShakeInfo[] skillShakeInfo)
    {
        _IsStop = false;

        // Stops pending spawns and despawns the previous effects so a new Action never mixes with
        // an old one.
        StopAllCoroutines();
        RemoveSkillAttack();

        int index = 0;
        // Class 3 selects the second configuration, class 4 the third, and any other value the
        // first; index also selects the matching skillShakeInfo entry, so that array needs index +
        // 1 entries.
        switch (monsterClass)
        {
            case 3:
                _currentSkillInfo = _skill2_Info;
                index = 1;
                Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Skill_Attack_02);
                break;
            case 4:
                _currentSkillInfo = _skill3_Info;
                index = 2;
                Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Skill_Attack_03);
                break;
            default:
                _currentSkillInfo = _skill1_Info;
                index = 0;
                Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Skill_Attack_01);
                break;
        }

        for (int index2 = 0; index2 < _currentSkillInfo.StartCount; index2++)
        {
        	
			// For the first configuration the delays are 0, 0.2, … 1.8 s; the others start one
			// coroutine with a delay of 0.
			StartCoroutine( CreateSkillEffect( index2 * _currentSkillInfo.StartDelay));
            
        }

        if(null != skillShakeInfo)
        {
        	
       	      // Finishes any tween targeting the main camera first so a new shake does not stack
       	      // on a running one.
       	      DOTween.Complete( Camera.main );
              Tweener tweener = Camera.main.DOShakePosition(skillShakeInfo[index].Duration, skillShakeInfo[index].Strength, skillShakeInfo[index].Vibrato, 90).SetDelay(skillShakeInfo[index].Start);
              // The shake runs on unscaled time, matching the real-time waits.
              tweener.SetUpdate( true );
        }
        
      
    }

    /// <summary>
    /// Cleanup is deferred to the next Update, which despawns the effects and deactivates the
    /// object.
    /// </summary>
    public void Stop()
    {
    	
        _IsStop = true;
        
        DOTween.Complete( Camera.main );

    }
    
    private void Update()
    {
 
        if(_IsStop)
        {

            StopAllCoroutines();
            RemoveSkillAttack();

            gameObject.SetActive(false);
        }
    }

    private IEnumerator CreateSkillEffect(float delay)
    {
        yield return StartCoroutine( WaitForRealSeconds( delay ) );

        // Re-checked after the wait so no effect is spawned once Stop has been called.
        if(_IsStop)
            yield break;

        Transform[] skillList = _currentSkillInfo.CreateEffect();
        for (int index = 0; index < skillList.Length; index++)
        {
            _skillList.Add(skillList[index]);
        }
    }

    private void RemoveSkillAttack()
    {
        for (int index = 0; index < _skillList.Count; index++) 
        {
            PoolManager.Pools[PoolName.NewSkillEffect.ToString()].Despawn(_skillList[index]);
        }
        _skillList.Clear();
    }

    /// <summary>
    /// One effect configuration: how many spawns, the delay between them, the pooled object to
    /// spawn, and where to place it.
    /// </summary>
    private class SkillInfo
    {
        public int StartCount;
        public float StartDelay;
        public string ObjectName;
        private Transform _startTransform;
        private bool _childRandom;
        public SkillInfo(int startCount, float startDelay, PoolObjectName objectName, Transform startTransform, bool childRandom = false)
        {
            StartCount = startCount;
            StartDelay = startDelay;
            ObjectName = objectName.ToString();
            _startTransform = startTransform;
            _childRandom = childRandom;
        }

        public Transform[] CreateEffect()
        {
            Transform[] _skillList = null;

            // SkillAttack1 spawns one effect at a random child, SkillAttack2 one at the start
            // transform itself, and any other name three effects at the first three children,
            // which must exist.
            if(PoolObjectName.SkillAttack1.ToString() == ObjectName)
            {
                _skillList = new Transform[1];
                Transform skill = PoolManager.Pools[PoolName.NewSkillEffect.ToString()].Spawn(ObjectName);
                skill.position = _startTransform.GetChild(UnityEngine.Random.Range(0, _startTransform.childCount)).position;
                _skillList[0] = skill;
            }
            else if(PoolObjectName.SkillAttack2.ToString() == ObjectName)
            {
                _skillList = new Transform[1];
                Transform skill = PoolManager.Pools[PoolName.NewSkillEffect.ToString()].Spawn(ObjectName);
                skill.position = _startTransform.position;
                _skillList[0] = skill;
            }
            else
            {
                _skillList = new Transform[3];
                for (int index = 0; index < 3; index++)
                {
                    Transform skill = PoolManager.Pools[PoolName.NewSkillEffect.ToString()].Spawn(ObjectName);
                    skill.position = _startTransform.GetChild(index).position;
                    _skillList[index] = skill;
                }
            }

            return _skillList;
        }
    }
    
    /// <summary>
    /// Waits using realtimeSinceStartup, so the time scale does not affect it; a delay of 0 or less
    /// ends at once.
    /// </summary>
    public IEnumerator WaitForRealSeconds(float delay)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + delay)
        {
            yield return null;
        }
    }
}
