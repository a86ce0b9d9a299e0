/*
 * Drives one card in the candidate list for a party slot. It fills the card's labels and icons
 * from a PartyMember_ForPartyManager across several frames, detects a long press to ask for the
 * detail view, and reports a tap as the chosen replacement. A tap first broadcasts
 * AnotherCardTouchedSetTrue to every object under the root, this card included, and then
 * broadcasts ReportChangePos with the card's unique ID, so after the first tap every candidate
 * ignores further taps. Press detection runs in its own coroutine between PressCard and
 * ReleaseCard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PartyMemberCandidate : MonoBehaviour
{
    /// <summary>
    /// Seconds the current press has lasted; it is reset whenever PressedCard starts.
    /// </summary>
    float pressedTime;
    public GameObject CannotTouch;
    /// <summary>
    /// Unique ID sent with both the detail request and the change report; only CardGenerate sets
    /// it, and only when it receives data.
    /// </summary>
    string cardUniqueId;
    public UI2DSprite CharacterIllust;
    public UITexture JobIcon;
    public UITexture CardBG;
    public UITexture LabelBG;
    public UILabel CardName;

    /// <summary>
    /// Label pages switched by ChangeLabel; at most one of them is visible.
    /// </summary>
    public GameObject BasicLabel, MpLabel, MonsterLabel, RuneLabel;

    public GameObject grade4Effect, grade5Effect;

    public UITexture attributeIcon;
    public UILabel Level;
    public UILabel Hp;
    public UILabel Attack;

    public GameObject[] Grade;

    public UILabel Origin;    //출신지
    public UILabel SummonCost;
    public UILabel BonusMP;
    public UILabel AttackRange;
    public UILabel MonsterCardName;
    public UILabel MonsterSize;
    public UILabel MonsterAttribute;
    public GameObject[] MonsterGrade;

    public GameObject[] Rune;

    /// <summary>
    /// Becomes true on the first candidate tap anywhere under the root; nothing in this class sets
    /// it back to false.
    /// </summary>
    public bool AnotherCardTouched;

    public float touchThreshold = 50.0f;

    /// <summary>
    /// 라벨 변경
    /// </summary>
    /// <param name="type"></param>
    public void ChangeLabel(int type)
    {
        // Hides every page first, so a type outside 1 to 4 shows none of them.
        BasicLabel.SetActive(false);
        MpLabel.SetActive(false);
        MonsterLabel.SetActive(false);
        RuneLabel.SetActive(false);

        switch (type)
        {
            case 1:
                BasicLabel.SetActive(true);
                break;
            case 2:
                MpLabel.SetActive(true);
                break;
            case 3:
                MonsterLabel.SetActive(true);
                break;
            case 4:
                RuneLabel.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// 누름 감지
    /// </summary>
    public void PressCard()
    {
        // Started by name so that ReleaseCard can stop the same coroutine.
        StartCoroutine("PressedCard");
    }

    /// <summary>
    /// 누름 감지 취소
    /// </summary>
    public void ReleaseCard()
    {
        StopCoroutine("PressedCard");
    }

    /// <summary>
    /// 누름 감지 후 0.5초 경과, 디테일뷰 정보 요청
    /// </summary>
    /// <returns></returns>
    IEnumerator PressedCard()
    {
        Vector3 startTouchPos = Input.mousePosition;
        Vector3 currentTouchPos = Vector3.zero;

        this.pressedTime = 0;

        while (true)
        {
            this.pressedTime += Time.deltaTime;

            currentTouchPos = Input.mousePosition;
            // Moving more than 30 pixels from the start cancels the press; a zero vector on either
            // side skips the test.
            if (startTouchPos != Vector3.zero && currentTouchPos != Vector3.zero && Vector3.Distance(startTouchPos, currentTouchPos) > 30)
            {
                Debug.Log("DetailView Press cancel");
                StopCoroutine("PressedCard");
            }

            // Holding longer than 0.5 seconds sends the detail request with cardUniqueId and stops
            // the coroutine; DontRequireReceiver prevents an error when nothing handles the
            // broadcast.
            if (pressedTime > 0.5f)
            {
                this.transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestDetailViewInfo.ToString(), cardUniqueId, SendMessageOptions.DontRequireReceiver);
                StopCoroutine("PressedCard");
            }

            // One pass per frame, so pressedTime is the sum of Time.deltaTime.
            yield return null;
        }
    }

    /// <summary>
    /// 카드 터치
    /// </summary>
    public void Touched_Card()
    {
        // The sound plays on every tap, even when AnotherCardTouched blocks the report.
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        // Only the first tap is reported, because the flag-setting broadcast also reaches this
        // card.
        if (this.AnotherCardTouched == false)
        {
            this.transform.root.BroadcastMessage("AnotherCardTouchedSetTrue", SendMessageOptions.DontRequireReceiver);          // 이미 터치한 카드가 있는지 적용 상수에 입력                                                                                                           
            // PartyMemberChangeDataContainer.ReportChangePos turns this ID into a
            // RequestChangePartyMember broadcast.
            this.transform.root.BroadcastMessage("ReportChangePos", cardUniqueId);           // 선택한 카드 정보를 PartyManager에게 보고. (카드 유니크 ID)
        }
    }

    /// <summary>
    /// 다른 카드 터치 체크
    /// </summary>
    public void AnotherCardTouchedSetTrue()
    {
        this.AnotherCardTouched = true;
    }

    /// <summary>
    /// 카드 데이터 대입(인벤토리 라벨)
    /// </summary>
    public void PrintLabel(PartyMember_ForPartyManager data)
    {
        // Filling runs as a coroutine; a null argument leaves the card as it is.
        StartCoroutine("CardGenerate", data);
    }

    /// <summary>
    /// 데이터 대입
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    IEnumerator CardGenerate(PartyMember_ForPartyManager data)
    {
        // The first group of fields is written at once, and each later group follows one frame
        // after the one before it.
        if (data != null)
		{
            // Hides the CannotTouch overlay.
            CannotTouch.SetActive(false);
            cardUniqueId = data.uniqueId;
            // The illustration sprite is looked up in ResourceManager by IllustId.
            CharacterIllust.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.CardIllustration_Rectangle, data.IllustId);
            PrintAttributeIcon(data.Attribute);
            PrintJobIcon(data.Job);
            PrintLabelBG(data.Grade);

            CardName.text = data.Name;
            // Level 12 with MaxLevel 40 reads 12/40.
            Level.text = data.Level + "/" + data.MaxLevel;
            Hp.text = data.HP.ToString();
            Attack.text = data.Attack.ToString();

            yield return null;

            Origin.text = data.Origin;
            SummonCost.text = data.SummonCost.ToString();
            BonusMP.text = data.BonusMP.ToString();
            AttackRange.text = data.AttackReach.ToString();

            yield return null;

            MonsterCardName.text = data.MonsterCardName_Equipped;
            MonsterSize.text = data.MonsterCardSize_Equipped.ToString();
            MonsterAttribute.text = data.MonsterCardAttribute_Equipped.ToString();
            PrintMonsterGradeStar(data.MonsterCardGrade_Equipped);

            yield return null;
            // Rune slots are filled last; RuneId_Equipped must not be null.
            PrintRuneSlot(data.MaxRuneSlot, data.RuneId_Equipped);
        }
    }

    #region Print Functions

    /// <summary>
    /// 속성 아이콘 출력
    /// </summary>
    /// <param name="type"></param>
    void PrintAttributeIcon(Type_Attribute type)
    {
        // An attribute not listed here keeps the previous icon.
        switch (type)
        {
            case Type_Attribute.Fire:
                attributeIcon.mainTexture = this.GetComponent<CardTextureContainer>().attributeIconFire;
                break;
            case Type_Attribute.Water:
                attributeIcon.mainTexture = this.GetComponent<CardTextureContainer>().attributeIconWater;
                break;
            case Type_Attribute.Wind:
                attributeIcon.mainTexture = this.GetComponent<CardTextureContainer>().attributeIconWind;
                break;
            case Type_Attribute.Light:
                attributeIcon.mainTexture = this.GetComponent<CardTextureContainer>().attributeIconLight;
                break;
            case Type_Attribute.Dark:
                attributeIcon.mainTexture = this.GetComponent<CardTextureContainer>().attributeIconDark;
                break;
        }
    }

    /// <summary>
    /// 직업 아이콘 출력
    /// </summary>
    /// <param name="type"></param>
    void PrintJobIcon(Type_Job type)
    {
        // Pierce maps to the Assault texture, Impact to Blow and Healer to Cure; a job not listed
        // keeps the old icon.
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

    /// <summary>
    /// 라벨 배경 출력
    /// </summary>
    /// <param name="grade"></param>
    void PrintLabelBG(int grade)
    {
        // Only turns stars on; grade 3 activates Grade[0] through Grade[2]. Stars and effects that
        // are already on stay on, so the card is expected to start with them off. A grade above
        // Grade.Length throws.
        if (grade > 0)
        {
            for (int i = 0; i < grade; i++)
            {
                Grade[i].SetActive(true);
            }
        }
        // Grades 1 and 2 share the grade-1 textures and the yellow label, grade 3 uses the grade-2
        // textures, grade 4 uses grade-3 textures plus grade4Effect, and grade 5 uses grade-5
        // textures plus grade5Effect; any other value changes nothing.
        switch (grade)
        {
            case 1:
                LabelBG.mainTexture = this.GetComponent<CardTextureContainer>().labelBgGrade1;
                CardBG.mainTexture = this.GetComponent<CardTextureContainer>().cardGrade1;
                // SendMessage without options logs an error if no component on this object defines
                // SetlabelColorYellow.
                this.SendMessage("SetlabelColorYellow");
                break;
            case 2:
                LabelBG.mainTexture = this.GetComponent<CardTextureContainer>().labelBgGrade1;
                CardBG.mainTexture = this.GetComponent<CardTextureContainer>().cardGrade1;
                this.SendMessage("SetlabelColorYellow");
                break;
            case 3:
                LabelBG.mainTexture = this.GetComponent<CardTextureContainer>().labelBgGrade2;
                CardBG.mainTexture = this.GetComponent<CardTextureContainer>().cardGrade2;
                break;
            case 4:
                grade4Effect.SetActive(true);
                LabelBG.mainTexture = this.GetComponent<CardTextureContainer>().labelBgGrade3;
                CardBG.mainTexture = this.GetComponent<CardTextureContainer>().cardGrade3;
                break;
            case 5:
                grade5Effect.SetActive(true);
                LabelBG.mainTexture = this.GetComponent<CardTextureContainer>().labelBgGrade5;
                CardBG.mainTexture = this.GetComponent<CardTextureContainer>().cardGrade5;
                break;
        }
    }

    /// <summary>
    /// 몬스터 카드 장착 시 등급별 별 이펙트 활성화
    /// </summary>
    /// <param name="grade"></param>
	void PrintMonsterGradeStar(int grade)
    {
        // Lights the first stars for the grade without clearing any; grade 2 lights
        // MonsterGrade[0] and [1].
        if (grade > 0)
        {
            for (int i = 0; i < grade; i++)
            {
                MonsterGrade[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// 룬 슬롯 출력
    /// </summary>
    /// <param name="slot"></param>
    /// <param name="rune"></param>
    void PrintRuneSlot(int slot, List<ulong> rune)
    {
        // Hides the first six rune slots, so Rune needs at least six entries.
        for (int i = 0; i < 6; ++i)
        {
            if (Rune[i].activeInHierarchy)
            {
                Rune[i].SetActive(false);
            }
        }

        // Shows the first slots up to the maximum; MaxRuneSlot 3 shows Rune[0] through Rune[2].
        if (slot > 0)
        {
            for (int i = 0; i < slot; ++i)
            {
                Rune[i].SetActive(true);
            }
        }

        // Each rune ID's decimal string names a UI texture that is set on the slot with the same
        // index; more runes than Rune entries throws.
        if (rune.Count > 0)
        {
            for (int i = 0; i < rune.Count; ++i)
            {
                Rune[i].GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, rune[i].ToString());
            }
        }
    }
    #endregion
}
