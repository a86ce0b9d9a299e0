/*
 * Tracks characters on a horizontal minimap strip, mapping world x between MapBegin and MapEnd
 * onto Container's width. Start measures both lengths, SetBuffer prefills pools of inactive icon
 * textures per unit type, AddMinimapUnit takes an icon from the pool for a character, and
 * RemoveMinimapUnit destroys it. Update, throttled on unscaled time, repositions every icon, hides
 * those off the strip or behind the user, and fills the progress line.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StageMinimap : MonoBehaviour
{
    /// <summary>
    /// The icon kinds, each with its own prefab and pool queue; GetUnitType picks one per
    /// character.
    /// </summary>
    enum UnitType
    {
        User,
        Hero,
        Monster,
        Supporter,
    }

    /// <summary>
    /// Pairs a tracked character with its icon, caching both transforms for Update.
    /// </summary>
    class MinimapUnit
    {
        public Transform CharacterTransform;
        public BaseCharacter Character;
        public Transform TextureTransform;
        public UITexture Texture;
    }

    public Object UserObject;
    public Object HeroObject;
    public Object MonsterObject;
    public Object SupporterObject;

    public UITexture Line;
    public UITexture Goal;
    public UIWidget Container;

    public Transform MapBegin;
    public Transform MapEnd;
    public Transform MapCurrent;

    private List<MinimapUnit> _minimapUnitList = new List<MinimapUnit>();    
    /// <summary>
    /// Holds inactive pooled icons per type; icons in use live only in _minimapUnitList.
    /// </summary>
    private Dictionary<UnitType, Queue<UITexture>> _uiTexture = new Dictionary<UnitType, Queue<UITexture>>();
    
    private float _totalMapLenth;
    private float _minimapLenth;

    // 최적화
    private float _fixedframe = (1f / 30f);
    private float _frameCheck = 0f;
    private Vector3 _checkPos;
    private Transform _userCharacterTransform;

    // desicion max-size
    private int _maxBufferUser = 1;
    /// <summary>
    /// Pool sizes per type: ResizeUITexture tops each queue up to these counts.
    /// </summary>
    private int _maxBufferHero = 5;
    private int _maxBufferMonster = 30;
    private int _maxBufferSupporter = 10;

    /// <summary>
    /// Measures the map length in world x and the strip width in widget units. Update divides by
    /// the map length, so MapEnd and MapBegin must differ in x.
    /// </summary>
    void Start() {
        _totalMapLenth = MapEnd.position.x - MapBegin.position.x;
        _minimapLenth = Container.width;        
    }

    /// <summary>
    /// Destroys only the pooled icons and clears the pools. Icons held in _minimapUnitList stay,
    /// and GetUITexture returns null until SetBuffer builds the queues again.
    /// </summary>
    void OnDisable() {
        foreach (KeyValuePair<UnitType, Queue<UITexture>> pair in _uiTexture) {
            foreach (UITexture texture in pair.Value) {
                if(null != texture) {
                    texture.gameObject.SetActive(true);
                    Destroy(texture.gameObject);
                }                
            }
            pair.Value.Clear();
        }
        _uiTexture.Clear();
    }

    /// <summary>
    /// Must run before AddMinimapUnit. It creates each type's queue, and without one GetUITexture
    /// returns null and AddMinimapUnit throws when it sets the depth.
    /// </summary>
    public void SetBuffer() {        
        ResizeUITexture(UnitType.User, _maxBufferUser);
        ResizeUITexture(UnitType.Hero, _maxBufferHero);
        ResizeUITexture(UnitType.Monster, _maxBufferMonster);
        ResizeUITexture(UnitType.Supporter, _maxBufferSupporter);
    }

    /// <summary>
    /// Lays the icons out about 30 times a second, measured on unscaled time.
    /// </summary>
    void Update() {
        if (null == _minimapUnitList) {
            return;
        }

        _frameCheck += Time.unscaledDeltaTime;
        if (_fixedframe < _frameCheck) 
        {
            SetMinimapLine((MapCurrent.position.x - MapBegin.position.x) / _totalMapLenth);

            for (int i = 0; i < _minimapUnitList.Count; ++i) {
                _checkPos = _minimapUnitList[i].Texture.transform.localPosition;
                // Example: with MapBegin at x 0, MapEnd at 100 and a strip width of 400, a
                // character at x 25 gets an icon at x 100. One at x 120 gets 480 and is hidden as
                // beyond the strip.
                _checkPos.x = _minimapLenth * ((_minimapUnitList[i].CharacterTransform.position.x - MapBegin.position.x) / _totalMapLenth);
                _minimapUnitList[i].TextureTransform.localPosition = _checkPos;

                if (0f > _checkPos.x || _minimapLenth < _checkPos.x) {
                    _minimapUnitList[i].Texture.alpha = 0f;
                }
                else {
                    _minimapUnitList[i].Texture.alpha = 1f;
                }

                // Other units more than 2 units behind the user character are hidden unless they
                // are escaping. The user's own icon is never hidden this way.
                if (null != _userCharacterTransform && _userCharacterTransform != _minimapUnitList[i].CharacterTransform) {
                    if (_userCharacterTransform.position.x - 2f > _minimapUnitList[i].CharacterTransform.position.x) {
                        _minimapUnitList[i].Texture.alpha = 0f;                        
                        if (_minimapUnitList[i].Character.CurrentState == BaseCharacter.State.Escape)
                        {
                            _minimapUnitList[i].Texture.alpha = 1f;
                        }
                    }
                }
            }
            
            _frameCheck = 0;
        }
    }

    void SetMinimapLine(float distance) {
        Line.fillAmount = distance;
    }

    /// <summary>
    /// A character whose transform is already tracked is ignored.
    /// </summary>
    public void AddMinimapUnit(BaseCharacter character) {
        for (int i = 0; i < _minimapUnitList.Count; ++i) {
            if (_minimapUnitList[i].CharacterTransform == character.transform) {
                return;
            }
        }

        UnitType type = GetUnitType(character);

        MinimapUnit unit = new MinimapUnit();
        unit.Character = character;
        unit.CharacterTransform = unit.Character.transform;
        unit.Texture = GetUITexture(type);

        // The user icon is drawn one above Goal and all others two above, so other icons cover the
        // user's.
        switch (type) {
            case UnitType.User:
                _userCharacterTransform = character.transform;
                unit.Texture.depth = Goal.depth + 1;                
                break;
            default:
                unit.Texture.depth = Goal.depth + 2;
                break;
        }

        unit.TextureTransform = unit.Texture.transform;
        // The icon moves under Container and starts at its origin at unit scale.
        unit.TextureTransform.parent = Container.transform;
        unit.TextureTransform.localPosition = Vector3.zero;
        unit.TextureTransform.localScale = Vector3.one;

        _minimapUnitList.Add(unit);
    }

    /// <summary>
    /// The icon is destroyed rather than returned to its queue, and GetUITexture refills the queue
    /// when it runs empty. Only the first match is removed.
    /// </summary>
    public void RemoveMinimapUnit(Transform characterTransform) {
        for (int i = 0; i < _minimapUnitList.Count; ++i) {
            if (_minimapUnitList[i].CharacterTransform == characterTransform) {                
                Destroy(_minimapUnitList[i].Texture.gameObject);
                _minimapUnitList.Remove(_minimapUnitList[i]);
                break;
            }
        }
    }

    /// <summary>
    /// An empty queue is refilled to the type's full buffer before dequeuing, while a type with no
    /// queue yields null.
    /// </summary>
    UITexture GetUITexture(UnitType type) {
        UITexture uiTexture = null;
        
        Queue<UITexture> queue = null;
        if (_uiTexture.TryGetValue(type, out queue)) {
            if (queue.Count == 0) {
                switch (type) {
                    case UnitType.User:
                        ResizeUITexture(UnitType.User, _maxBufferUser);
                        break;
                    case UnitType.Hero:
                        ResizeUITexture(UnitType.Hero, _maxBufferHero);
                        break;
                    case UnitType.Monster:
                        ResizeUITexture(UnitType.Monster, _maxBufferMonster);
                        break;
                    case UnitType.Supporter:
                        ResizeUITexture(UnitType.Supporter, _maxBufferSupporter);
                        break;
                }
                _uiTexture.TryGetValue(type, out queue);
            }

            if (0 < queue.Count) {
                uiTexture = queue.Dequeue();
                uiTexture.gameObject.SetActive(true);
            }
        }

        return uiTexture;
    }

    /// <summary>
    /// Instantiates the prefab for the given type and returns its UITexture component.
    /// </summary>
    UITexture CreateUITexture(UnitType type) {
        UITexture texture = null;

        switch (type) {
            case UnitType.User:
                texture = (Instantiate(UserObject) as GameObject).GetComponent<UITexture>();
                break;
            case UnitType.Hero:
                texture = (Instantiate(HeroObject) as GameObject).GetComponent<UITexture>();
                break;
            case UnitType.Monster:
                texture = (Instantiate(MonsterObject) as GameObject).GetComponent<UITexture>();
                break;
            case UnitType.Supporter:
                texture = (Instantiate(SupporterObject) as GameObject).GetComponent<UITexture>();
                break;
        }

        return texture;
    }

    /// <summary>
    /// Checks run in order and the first match wins; any other character counts as User.
    /// </summary>
    UnitType GetUnitType(BaseCharacter character) {
        UnitType type = UnitType.User;

        if (character is SupportCharacter) {
            type = UnitType.Supporter;
        }
        else if (character is CardCharacter) {
            type = UnitType.Hero;
        }
        else if (character is MonsterCharacter) {
            type = UnitType.Monster;
        }

        return type;
    }

    /// <summary>
    /// Creates the queue if it is missing, then adds inactive icons until it holds size. A queue of
    /// 2 with a size of 5 gets 3 new icons.
    /// </summary>
    void ResizeUITexture(UnitType type, int size) { 
        Queue<UITexture> queue = null;
        if (!_uiTexture.TryGetValue(type, out queue)) {
            queue = new Queue<UITexture>();
            _uiTexture.Add(type, queue);
        }

        for (int i = 0; i < size; ++i) {
            if (size == queue.Count) {
                break;
            }

            UITexture ui = CreateUITexture(type);
            ui.gameObject.SetActive(false);
            queue.Enqueue(ui);
        }
    }
}
