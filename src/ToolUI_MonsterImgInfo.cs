/*
 * Shows a monster picture on this object's Image when the object receives monster data, and clears
 * it on reset.
 */
using UnityEngine;
using UnityEngine.UI;


public class ToolUI_MonsterImgInfo : MonoBehaviour
{
    public enum Field
    {
        None,
        Illustration,
        Attribute,
    }
    public Field FieldType;


    protected virtual void SetMonsterData(MonsterData monster)        // 몬스터 정보창 가져옴
    {
        Image image = GetComponent<Image>();
        if (null != image)
        {
            Sprite sprite = null;


            switch (FieldType)
            {
                case Field.Illustration:
                    {
                        // The sprite is looked up by the monster's Index as text, in the small
                        // square illustration set.
                        sprite = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.MonsterIllustration_Square_Small, monster.Index.ToString());
                    }
                    break;
            }

            // Only Illustration finds a sprite, so Attribute or None clear the image. The colour
            // is reset to white in every case, so no tint carries over from before.
            image.sprite = sprite;
            image.color = Color.white;
        }
    }


    protected virtual void ResetCardData()
    {
        Image image = GetComponent<Image>();
        if (null != image)
        {
            image.sprite = null;
            image.color = Color.white;
        }
    }
}
