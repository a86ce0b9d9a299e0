/*
 * Holds a monster thumbnail's six values: illustration id, unique id, card class, attribute, owner
 * id and size. MonsterThumbnail is a component that also drives three UI widgets through Set, and
 * MonsterThumbnailData keeps the same values with no display logic. On both classes, SetValue
 * replaces all six values without touching any widget.
 */
using UnityEngine;

public class MonsterThumbnail : MonoBehaviour {
    public UITexture Thumbnail;
    public UITexture Attribute;
    public UI2DSprite Illustration;
    public Texture[] AttributeList;
    public Texture[] ThumbnailList;
    private string _illustId;
    private string _uniqueId;
    private int _cardClass;
    private float _size;
    private Type_Attribute _attribute;
    private string _ownerId;

    //サムネイル情報クラス
    public MonsterThumbnail(string illustId, string uniqueId, int cardClass, Type_Attribute attribute, string ownerId, float size)
    {
        _illustId = illustId;
        _uniqueId = uniqueId;
        _cardClass = cardClass;
        _attribute = attribute;
        _ownerId = ownerId;
        _size = size;
    }

    public string OwnerIdValue
    {
        get
        {
            return _ownerId;
        }
    }
    public string IllustIdValue
    {
        get
        {
            return _illustId;
        }
    }

    public float SizeValue
    {
        get
        {
            return _size;
        }
    }

    public string UniqueIdValue
    {
        get
        {
            return _uniqueId;
        }
    }

    public int CardClassValue
    {
        get
        {
            return _cardClass;
        }
    }

    public Type_Attribute AttributeValue
    {
        get
        {
            return _attribute;
        }
    }

    public void Set(string illustId, string uniqueId, int cardClass, Type_Attribute attribute, string ownerId, float size)
    {
        // A null uniqueId is how an empty slot is signalled: the object is hidden and the stored
        // values stay as they were.
        if (uniqueId != null)
        {
            gameObject.SetActive( true );

            Illustration.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.MonsterIllustration_Square_Small, illustId);
            // Card class and attribute both start at 1. Example: cardClass 2 uses
            // ThumbnailList[1], and an attribute whose enum value is 3 uses AttributeList[2]. A
            // value below 1, or one past the array length, throws an index error.
            Thumbnail.mainTexture = ThumbnailList[cardClass - 1];
            Attribute.mainTexture = AttributeList[(int)attribute - 1];

            // The values are stored only after the widgets are updated, so a throw above leaves
            // the old values in place.
            _illustId = illustId;
            _uniqueId = uniqueId;
            _cardClass = cardClass;
            _attribute = attribute;
            _ownerId = ownerId;
            _size = size;
        }
        else
        {
            if(this.gameObject.activeInHierarchy)
                gameObject.SetActive(false);
        }
    }
    
    // 表示更新を行わない
    public void SetValue(string illustId, string uniqueId, int cardClass, Type_Attribute attribute, string ownerId, float size)
    {
        _illustId = illustId;
        _uniqueId = uniqueId;
        _cardClass = cardClass;
        _attribute = attribute;
        _ownerId = ownerId;
        _size = size;
    }

}
/// <summary>
/// モンスターサムネイルのデータ用
/// </summary>
public class MonsterThumbnailData
{
    public UITexture Thumbnail;
    public UITexture Attribute;
    public UI2DSprite Illustration;
    public Texture[] AttributeList;
    public Texture[] ThumbnailList;
    private string _illustId;
    private string _uniqueId;
    private int _cardClass;
    private float _size;
    private Type_Attribute _attribute;
    private string _ownerId;

    //サムネイル情報クラス
    public MonsterThumbnailData(string illustId, string uniqueId, int cardClass, Type_Attribute attribute, string ownerId, float size)
    {
        _illustId = illustId;
        _uniqueId = uniqueId;
        _cardClass = cardClass;
        _attribute = attribute;
        _ownerId = ownerId;
        _size = size;
    }

    public string OwnerIdValue
    {
        get
        {
            return _ownerId;
        }
    }
    public string IllustIdValue
    {
        get
        {
            return _illustId;
        }
    }

    public float SizeValue
    {
        get
        {
            return _size;
        }
    }

    public string UniqueIdValue
    {
        get
        {
            return _uniqueId;
        }
    }

    public int CardClassValue
    {
        get
        {
            return _cardClass;
        }
    }

    public Type_Attribute AttributeValue
    {
        get
        {
            return _attribute;
        }
    }

    /// <summary>
    /// データ更新
    /// </summary>
    /// <param name="illustId"></param>
    /// <param name="uniqueId"></param>
    /// <param name="cardClass"></param>
    /// <param name="attribute"></param>
    /// <param name="ownerId"></param>
    /// <param name="size"></param>
    public void SetValue(string illustId, string uniqueId, int cardClass, Type_Attribute attribute, string ownerId, float size)
    {
        _illustId = illustId;
        _uniqueId = uniqueId;
        _cardClass = cardClass;
        _attribute = attribute;
        _ownerId = ownerId;
        _size = size;
    }
}
