/*
 * Card visuals for a monster skill: a frame chosen by class, a square illustration resized to keep
 * its proportions, and a panel alpha for fading.
 */
using UnityEngine;

public class MonsterSkillCard : MonoBehaviour
{
    public UnityEngine.Texture[] FrameList;

    public UITexture Frame;
    public UI2DSprite Illust;

    private UIPanel _uiPanel;

    public void Awake()
    {
        this._uiPanel = this.GetComponent<UIPanel>();
    }

    public void SetFrame(int monsterClass)
    {
        // Classes start at 1, so class 1 uses FrameList[0].
        Frame.mainTexture = FrameList[monsterClass - 1];
    }

    public void SetMonsterIllust(int monsterIndex)
    {
        Illust.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.MonsterIllustration_Square, monsterIndex.ToString());

        // Height follows the sprite's ratio at the fixed width; a sprite of 2 by 3 units at width
        // 150 gives height 225.
        var size = Illust.sprite2D.bounds.size * 100f;
        float _aspect = size.y * Illust.width / size.x;

        this.Illust.height = (int)_aspect;
    }

    public void SetAlpha(float value)
    {
        this._uiPanel.alpha = value;
    }
}
