/*
 * Holds the reward data of a finished stage and drives the entry of the stage-clear popup.
 * SetClearDataIs passes RootingData to ClearPopup's PrintLabels, scales clearTag up and enables
 * clearCollider when the scale-up ends. TweenLeft then stops the fireworks and slides this object
 * to the origin. When that move ends, it enables ClearPopup's collider and sends AnimStart with
 * the stored data.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class RootingData
{
    public int Gold;                               // 골드
    public int exp;                                // 경험치 값
    public float currentExpPercentage;             // 현재 퍼센트 값
    public int levelupCount;                       // level up 횟수
    public float earnedPercentageExp;              // 획득한 퍼센트 경험치
    public string EarnMonsterCardId;               // 몬스터 카드 Id
    public Type_Attribute earnMonstersAttribute;   // 몬스터 속성
    public string EarnRuneId;                      // 룬카드 id
    public List<EarnedUpgradeStone> EarnedUpgradeStone; // 강화석
    public int guildMaterialCount;                 // 지하 던젼 재료
    public int cp;                                 // 전투력
    public string eventCardName;                   // 지하던전 영웅 명

    public RootingData()
    {
        cp = 0;
    }
}

public class EarnedUpgradeStone
{
    /// <summary>
    /// A stone index of "0" marks an empty entry, which NormalStageFailedPopup skips.
    /// </summary>
    public string upgradeStoneIndex;
    public int upgradeStoneCount;
}

public class StageClearPopup : MonoBehaviour
{
    public float gradientTime;
    public float tweenTime;

    private RootingData Data;
    
    public BoxCollider clearCollider;
    public GameObject ClearPopup;
    public GameObject clearTag;

    public GameObject fireworkContainer;

    public void SetClearDataIs(RootingData data)
    {
        Data = data;
        ClearPopup.SendMessage("PrintLabels", data);

        Hashtable args = new Hashtable();
        args.Add("scale", Vector3.one);
        args.Add("time", tweenTime/1.5f);
        args.Add("easetype", iTween.EaseType.easeInCubic);

        iTween.ScaleTo(clearTag, args);

        StartCoroutine("wait1Sec");
            
    }

    private IEnumerator wait1Sec()
    {
        // Waits as long as the clearTag scale tween (tweenTime / 1.5, for example 1 second when
        // tweenTime is 1.5), so the collider turns on as the tag finishes growing.
        yield return new WaitForSeconds(tweenTime / 1.5f);

        ClearColliderOn();
    }

    private void ClearColliderOn()
    {
        clearCollider.enabled = true;
    }

    public void TweenLeft()
    {
        fireworkContainer.SendMessage("StopFirework");

        Hashtable args = new Hashtable();
        args.Add("position", new Vector3(0, 0, 0));
        args.Add("time", tweenTime / 2);
        args.Add("easetype", iTween.EaseType.easeInOutBack);
        // iTween calls this method by name on the moved object when the move ends, which is how
        // the private method is reached.
        args.Add("oncomplete", "clearBgColliderOn");

        iTween.MoveTo(gameObject, args);
    }

    private void clearBgColliderOn()
    {
        ClearPopup.GetComponent<BoxCollider>().enabled = true;
        // The collider is enabled either way, but AnimStart is sent only while ClearPopup is
        // active in the hierarchy.
        if(ClearPopup.activeInHierarchy)
        {
            ClearPopup.SendMessage("AnimStart", Data);
        }
    }
}
