/*
 * Animates one pooled dropped item from the spot where it drops to a target transform, then
 * credits its value. Action picks a sprite by item type, places the item at the drop point, and
 * tweens it along a four-point hop while it grows from _minScale to _maxScale. When the hop
 * completes, Finish starts Move, which waits _delayTime, reparents the item under the target, and
 * shrinks and fades it while moving it there. FinishMove reports the value to WaveManager by type,
 * despawns the item, optionally plays a pickup effect and sound, and calls DropFinish. WaveManager
 * must be set before Action runs.
 */
using DG.Tweening;
using PathologicalGames;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DropAnimation : MonoBehaviour
{
    /// <summary>
    /// Second renderer that draws the monster icon over the frame; it is shown only for Monster
    /// drops where both sprites were found.
    /// </summary>
    public SpriteRenderer Sub;
    private Transform _moveTransform;
    private Vector3 _movePos;
    private DropAnimationController.DropItmeType _dropItemType;
    private int _value;
    private bool _soundPlay;
    private bool _effectPlay;

    public WaveManager WaveManager { get; set; }

    public DropAnimationController DropAnimationController { get; set; }

    /// <summary>
    /// Length of the hop in seconds; the grow tween runs over the same time.
    /// </summary>
    private float _dropTime = 0.8f;
    private float _moveTime = 0.3f;
    /// <summary>
    /// Pause between landing and flying to the target.
    /// </summary>
    private float _delayTime = 1.0f;

    /// <summary>
    /// Size at spawn and again on arrival at the target.
    /// </summary>
    private Vector3 _minScale = new Vector3(0.035f, 0.035f, 0.035f);
    private Vector3 _maxScale = new Vector3(0.4f, 0.4f, 0.4f);
    private void Start()
    {
        
    }

    public void Action(int left, Vector3 pos, Vector3 movePos, Transform moveTransform, string itemName, DropAnimationController.DropItmeType dropItemType, int value, int subValue, bool soundPlay, bool effectPlay)
    {
        // Hidden on every call because a pooled instance may still show the icon from an earlier
        // Monster drop.
        Sub.gameObject.SetActive(false);
        _dropItemType = dropItemType;
        _value = value;
        _soundPlay = soundPlay;
        _effectPlay = effectPlay;
        // Reset each time because UpgradeStone raises it to 0.7 and pooled instances are reused.
        _maxScale = new Vector3(0.4f, 0.4f, 0.4f);

        switch (dropItemType)
        {
            case DropAnimationController.DropItmeType.Monster:
                // The frame name is the MonsterItemFrame constant with subValue appended, so
                // subValue selects the frame variant.
                Sprite frame = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.UI_Image, StringConst.MonsterItemFrame + subValue);
                Sprite icon = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.MonsterIllustration_Square_Small, itemName);

                // If either sprite is missing, the drop still animates, but with whatever sprite
                // the renderer already held and no icon.
                if (null != frame && null != icon)
                {
                    GetComponent<SpriteRenderer>().sprite = frame;
                    Sub.gameObject.SetActive(true);
                    Sub.sprite = icon;
                    Vector3 _scale = Vector3.one;
                    // Sizes the icon relative to 65 pixels: a 130-pixel-wide icon gets an x scale
                    // of 0.5, so icons of any pixel size end up the same size on the frame.
                    _scale.x = 65f / icon.rect.width;
                    _scale.y = 65f / icon.rect.height;
                    Sub.transform.localScale = _scale;
                }
                break;

            case DropAnimationController.DropItmeType.UpgradeStone:
                _maxScale = new Vector3(0.7f, 0.7f, 0.7f);
                Sprite upgradeStoneIcon = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.UI_Image, itemName);
                // With no sprite the animation is skipped, but FinishMove still credits the value
                // and calls DropFinish; only the effect is turned off, and the sound still plays
                // if requested.
                if (null == upgradeStoneIcon)
                {
                	_effectPlay = false;
                    FinishMove();
                    return;
                }
                GetComponent<SpriteRenderer>().sprite = upgradeStoneIcon;
                break;
            default:
                // Tries the controller's per-type icon first and falls back to a lookup by item
                // name.
                Sprite icon3 = DropAnimationController.GetIconSprite(dropItemType);
                if (null == icon3)
                {
                    icon3 = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.UI_Image, itemName);
                    if(null == icon3)
                    {
                    	_effectPlay = false;
                        FinishMove();
                        return;
                    }
                }

                GetComponent<SpriteRenderer>().sprite = icon3;
                break;
        }
        _movePos = movePos;
        _moveTransform = moveTransform;
        GetComponent<SpriteRenderer>().color = Color.white;
        // Detached so the world-space path is not carried along by a parent; Move reparents it
        // later.
        transform.parent = null;
        transform.position = pos;
        transform.localScale = _minScale;
        Vector3[] path = new Vector3[4];
        path[0] = transform.position;
        // temp.x ends between 0.25 and 0.75 and temp.y between 0.3 and 0.5; when left is 0, x is
        // mirrored so the item hops to the left.
        Vector3 temp = new Vector3(0.5f, 0.5f);
        temp.x += UnityEngine.Random.Range(0f, 0.5f) - 0.25f;
        temp.y -= UnityEngine.Random.Range(0, 0.2f);
        if (left == 0)
        {
            temp.x *= -1;
        }
        // With temp (0.5, 0.5) the points are offset from the previous one by (0.29, 0.25), (0.25,
        // -0.65), (0.125, 0.125) and (0.125, -0.25): a rise, a fall, a small bounce, then
        // settling, drifting sideways the whole time.
        path[0].x += temp.x / 1.7f;
        path[0].y += temp.y / 2f;


        path[1] = path[0];
        path[1].x += temp.x / 2f;
        path[1].y -= temp.y * 1.3f;

        path[2] = path[1];
        path[2].x += temp.x / 4f;
        path[2].y += temp.y / 4f;

        path[3] = path[2];
        path[3].x += temp.x / 4f;
        path[3].y -= temp.y / 2f;

        // Completion of the path starts the second phase; the scale tween runs alongside it for
        // the same time.
        transform.DOPath(path, _dropTime, PathType.Linear, PathMode.Full3D, 10, null).OnComplete(Finish).SetEase(Ease.Linear);
        transform.DOScale(_maxScale, _dropTime);
    }

    private void Finish()
    {
        StartCoroutine(Move());
    }

    private IEnumerator Move()
    {
        yield return new WaitForSeconds(_delayTime);
        // Parented under the target so _movePos is taken as local to it; copying the current local
        // z means the move changes only x and y.
        transform.parent = _moveTransform;
        _movePos.z = transform.localPosition.z;
        transform.DOLocalMove(_movePos, _moveTime).OnComplete(FinishMove);
        transform.DOScale(_minScale, _moveTime);
        // Fades from fully opaque to alpha 0.3 over the same time as the move.
        DOTween.To(UpdateAlpha, 1, 0.3f, _moveTime);
    }

    private void UpdateAlpha(float value)
    {
        // Forces white with the given alpha, so any tint is lost; Action sets opaque white again
        // for reuse.
        GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, value);
    }

    /// <summary>
    /// Item types without a case here report no value, but the rest of the method still runs.
    /// </summary>
    private void FinishMove()
    {
        switch (_dropItemType)
        {
            case DropAnimationController.DropItmeType.Monster:
                WaveManager.DropMonster(_value);
                break;
            case DropAnimationController.DropItmeType.UpgradeStone:
                WaveManager.DropUpgrade(_value);
                break;
            case DropAnimationController.DropItmeType.Rune:
                WaveManager.DropRune(_value);
                break;
            case DropAnimationController.DropItmeType.GuildStuff:
                WaveManager.DropGuildStuff(_value);
                break;
            case DropAnimationController.DropItmeType.Coin:
                WaveManager.DropCoin(_value);
                break;
            case DropAnimationController.DropItmeType.Mp:
                WaveManager.DropMp(_value);
                break;
        }
        // Despawn is delayed 0.2 s, so the lines below can still read this transform's position in
        // the same frame.
        PoolManager.Pools[DropAnimationController.DropPool.DropItem.ToString()].Despawn(transform, 0.2f);
        if(_effectPlay)
        {
            Transform effect = PoolManager.Pools[DropAnimationController.DropPool.DropItemEffect.ToString()].Spawn(DropAnimationController.DropPoolObject.ItemGetEffect.ToString());
            // The effect spawns at z -1 with up to ±0.1 of jitter in x and y, and returns to its
            // pool after 1 s.
            Vector3 localPos = transform.localPosition;
            localPos.z = -1;
            localPos.x += UnityEngine.Random.Range(0, 0.2f) - 0.1f;
            localPos.y += UnityEngine.Random.Range(0, 0.2f) - 0.1f;
            effect.position = localPos;
            effect.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "animation", false);
            // Plays in unscaled time, so it keeps running when the time scale is changed.
            effect.GetComponent<SkeletonAnimation>().unscaledTime = true;
            PoolManager.Pools[DropAnimationController.DropPool.DropItemEffect.ToString()].Despawn(effect, 1f);
        }

        if(_soundPlay)
        {
            Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Item_gain);
        }
        WaveManager.DropFinish();
    }
}
