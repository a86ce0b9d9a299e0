/*
 * Floating damage number taken from a pool. Action places it near a world point, colours it by
 * damage type, pops it up, fades it and sends it back to the pool. PlayEffect can add a scaling
 * burst behind it. A static depth counter shared by every label draws newer numbers above older
 * ones, and OnDisable restores alpha and hides the parts so a reused instance starts clean.
 */
using DG.Tweening;
using UnityEngine;

public class DamageLabel : MonoBehaviour
{
    public enum ObjectPoolName
    {
        DamageLabel
    }

    /// <summary>
    /// Shared by all instances; each Action takes two values from it and wraps it to 0 once it
    /// passes 10000.
    /// </summary>
    private static int _depth = 0;

    public enum ObjectName
    {
        DamageLabel
    }

    public GameObject Effect;
    public UILabel Label;

    private Transform _effectTransform;
    private UIWidget _wedget;

    // 데미지 컬러타입
    public enum DamageType
    {
        Cure,   // 회복
        Monster_Normal,// 흰색
        Monster_Big,// 노란색
        Card_Normal,// 빨간색
        Card_Big,// 빨간색
    }

    void Awake()
    {
        Effect.SetActive(false);
        _effectTransform = Effect.transform;
        Label.gameObject.SetActive(false);

        _wedget = GetComponent<UIWidget>();
    }

    void OnDisable()
    {
        _wedget.alpha = 1.0f;
        Effect.SetActive(false);
        Label.gameObject.SetActive(false);
    }

    public void Action(DamageType type, int damageValue, Vector3 worldPos, int left)
    {
        
        // Position is taken relative to the main camera, with z flattened to 0.
        var pos = worldPos - Camera.main.transform.position;
        pos.z = 0.0f;
        
        // left == 1 nudges the label 0.15 to 0.2 units left; any other value nudges it right.
        if (left == 1)
        {
            pos.x += UnityEngine.Random.Range(-0.15f, -0.2f);
        }
        else
        {
            pos.x += UnityEngine.Random.Range(0.15f, 0.2f);
        }

        // Random extra rise between -0.1 and 0.2.
        var Y = UnityEngine.Random.Range(0.1f, 0.4f) - 0.2f;

        transform.position = pos;
        _wedget.alpha = 1f;
        Effect.SetActive(false);
        _effectTransform.localScale = Vector3.one;

        Label.gameObject.SetActive(true);
        Label.text = damageValue.ToString();
        Label.transform.localScale = new Vector3(0.2f, 0.2f, 0);

        Effect.GetComponent<UISprite>().depth = ++_depth;
        Label.depth = ++_depth;

        // Example: from 9999 the effect gets 10000, the label 10001, then the counter drops to 0.
        if(10000 < _depth)
        {
            _depth = 0;
        }

        switch (type)
        {
            case DamageType.Cure:
                Label.color = new Color(0.66f, 0.96f, 0.81f);
                break;
            case DamageType.Monster_Normal:
                Label.color = Color.white;
                break;
            case DamageType.Monster_Big:
                Label.color = Color.yellow;
                break;
            case DamageType.Card_Normal:
                Label.color = new Color(0.84f, 0.18f, 0.25f);
                break;
            case DamageType.Card_Big:
                Label.color = new Color(0.84f, 0.18f, 0.25f);
                break;
        }
        // Timeline: rise by 0.3 + Y in 0.2 s. After a 0.5 s delay, fade out over 0.5 s while
        // rising to 0.5 + Y in 0.2 s; the end of that second move despawns the label.
        transform.DOMoveY(pos.y + 0.3f + Y, 0.2f).SetEase(Ease.OutCubic);

        // 페이드아웃, y좌표 이동        
        DOTween.To(UpdateAlpha, 1f, 0f, 0.5f).SetDelay(0.5f);
        transform.DOMoveY(pos.y + 0.5f + Y, 0.2f).SetDelay(0.5f).OnComplete(FinishAction);

        // 라벨 애니메이션
        DOTween.To(UpdateLabelScale, 0.2f, 1f, 0.2f).SetEase(Ease.OutCubic);
    }

    // 이펙트재생
    public void PlayEffect()
    {
        Effect.SetActive(true);
        _effectTransform.localScale = new Vector3(0f, 0f, 0f);
        DOTween.To(UpdateEffectScale, 0f, 1f, 0.2f).SetEase(Ease.OutCubic);
    }
    

    private void UpdateAlpha(float value)
    {
        _wedget.alpha = value;

    }

    private void UpdateEffectScale(float value)
    {
        _effectTransform.localScale = new Vector3(value, value, 0);

    }

    private void UpdateLabelScale(float value)
    {
        Label.transform.localScale = new Vector3(value, value, 0);
    }

    private void FinishAction()
    {
        // Returns to the pool 0.5 s after the last move ends, about 1.2 s after Action, so the
        // fade ending at 1.0 s has already finished.
        PathologicalGames.PoolManager.Pools[DamageLabel.ObjectPoolName.DamageLabel.ToString()].Despawn(transform, 0.5f);
    }
}
