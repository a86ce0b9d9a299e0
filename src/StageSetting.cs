/*
 * Prepares a stage background object once: it derives a time of day from the object's name, swaps
 * every descendant SpriteRenderer to the sprite for that time, and, on screens at least 720 high,
 * attaches animation components chosen by each final sprite's name. Load walks the hierarchy once
 * to group renderers by resolved resource name and loads the whole group in one batch. Names that
 * come back without a sprite get a second batch using their Morning name. The animation step reads
 * sprite.sprite.name, so it depends on ChangeImage having already assigned the sprites.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class StageSetting : MonoBehaviour
{
    public enum StageTime
    {
        Morning,
        Afternoon,
        Night,
    }

    /// <summary>
    /// Guards Load so that Start and any outside caller together load the stage only once.
    /// </summary>
    private bool _loaded = false;
    /// <summary>
    /// Collects, by Morning resource name, the renderers whose time-specific sprite came back null;
    /// ChangeImage fills it and reads it back for the fallback batch.
    /// </summary>
    private Dictionary<string, List<SpriteRenderer>> _loadSpriteList = new Dictionary<string, List<SpriteRenderer>>();

    /// <summary>
    /// Time of day picked in Load; it is copied into each StageAutoSpriteAnimation that
    /// AddAnimationScript creates.
    /// </summary>
    public Type_StageTime Time
    {
        get;
        set;
    }

	// Use this for initialization
	void Start ()
    {
        Load();
	}

    public void Load()
    {
        if(false == _loaded)
        {
            // Called before any sprite or animation lookup below, including GetAnimationData in
            // AddAnimationScript.
            StageBackgroundManager.Instance.Load();

            // 시간
            Time = Type_StageTime.Night;
            // A letter at index 0 does not count, and "a" is checked before "m": a name like
            // "bg_m" has no "a" and an "m" at index 3, so it becomes Morning, while a name
            // containing neither stays Night.
            if (0 < name.IndexOf("a"))
            {
                Time = Type_StageTime.Afternoon;
            }
            else if (0 < name.IndexOf("m"))
            {
                Time = Type_StageTime.Morning;
            }

            Debug.LogWarning("Stage Load : " + name + " " + Time);

            // 이미지 변경하기
            Dictionary<string, List<SpriteRenderer>> load_data = new Dictionary<string, List<SpriteRenderer>>();
            // Fills load_data with resolved name to renderer lists; only descendants are gathered,
            // never this object's own renderer.
            SetSpriteRenderer(this.transform, Time, ref load_data);
            ChangeImage(Time, load_data);

            // 720 이상일 경우 애니메이션 추가
            if(720 <= Util.Screen.OriginHeight)
            {
                AddAnimationScript(this.transform);
            }

            // Set only after all three steps finish, so an exception part way through leaves Load
            // able to run again.
            _loaded = true;
        }
    }

    /// <summary>
    /// Recurses depth first, visiting a child's subtree before the child itself. GetPath maps the
    /// object name to the name for the given time, and an empty result falls back to the raw object
    /// name. Renderers that resolve to the same name share one list, so one loaded sprite serves
    /// them all.
    /// </summary>
    void SetSpriteRenderer(Transform parent, Type_StageTime type, ref Dictionary<string, List<SpriteRenderer>> loadSpriteList)
    {
        // 자식 없으면 리턴
        if (0 == parent.childCount)
        {
            return;
        }

        // 스프라이트 관련 저장 시작
        SpriteRenderer sprite;

        for (int i = 0; i < parent.childCount; ++i)
        {
            // 자식이 있으면 다음 리턴
            SetSpriteRenderer(parent.GetChild(i), type, ref loadSpriteList);

            // Sprite 추가
            sprite = parent.GetChild(i).GetComponent<SpriteRenderer>();

            if (null != sprite)
            {
                // 이름 변경
                string sprite_name = ResourcePathManager.Instance.GetPath(sprite.name, type);
                if(string.Empty == sprite_name)
                {
                    sprite_name = sprite.name;
                }

                // 리스트에 있는지 체크하기
                List<SpriteRenderer> list = null;

                // 있으면 가져오고, 없으면 만들기
                if (false == loadSpriteList.TryGetValue(sprite_name, out list))
                {
                    // The first renderer with a new name opens that name's list.
                    list = new List<SpriteRenderer>();
                    loadSpriteList.Add(sprite_name, list);
                }

                // 리스트에 넣기
                list.Add(sprite);
            }
        }
    }

    /// <summary>
    /// Two passes. The first batch loads every key and assigns each non-null sprite to all
    /// renderers under that key. A key returned with a null sprite is remapped to its Morning name,
    /// using the first renderer in its list. That list joins _loadSpriteList, and the Morning name
    /// is queued in default_list for a second batch. Keys missing from the returned dictionary, and
    /// fallbacks that also come back null, leave their renderers' current sprites in place.
    /// </summary>
    void ChangeImage(Type_StageTime time, Dictionary<string, List<SpriteRenderer>> loadSpriteList)
    {
        // Key 값 가져오기
        List<string> key_list = new List<string>(loadSpriteList.Keys);
        List<string> default_list = new List<string>();

        // 한방에 로드 하기
        Dictionary<string, Sprite> sprite_list = null;
        // One call loads all names; sprite_list stays null or partial for names it cannot supply,
        // which the checks below handle.
        Singleton<ResourceManager>.Instance.GetSpriteList(ResourceType.Sprite.StageImage, key_list, out sprite_list);

        // 값 집어넣기
        if (null != sprite_list)
        {
            List<SpriteRenderer> target_sprite_list = null;

            foreach (KeyValuePair<string, Sprite> pair in sprite_list)
            {
                if (true == loadSpriteList.TryGetValue(pair.Key, out target_sprite_list))
                {
                    Sprite loadSprite = pair.Value;

                    if (null != loadSprite)
                    {
                        for (int i = 0; i < target_sprite_list.Count; ++i)
                        {
                            target_sprite_list[i].sprite = loadSprite;
                        }
                    }
                    else
                    {
                        // 이름 변경
                        string sprite_name = ResourcePathManager.Instance.GetPath(target_sprite_list[0].name, Type_StageTime.Morning);
                        if (string.Empty == sprite_name)
                        {
                            sprite_name = target_sprite_list[0].name;
                        }

                        List<SpriteRenderer> default_target_list = null;
                        // Several time-specific names can share one Morning name; their renderers
                        // are merged into one list, and the name is queued only the first time.
                        if (false == _loadSpriteList.TryGetValue(sprite_name, out default_target_list))
                        {
                            default_target_list = new List<SpriteRenderer>();
                            _loadSpriteList.Add(sprite_name, default_target_list);
                            default_list.Add(sprite_name);
                        }
                        default_target_list.AddRange(target_sprite_list);
                    }
                }
            }
        }

        // 예외 처리
        sprite_list = null;
        // Runs even when default_list is empty, in which case nothing is reassigned.
        Singleton<ResourceManager>.Instance.GetSpriteList(ResourceType.Sprite.StageImage, default_list, out sprite_list);

        // 값 집어넣기
        if(null != sprite_list)
        {
            List<SpriteRenderer> target_sprite_list = null;

            foreach (KeyValuePair<string, Sprite> pair in sprite_list)
            {
                if (true == _loadSpriteList.TryGetValue(pair.Key, out target_sprite_list))
                {
                    Sprite loadSprite = pair.Value;

                    if (null != loadSprite)
                    {
                        for (int i = 0; i < target_sprite_list.Count; ++i)
                        {
                            target_sprite_list[i].sprite = loadSprite;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resolves the Morning name for the given object name, falling back to the name itself when
    /// GetPath returns empty, and loads that single sprite. It returns null and logs a warning when
    /// no sprite is found; an empty input returns null without a lookup.
    /// </summary>
    Sprite GetMorningObject(string name)
    {
        Sprite react = null;

        if(string.Empty != name)
        {
            string sprite_name = ResourcePathManager.Instance.GetPath(name, Type_StageTime.Morning);
            if(string.Empty == sprite_name)
            {
                sprite_name = name;
            }

            react = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.StageImage, sprite_name);

            if(null == react)
            {
                Debug.LogWarning(" None:" + name);
            }            
        }
        
        return react;
    }

    /// <summary>
    /// Walks the same depth-first order as SetSpriteRenderer and looks up animation entries by the
    /// name of the sprite asset now on each renderer, not by the object name. Each entry is cast to
    /// the subclass that matches its Type, so an entry whose object does not match its Type throws
    /// InvalidCastException. Each component type is added at most once per object, so when two
    /// entries share a type, the first one wins.
    /// </summary>
    void AddAnimationScript(Transform parent)
    {
        // 자식 없으면 리턴
        if (0 == parent.childCount)
        {
            return;
        }

        // 컴퍼넌트 셋팅
        SpriteRenderer sprite;

        Transform child;
        for (int i = 0; i < parent.childCount; ++i)
        {
            // 자식이 있으면 다음 리턴
            child = parent.GetChild(i);
            AddAnimationScript(child);

            // Sprite 추가
            sprite = child.GetComponent<SpriteRenderer>();

            // Renderers that still have no sprite after ChangeImage get no animation.
            if(null != sprite && null != sprite.sprite)
            {
                // 이름 변경해서 가져오기
                List<StageBackgroundManager.AniDataBase> script_list = StageBackgroundManager.Instance.GetAnimationData(sprite.sprite.name);

                if(null != script_list)
                {
                    for(int j = 0; j < script_list.Count; ++j)
                    {
                        switch(script_list[j].Type)
                        {
                            case StageBackgroundManager.Type.Sprite:                            
                                if (null == child.gameObject.GetComponent<StageAutoSpriteAnimation>())
                                {
                                    StageBackgroundManager.AniDataSprite sprite_ani = (StageBackgroundManager.AniDataSprite)script_list[j];

                                    // 스크립트 생성후 변수 대입
                                    StageAutoSpriteAnimation type_script = child.gameObject.AddComponent<StageAutoSpriteAnimation>();

                                    // Unity runs Start on an added component later, before its
                                    // first frame update, so fields assigned right after
                                    // AddComponent are already set when that Start runs.
                                    type_script.StageTime = Time;
                                    type_script.AnimationCount = sprite_ani.Count;
                                    type_script.Delay = sprite_ani.Delay;
                                    type_script.Pingpong = sprite_ani.Pingpong;
                                    type_script.StartPos = sprite_ani.StartPos;
                                    type_script.IsRandom = sprite_ani.IsRandom;
                                }
                                break;
                            case StageBackgroundManager.Type.Rotate:
                                if (null == child.gameObject.GetComponent<StageRotateAnimation>())
                                {
                                    StageBackgroundManager.AniDataRotate rotate_ani = (StageBackgroundManager.AniDataRotate)script_list[j];

                                    // 스크립트 생성후 변수 대입
                                    StageRotateAnimation type_script = child.gameObject.AddComponent<StageRotateAnimation>();

                                    type_script.RotationValue = rotate_ani.RotationValue;
                                }
                                break;
                            case StageBackgroundManager.Type.Blink:
                                if (null == child.gameObject.GetComponent<StageBlinkAnimation>())
                                {
                                    StageBackgroundManager.AniDataBlink blink_ani = (StageBackgroundManager.AniDataBlink)script_list[j];

                                    // 스크립트 생성후 변수 대입
                                    StageBlinkAnimation type_script = child.gameObject.AddComponent<StageBlinkAnimation>();

                                    type_script.AlphaFrom = blink_ani.AlphaFrom;
                                    type_script.AlphaTo = blink_ani.AlphaTo;
                                    type_script.Duration = blink_ani.Duration;
                                    type_script.Delay = blink_ani.Delay;
                                    type_script.IsRandom = blink_ani.IsRandom;
                                }
                                break;
                            case StageBackgroundManager.Type.Move:
                                if (null == child.gameObject.GetComponent<StageMoveAnimation>())
                                {
                                    StageBackgroundManager.AniDataMove move_ani = (StageBackgroundManager.AniDataMove)script_list[j];

                                    // 스크립트 생성후 변수 대입
                                    StageMoveAnimation type_script = child.gameObject.AddComponent<StageMoveAnimation>();

                                    // AniType must match a MoveType member name exactly ("Front"
                                    // or "FrontZigzag"); any other text makes Enum.Parse throw.
                                    type_script.Type = (StageMoveAnimation.MoveType)System.Enum.Parse(typeof(StageMoveAnimation.MoveType), move_ani.AniType);
                                    type_script.MinDuration = move_ani.MinDuration;
                                    type_script.MaxDuration = move_ani.MaxDuration;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }
    }
}
