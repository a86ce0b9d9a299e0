/*
 * Fills the screen with pooled sprites that fly from random children of StartPos toward the first
 * child of EndPos, and shakes the scene root and the UI camera. Action marks every existing
 * SkillEffectObject for removal, spawns 50 new ones with random delay, duration, start offset,
 * colour and scale, and starts the shake. Each SkillEffectObject runs itself after its delay and
 * calls Create again when it finishes unless it was marked, so about 50 stay in flight until the
 * next Action. The shake restarts itself on completion, so it repeats continuously.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class SkillEffect : MonoBehaviour {
    public enum PoolName
    {
        SkillEffect,
    }

    public enum PoolObjectName
    {
        Skill,
    }

    public Transform StartPos;
    public Transform EndPos;
    private Vector3 _endPos;
    public float DelayMin = 0.2f;
    public float DelayMax = 1.5f;
    public float TimeMin = 0.2f;
    public float TimeMax = 1.5f;
    public float StartPosXMin = -0.25f;
    public float StartPosXMax = 0.25f;
    public float EndPosXMin = -0.01f;
    public float EndPosXMax = 0.01f;
    public float ScaleMin = 0.1f;
    public float ScaleMax = 2f;
    public float FinalScaleRate = 0.2f;
    public float ShakeTime = 0.5f;
    public GameObject UICamera;
    public float EndAlpha;
    private List<AnimationInfo> _animationInfo = new List<AnimationInfo>();
    /// <summary>
    /// Create picks one entry at random for each sprite, so the array must not be empty.
    /// </summary>
    public Color[] Color;
    private List<SkillEffectObject> _effectList = new List<SkillEffectObject>();
    public Vector3 ShakeAmount;
    public void Action()
    {
        _animationInfo.Clear();

        for(int index = 0; index < _effectList.Count; index++)
        {
            // Marked objects finish their current flight but are not replaced.
            _effectList[index].Remove = true;
        }

        for (int index = 0; index < 50; index++)
        {
            Create();
        }

        Shake();
    }

    private void OnDisable()
    {

    }

    private void UpdateAlpha(float value, Transform sprite)
    {

    }

    public void Create()
    {
        // The end point is read afresh for each sprite, so moving EndPos changes where later
        // sprites land.
        _endPos = EndPos.GetChild(0).transform.position;
        // With a negative minimum, the offset is Range(0, max - min) + min, so -0.01 to 0.01 gives
        // -0.01 to 0.01.
        if(0 > EndPosXMin)
        {
            _endPos.x += UnityEngine.Random.Range(0, (EndPosXMax - EndPosXMin)) + EndPosXMin;
        }
        else
        {
            _endPos.x += UnityEngine.Random.Range(EndPosXMin, EndPosXMax);
        }

        Transform skill = null;
        float delay = 0;
        float time = 0;
        {
            delay = UnityEngine.Random.Range(DelayMin, DelayMax);
            time = UnityEngine.Random.Range(TimeMin, TimeMax);
            skill = PoolManager.Pools[PoolName.SkillEffect.ToString()].Spawn(PoolObjectName.Skill.ToString());
            Vector3 pos = StartPos.GetChild(UnityEngine.Random.Range(0, StartPos.childCount)).position;
            // Same offset scheme as the end point: the defaults give -0.25 to 0.25.
            if(0 > StartPosXMin)
            {
                pos.x += UnityEngine.Random.Range(0, (StartPosXMax - StartPosXMin)) + StartPosXMin;
            }
            else
            {
                pos.x += UnityEngine.Random.Range(StartPosXMin, StartPosXMax);
            }

            skill.transform.position = pos;
            int colorIndex = UnityEngine.Random.Range(0, Color.Length);
            skill.GetComponent<SpriteRenderer>().color = Color[colorIndex];

            // Kept on the object so its shrink tween can end at scale × FinalScaleRate.
            float scale = UnityEngine.Random.Range(ScaleMin, ScaleMax);
            skill.transform.localScale = new Vector3(scale, scale, scale);

            // Only parameters are handed over here; the object starts flying once its own Update
            // has counted Delay down.
            SkillEffectObject effectObejct = skill.GetComponent<SkillEffectObject>();
            effectObejct.SkillEffect = this;
            effectObejct.EndPos = _endPos;
            effectObejct.Delay = delay;
            effectObejct.PlayTime = time;
            effectObejct.Scale = scale;
            effectObejct.FinalScaleRate = FinalScaleRate;
            effectObejct.EndAlpha = EndAlpha;
            _effectList.Add(effectObejct);
        }
    }

    void Update()
    {

    }


    private void Shake()
    {
        // The completion callback calls Shake again, so the root keeps shaking; the UI camera
        // shake has no callback and is restarted together with it.
        iTween.ShakePosition(transform.root.gameObject, iTween.Hash( 
            "amount", ShakeAmount, 
            "time", ShakeTime,
            "ignoretimescale", true,
            "oncompletetarget", gameObject,
            "oncomplete", "FinishShake") 
        );

        iTween.ShakePosition(UICamera, iTween.Hash( 
            "amount", ShakeAmount, 
            "ignoretimescale", true,
            "time", ShakeTime)
        );
    }

    private void FinishShake()
    {
        Shake();
    }
}
