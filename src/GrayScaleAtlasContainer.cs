/*
 * Pairs five UI atlases with grayscale copies assigned in the inspector, so callers can swap an
 * atlas for its gray version. Both lookups compare by reference against the colored fields only
 * and return null for anything else.
 */
using UnityEngine;

public class GrayScaleAtlasContainer : MonoBehaviour {

    /// <summary>
    /// These auto-properties are separate from the same-named lowercase fields below, and the
    /// lookup methods read only the fields.
    /// </summary>
    public UIAtlas CardListUI
    {
        set;
        get;
    }
    public UIAtlas CardListUI_gray
    {
        set;
        get;
    }
    public UIAtlas MedalShop
    {
        set;
        get;
    }
    public UIAtlas MedalShop_gray
    {
        set;
        get;
    }
    public UIAtlas ScoutScene
    {
        set;
        get;
    }
    public UIAtlas ScoutScene_gray
    {
        set;
        get;
    }
    
    public UIAtlas cardListUI;
    public UIAtlas cardListUI_gray;
    public UIAtlas medalShop;
    public UIAtlas medalShop_gray;
    public UIAtlas scoutScene;
    public UIAtlas scoutScene_gray;
    public UIAtlas detailPage;
    public UIAtlas detailPage_gray;
    public UIAtlas CharacterCard_cardManager;
    public UIAtlas CharacterCard_cardManager_gray;
    public Shader GrayscaleShader;
    public Shader TransparentShader;

    /// <summary>
    /// Returns its argument only if it is one of the five colored atlases; passing a gray atlas
    /// gives null, not its colored twin.
    /// </summary>
    public UIAtlas GetOriginalAtlas(UIAtlas originalAtlas)
    {
        if (originalAtlas == cardListUI)
            return cardListUI;
        else if (originalAtlas == medalShop)
            return medalShop;
        else if (originalAtlas == scoutScene)
            return scoutScene;
        else if (originalAtlas == detailPage)
            return detailPage;
        else if (originalAtlas == CharacterCard_cardManager)
            return CharacterCard_cardManager;

        return null;
    }

    /// <summary>
    /// E.g. medalShop maps to medalShop_gray; the shader fields play no part in either lookup.
    /// </summary>
    public UIAtlas GetGrayscaleAtlas(UIAtlas originalAtlas)
    {
        if (originalAtlas == cardListUI)
            return cardListUI_gray;
        else if (originalAtlas == medalShop)
            return medalShop_gray;
        else if (originalAtlas == scoutScene)
            return scoutScene_gray;
        else if (originalAtlas == detailPage)
            return detailPage_gray;
        else if (originalAtlas == CharacterCard_cardManager)
            return CharacterCard_cardManager_gray;

        return null;
    }
}
