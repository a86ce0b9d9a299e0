/*
 * Fills one daily-login reward slot from a DayData entry. The day label comes from the parent
 * object's name, the count is formatted with separators and its width capped at 88, and checked
 * days turn the checkbox on. The item type then decides how the icon is built. Currency types use
 * textures assigned in the inspector, rune and upgrade stone load a UI_Image texture named by
 * Index, and card and monster add a UI2DSprite loaded by numeric Index. A delayed call enables the
 * Animator for the highlighted day.
 */
using UnityEngine;

public class DailyItemPrefab : MonoBehaviour
{
    DayData Data;

    public UILabel day;                         // day text of item
    public GameObject image;                    // instantiated image of the data index
    public GameObject image_effect;             // effect will be displayed above image
    public UILabel itemCount;                   // instantiated itemCount
    public GameObject checkbox;
    public Texture diamondTexture;
    public Texture goldTexture;
    public Texture medalTexture;
    public Texture guildStuffTexture;

    public void SetDailyData(DayData data)
    {
        Data = data;
        // The day text is read from the parent's name, so the slot must already be parented when
        // this runs; DailyLoginPopupManager parents it before calling.
        day.text = this.gameObject.transform.parent.name;
        // "n0" gives group separators and no decimals, so 12000 reads "12,000" under an English
        // culture.
        itemCount.text = data.ItemCount.ToString("n0");
        itemCount.MakePixelPerfect();
        // MakePixelPerfect sizes the label to fit its text; anything wider than 88 is clamped back
        // to 88.
        if (itemCount.width > 88)
            itemCount.width = 88;

        // There is no else branch, so this only ever switches the checkbox on, never off.
        if (data.Checked)
        {
            checkbox.SetActive(true);
        }

        // An item type not listed here leaves the image object without any texture or sprite.
        switch (Data.ItemType)
        {
            case Type_ItemType.Diamond:
                PrintDiamond();
                break;

            case Type_ItemType.Gold:
                PrintGold();
                break;

            case Type_ItemType.Medal:
                PrintMedal();
                break;
                
            case Type_ItemType.GuildStuff:
                PrintGuildStuff();
                break;

            case Type_ItemType.Card:
                PrintCard();
                break;

            case Type_ItemType.Monster:
                PrintMonster();
                break;

            case Type_ItemType.Rune:
                PrintRune();
                break;

            case Type_ItemType.UpgradeStone:
                PrintUpgradeStone();
                break;
        }
    }

    void PrintDiamond()
    {
        image_effect.GetComponent<UITexture>().mainTexture = diamondTexture;
        // The image object gets its UITexture added here, while image_effect must already carry
        // one. Depth 2 is set the same way for every type.
        image.AddComponent<UITexture>().mainTexture = diamondTexture;
        image.GetComponent<UITexture>().depth = 2;
        image.GetComponent<UITexture>().MakePixelPerfect();
        // Each currency gets its own scale after pixel-perfect sizing, for example 0.8 here
        // against 1.55 for gold and 1.3 for medal.
        image.transform.localScale = new Vector3(0.8f, 0.8f, 1);
    }

    void PrintGold()
    {
		image_effect.GetComponent<UITexture>().mainTexture = goldTexture;
        image.AddComponent<UITexture>().mainTexture = goldTexture;
        image.GetComponent<UITexture>().depth = 2;
        image.GetComponent<UITexture>().MakePixelPerfect();
        image.transform.localScale = new Vector2(1.55f, 1.55f);
    }

    void PrintMedal()
    {
		image_effect.GetComponent<UITexture>().mainTexture = medalTexture;
	    image.AddComponent<UITexture>().mainTexture = medalTexture;
        image.GetComponent<UITexture>().depth = 2;
        image.GetComponent<UITexture>().MakePixelPerfect();
        image.transform.localScale = new Vector2(1.3f, 1.3f);
    }
    void PrintGuildStuff()
    {
        image_effect.GetComponent<UITexture>().mainTexture = guildStuffTexture;
        image.AddComponent<UITexture>().mainTexture = guildStuffTexture;
        image.GetComponent<UITexture>().depth = 2;
        image.GetComponent<UITexture>().MakePixelPerfect();
        image.transform.localScale = new Vector2(0.7f, 0.7f);
    }
    void PrintCard()
    {
        // Index is stored as a string; Convert.ToInt32 throws a FormatException if it is not
        // numeric.
        AddComponentAndPrintIllust(System.Convert.ToInt32(Data.Index), ResourceType.Sprite.CardIllustration_Square_Small);
    }

    void PrintMonster()
    {
        AddComponentAndPrintIllust(System.Convert.ToInt32(Data.Index), ResourceType.Sprite.MonsterIllustration_Square_Small);
    }

    void PrintRune()
    {
        // Rune and upgrade stone use Index directly as the texture name and keep the pixel-perfect
        // size with no extra scale.
        image_effect.GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture( ResourceType.Texture.UI_Image, Data.Index );
		image.AddComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture( ResourceType.Texture.UI_Image, Data.Index );
        image.GetComponent<UITexture>().depth = 2;
		image.GetComponent<UITexture>().MakePixelPerfect();
    }

    void PrintUpgradeStone()
    {
        image_effect.GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, Data.Index);
        image.AddComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, Data.Index);
        image.GetComponent<UITexture>().depth = 2;
        image.GetComponent<UITexture>().MakePixelPerfect();
    }

    void AddComponentAndPrintIllust(int index, ResourceType.Sprite spriteType)
    {
        // Only the two small square illustration types add a sprite; any other sprite type adds
        // nothing.
        switch (spriteType)
        {
            case ResourceType.Sprite.CardIllustration_Square_Small:
            case ResourceType.Sprite.MonsterIllustration_Square_Small:
                // sprite2D 로 넣을거예요. ui 에서는 2d sprite 만 지원.
                image.AddComponent<UI2DSprite>().sprite2D =
                    Singleton<ResourceManager>.Instance.GetSprite(spriteType, index.ToString());
                // Depth 2 matches the texture-based icons, so every kind of icon draws at the same
                // layer.
                image.GetComponent<UI2DSprite>().depth = 2;
                break;
        }
    }

    public void PlayAnimation()
    {
        // play is invoked by its name as a string 0.7 seconds later, so renaming that method
        // silently stops the animation.
        Invoke("play", 0.7f);
    }
    

    void play()
    {
        GetComponent<Animator>().enabled = true;
    }

	public void CheckOn(){
		// Raises the checkbox texture to full alpha; it does not activate the checkbox object.
		checkbox.GetComponent<UITexture>().alpha = 1f;
	}
}
