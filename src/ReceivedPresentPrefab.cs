/*
 * Fills one received-reward row. Each Print method picks a texture or sprite for its reward kind,
 * sets the label text and, for some kinds, rescales the illustration. Card and monster rewards
 * hide the plain illustration and show a class thumbnail frame with a sprite instead. Card,
 * monster and rune names may carry an error marker suffix. When a marker is found, it is stripped
 * from the shown name, the error label is shown and the name label moves up 10 units. The row
 * destroys itself when disabled.
 */
using UnityEngine;

public class ReceivedPresentPrefab : MonoBehaviour {

    public GameObject illust;
    public GameObject spriteIllust;
    public GameObject nameAndValue;

    public UILabel ErrorValue;
    public GameObject frame;

    public Texture goldTexture;
    public Texture diamondTextrue;
    public Texture medalTexture;
    public Texture guildMaterialTexture;
    public Texture ultimateBookTexture;

    public Texture grade1Texture;
    public Texture grade2Texture;
    public Texture grade3Texture;
    public Texture grade4Texture;
    public Texture grade5Texture;



	/// <summary>
	/// Disabling the row destroys it, and that includes disabling a parent, so a row can't be
	/// hidden and shown again and must be created anew.
	/// </summary>
	void OnDisable()
	{
		Destroy(gameObject);
	}

    public void PrintGold(int gold) {
        UITexture illustTexture = illust.GetComponent<UITexture>();
        illustTexture.mainTexture = goldTexture;
        // MakePixelPerfect sizes the widget to the texture's own pixel size, so the chosen texture
        // sets the shown size.
        illustTexture.MakePixelPerfect();
        nameAndValue.GetComponent<UILabel>().text = "Gold : " + gold.ToString();
    }
	
	public void PrintDiamond(int diamond) {
        UITexture illustTexture = illust.GetComponent<UITexture>();
        illustTexture.mainTexture = diamondTextrue;
        illustTexture.MakePixelPerfect();

        // Scale is set after MakePixelPerfect, so the gem shows at half its native size.
        illust.transform.localScale = new Vector3(0.5f, 0.5f, 1f);

        nameAndValue.GetComponent<UILabel>().text = "Gem : " + diamond.ToString();
    }
	
	public void PrintMedal(int medal) {
        UITexture illustTexture = illust.GetComponent<UITexture>();
        illustTexture.mainTexture = medalTexture;
        illustTexture.MakePixelPerfect();

        nameAndValue.GetComponent<UILabel>().text = "Medal : " + medal.ToString();
    }
	
	public void PrintGuildStuff(int stuff) {
        UITexture illustTexture = illust.GetComponent<UITexture>();
        illustTexture.mainTexture = guildMaterialTexture;
        illustTexture.MakePixelPerfect();

        // illustTexture.transform is the illust object's own transform, so this scales the
        // illustration to 55 percent of its pixel-perfect size.
        illustTexture.transform.localScale = new Vector3(0.55f, 0.55f, 1f);

        nameAndValue.GetComponent<UILabel>().text = "Guild Material : " + stuff.ToString();
    }
	
	public void PrintCard(CardData card)
    {
        illust.SetActive(false);
        frame.SetActive(true);

        UITexture frameTexture = frame.GetComponent<UITexture>();

        // The thumbnail resource name is "thumbnail" followed by the card's Class as text.
        Texture thumbnail
            = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, "thumbnail" + card.Class);
        frame.GetComponent<UITexture>().mainTexture = thumbnail;
        frameTexture.mainTexture = thumbnail;

        spriteIllust.GetComponent<UI2DSprite>().sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.CardIllustration_Square_Small, card.Index.ToString());

        bool isError = false;
        // Inventory Full is checked first. A name with both markers shows Inventory Full, but both
        // markers are still removed below.
        if (card.Name.Contains("_InventoryFull"))
        {
            ErrorValue.text = "Inventory Full";
            isError = true;
        }
        else if (card.Name.Contains("_MaxAwaken"))
        {
            ErrorValue.text = "Max Awaken";
            isError = true;
        }

        if (!isError)
        {
            nameAndValue.GetComponent<UILabel>().text = card.Name;
        }
        else {            
            // The name moves up 10 units to make room for the error label shown under it.
            nameAndValue.transform.localPosition = new Vector2(nameAndValue.transform.localPosition.x, nameAndValue.transform.localPosition.y + 10f);
            ErrorValue.gameObject.SetActive(true);

            // For a name "Sword_MaxAwaken" the label reads "Sword" and the error label reads "Max
            // Awaken".
            string returnName = card.Name.Replace("_InventoryFull", string.Empty);
            returnName = returnName.Replace("_MaxAwaken", string.Empty);

            nameAndValue.GetComponent<UILabel>().text = returnName;
        }
    }
	
	public void PrintMonster(PetData pet) {
        illust.SetActive(false);
        frame.SetActive(true);

        UITexture frameTexture = frame.GetComponent<UITexture>();

        Texture thumbnail
            = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, "thumbnail" + pet.Class);
        frame.GetComponent<UITexture>().mainTexture = thumbnail;
        frameTexture.mainTexture = thumbnail;

        spriteIllust.GetComponent<UI2DSprite>().sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.MonsterIllustration_Square_Small, pet.Index.ToString());

        // Monsters only check for the inventory-full marker.
        bool isError = false;
        if (pet.Name.Contains("_InventoryFull"))
        {
            ErrorValue.text = "Inventory Full";
            isError = true;
        }

        if (!isError)
        {
            nameAndValue.GetComponent<UILabel>().text = pet.Name;
        }
        else
        {
            nameAndValue.transform.localPosition = new Vector2(nameAndValue.transform.localPosition.x, nameAndValue.transform.localPosition.y + 10f);
            ErrorValue.gameObject.SetActive(true);

            string returnName = pet.Name.Replace("_InventoryFull", string.Empty);

            nameAndValue.GetComponent<UILabel>().text = returnName;
        }
    }
	
	public void PrintRune(RuneData rune)
    {
        // The rune texture is looked up by the rune's Index. Unlike cards, the plain illustration
        // stays visible and is not made pixel perfect.
        illust.GetComponent<UITexture>().mainTexture
            = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, rune.Index.ToString());

        bool isError = false;
        if (rune.Name.Contains("_InventoryFull"))
        {
            ErrorValue.text = "Inventory Full";
            isError = true;
        }

        if (!isError)
        {
            nameAndValue.GetComponent<UILabel>().text = rune.Name;
        }
        else
        {
            nameAndValue.transform.localPosition = new Vector2(nameAndValue.transform.localPosition.x, nameAndValue.transform.localPosition.y + 10f);
            ErrorValue.gameObject.SetActive(true);

            string returnName = rune.Name.Replace("_InventoryFull", string.Empty);

            nameAndValue.GetComponent<UILabel>().text = returnName;
        }
    }

    public void PrintStone(UpgradeStoneData stone) {
        UITexture stoneTexture = illust.GetComponent<UITexture>();
        
        stoneTexture.mainTexture
            = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, stone.Index.ToString());

        stoneTexture.MakePixelPerfect();

        // The scale is applied after MakePixelPerfect, giving 70 percent of native size.
        illust.transform.localScale = new Vector3(0.7f, 0.7f, 1f);

        nameAndValue.GetComponent<UILabel>().text = stone.Name;
    }

    public void PrintBook(UltimateBookData book, int count) {
        illust.GetComponent<UITexture>().mainTexture
            = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, book.Index.ToString());

        // A count of 3 gives "<name> x3".
        nameAndValue.GetComponent<UILabel>().text = book.Name + " x" + count.ToString();
    }
}
