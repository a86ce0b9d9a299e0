/*
 * Shows one reusable card in a horizontally recycled list of item-use targets. Each card object is
 * named by its slot number, which fixes its base index, and a page modifier shifts that index in
 * steps of 10, so ten card objects can cover a longer list. PrintLabel reads the entry at
 * CurrentIndex from the shared list and fills the illustration, icons, stats, monster and rune
 * details. Touching a card broadcasts its name, next awaken level and unique id from the root.
 * Disabling resets the index and the position.
 */
using UI;
using UnityEngine;
using System;
using System.Collections.Generic;

public class ItemUseTarget : MonoBehaviour
{
    private EnabledFilter CurrentFilter;
    private List<ItemUseTargetCard> Data;

    /// <summary>
    /// The public field and the property share this value, but writing the field directly skips the
    /// CurrentIndex update in the setter.
    /// </summary>
    public int currentIndexModifier;
    private int CardNumber;
    public int CurrentIndex;
    private string cardUniqueId;
    /// <summary>
    /// The setter adds rather than assigns, so setting 1 or -1 moves one page of 10. Example: card
    /// "3" with a modifier of 2 gets CurrentIndex 23.
    /// </summary>
    public int CurrentIndexModifier
    {
        get
        {
            return currentIndexModifier;
        }

        set
        {
            currentIndexModifier += value;
            CurrentIndex = currentIndexModifier * 10 + CardNumber;
        }
    }

    public UI2DSprite CharacterIllust;
    public UITexture JobIcon;
    public UITexture LabelBG;
    public UITexture AttributeIcon;
    public UILabel CardName;
    public GameObject BasicLabel;
    public GameObject MpLabel;
    public GameObject MonsterLabel;
    public GameObject RuneLabel;
    public UILabel Level;
    public UILabel Hp;
    public UILabel Attack;
    public GameObject[] Grade;
    public UILabel Origin;
    public UILabel SummonCost;
    public UILabel BonusMP;
    public UILabel AttackRange;

    public UILabel MonsterCardName;
    public UILabel MonsterSize;
    public UILabel MonsterAttribute;
    public GameObject[] MonsterGrade;
    public GameObject[] Rune;

    private void Awake()
    {
        // The GameObject name must be a plain integer, or Convert.ToInt32 throws. This also makes
        // the card's base index equal to its slot number.
        CardNumber = Convert.ToInt32(this.gameObject.name);
        CurrentIndex = CardNumber;
    }

    private void OnDisable()
    {
        // Returns to the first page, so a re-enabled card starts at its own slot index again.
        currentIndexModifier = 0;
        CurrentIndex = CardNumber;
        // x is set to slot number times 180, the card width the panel also uses, so card "4" goes
        // back to x = 720.
        this.transform.localPosition = new Vector3(Convert.ToInt32(this.name) * 180, this.transform.localPosition.y, this.transform.localPosition.z);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// All four label groups are hidden first, so at most one shows. A type outside 1 to 4 leaves
    /// all of them hidden.
    /// </summary>
    public void ChangeLabel( int type )
    {
        BasicLabel.SetActive(false);
        MpLabel.SetActive(false);
        MonsterLabel.SetActive(false);
        RuneLabel.SetActive(false);

        switch (type)
        {
            case 1: // BasicLabel
                BasicLabel.SetActive(true);
                break;

            case 2: // MpLabel
                MpLabel.SetActive(true);
                break;

            case 3: //MonsterLabel
                MonsterLabel.SetActive(true);
                break;

            case 4: // RuneLabel
                RuneLabel.SetActive(true);
                break;
        }
    }

    public void Touched_Card()
    {
        // playsound
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        // The list holds the name, the awaken level plus one, and the unique id, in that order.
        // Receivers read it by position; UltimateBookTargetSelectPanel uses items 0 and 2.
        List<string> dataList = new List<string>();
        dataList.Add(Data[CurrentIndex].Name);
        // Example: an AwakenLevel of 2 is sent as "3".
        dataList.Add((Data[CurrentIndex].AwakenLevel + 1).ToString());
        dataList.Add(Data[CurrentIndex].uniqueId);

        // BroadcastMessage here uses the default options, so Unity logs an error if nothing under
        // the root handles TouchedCardIs.
        this.transform.root.BroadcastMessage("TouchedCardIs", dataList);
    }

    public void SetData(List<ItemUseTargetCard> data)
    {
        // The whole list is shared, not a slice; each card indexes into it with CurrentIndex. Data
        // must therefore be set before PrintLabel or Touched_Card runs, and CurrentIndex must be
        // inside its range.
        Data = data;
    }

    public void PrintLabel()
    {
        cardUniqueId = Data[CurrentIndex].uniqueId;
        // The rectangle illustration is looked up by the entry's IllustId.
        CharacterIllust.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.CardIllustration_Rectangle, Data[CurrentIndex].IllustId);
        PrintAttributeIcon(Data[CurrentIndex].Attribute);
        PrintJobIcon(Data[CurrentIndex].Job);
        PrintLabelBG(Data[CurrentIndex].Grade);
        CardName.text = Data[CurrentIndex].Name;
        // Level shows current over maximum, for example "12/50".
        Level.text = (Data[CurrentIndex].Level) + "/" + Data[CurrentIndex].MaxLevel;
        Hp.text = Data[CurrentIndex].HP.ToString();
        Attack.text = Data[CurrentIndex].Attack.ToString();
        Origin.text = Data[CurrentIndex].Origin;
        SummonCost.text = Data[CurrentIndex].SummonCost.ToString();
        BonusMP.text = Data[CurrentIndex].BonusMP.ToString();
        AttackRange.text = Data[CurrentIndex].AttackReach.ToString();

        // Monster fields are filled on every print; which label group is visible is decided
        // separately by ChangeLabel.
        MonsterCardName.text = Data[CurrentIndex].MonsterCardName_Equipped;
        MonsterSize.text = Data[CurrentIndex].MonsterCardSize_Equipped.ToString();
        MonsterAttribute.text = Data[CurrentIndex].MonsterCardAttribute_Equipped.ToString();
        PrintMonsterGradeStar(Data[CurrentIndex].MonsterCardGrade_Equipped);
        PrintRuneSlot(Data[CurrentIndex].MaxRuneSlot, Data[CurrentIndex].RuneId_Equipped);
    }

    /// <summary>
    /// Icons come from a CardTextureContainer on the same object. An attribute not listed keeps the
    /// icon from the previous print, which matters because cards are reused.
    /// </summary>
    private void PrintAttributeIcon(Type_Attribute type)
    {
        switch (type)
        {
            case Type_Attribute.Fire:
                AttributeIcon.mainTexture = this.GetComponent<CardTextureContainer>().attributeIconFire;
                break;
            case Type_Attribute.Water:
                AttributeIcon.mainTexture = this.GetComponent<CardTextureContainer>().attributeIconWater;
                break;
            case Type_Attribute.Wind:
                AttributeIcon.mainTexture = this.GetComponent<CardTextureContainer>().attributeIconWind;
                break;
            case Type_Attribute.Light:
                AttributeIcon.mainTexture = this.GetComponent<CardTextureContainer>().attributeIconLight;
                break;
            case Type_Attribute.Dark:
                AttributeIcon.mainTexture = this.GetComponent<CardTextureContainer>().attributeIconDark;
                break;
        }

    }

    /// <summary>
    /// Job types map to differently named icons, for example Pierce to jobIcon_Assault and Impact
    /// to jobIcon_Blow. An unlisted job keeps the previous icon.
    /// </summary>
    private void PrintJobIcon(Type_Job type)
    {
        switch (type)
        {
            case Type_Job.Pierce:
                JobIcon.mainTexture = this.GetComponent<CardTextureContainer>().jobIcon_Assault;
                break;
            case Type_Job.Impact:
                JobIcon.mainTexture = this.GetComponent<CardTextureContainer>().jobIcon_Blow;
                break;
            case Type_Job.Bow:
                JobIcon.mainTexture = this.GetComponent<CardTextureContainer>().jobIcon_Bow;
                break;
            case Type_Job.Healer:
                JobIcon.mainTexture = this.GetComponent<CardTextureContainer>().jobIcon_Cure;
                break;
            case Type_Job.Gun:
                JobIcon.mainTexture = this.GetComponent<CardTextureContainer>().jobIcon_Gun;
                break;
            case Type_Job.Magic:
                JobIcon.mainTexture = this.GetComponent<CardTextureContainer>().jobIcon_Magic;
                break;
            case Type_Job.Slash:
                JobIcon.mainTexture = this.GetComponent<CardTextureContainer>().jobIcon_Slash;
                break;
        }


    }

    private void PrintLabelBG(int grade)
    {
        // The label colour is set through a HeroCardColorSelector on the same object before the
        // textures change.
        this.GetComponent<HeroCardColorSelector>().SetLabelColor(grade);

        // Stars 0 to grade-1 are switched on, so grade must not exceed Grade.Length.
        if (grade > 0)
        {
            for (int i = 0; i < grade; i++)
            {
                Grade[i].SetActive(true);
            }
        }
        // Grades 1 to 5 set both the label background and the card frame texture on this object.
        // Any other grade leaves both unchanged.
        switch (grade)
        {
            case 1:
                LabelBG.mainTexture = this.GetComponent<CardTextureContainer>().labelBgGrade1;
                this.GetComponent<UITexture>().mainTexture = this.GetComponent<CardTextureContainer>().cardGrade1;
                break;
            case 2:
                LabelBG.mainTexture = this.GetComponent<CardTextureContainer>().labelBgGrade2;
                this.GetComponent<UITexture>().mainTexture = this.GetComponent<CardTextureContainer>().cardGrade2;
                break;
            case 3:
                LabelBG.mainTexture = this.GetComponent<CardTextureContainer>().labelBgGrade3;
                this.GetComponent<UITexture>().mainTexture = this.GetComponent<CardTextureContainer>().cardGrade3;
                break;
            case 4:
                LabelBG.mainTexture = this.GetComponent<CardTextureContainer>().labelBgGrade4;
                this.GetComponent<UITexture>().mainTexture = this.GetComponent<CardTextureContainer>().cardGrade4;
                break;
            case 5:
                LabelBG.mainTexture = this.GetComponent<CardTextureContainer>().labelBgGrade5;
                this.GetComponent<UITexture>().mainTexture = this.GetComponent<CardTextureContainer>().cardGrade5;
                break;
        }
    }

    private void PrintMonsterGradeStar(int grade)
    {
        // All stars are hidden first, then turned on up to grade. Grade must not exceed
        // MonsterGrade.Length.
        for (int i = 0; i < MonsterGrade.Length; i++)
        {
            MonsterGrade[i].SetActive(false);
        }
        if( grade > 0 )
        {
            for (int i = 0; i < grade; i++)
            {
                MonsterGrade[i].SetActive(true);
            }
        }
    }

    private void PrintRuneSlot(int slot, List<ulong> rune)
    {
        // Six rune slots are assumed, so Rune needs at least six entries. Every slot is hidden
        // before the first slot-count ones are shown.
        for(int i = 0; i < 6; i++)
        {
            if( Rune[i].activeInHierarchy )
            {
                Rune[i].SetActive(false);
            }
        }

        // slot must stay within Rune's length; for example, 3 shows slots 0 to 2.
        if ( slot > 0 )
        {
            for ( int i = 0; i < slot; i++ )
            {
                Rune[i].SetActive(true);
            }
        }

        // Runes are matched to slots by position. An id of 0 shows the "cardlist_runelist_none"
        // texture, and any other id looks up the rune and uses its Index as the texture name. rune
        // must not be null, and its count must stay within Rune's length.
        if( rune.Count > 0 )
        {
            for( int i = 0; i < rune.Count; i++ )
            {
                if( rune[i] != 0 )
                {
                    RuneData data = Singleton<UserManager>.Instance.GetRuneData(rune[i]);
                    
                    Rune[i].GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture( ResourceType.Texture.UI_Image, data.Index.ToString());
                }
                else
                {
                    RuneData data = Singleton<UserManager>.Instance.GetRuneData(rune[i]);

                    Rune[i].GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, "cardlist_runelist_none");
                }
            }
        }
    }
}
