/*
 * Drives one party-slot card in the party management screen. It fills the card's labels and icons
 * from a PartyMember_ForPartyManager, or marks the slot empty, and turns taps and long presses
 * into messages broadcast from the scene root. The slot's party number and position come from the
 * GameObject's numeric name. Either DataIsNull or PrintData stores them in candidateCardId, and
 * both touch handlers later send them. Filling runs as one coroutine spread over several frames,
 * and press detection runs as a separate coroutine that is started on press and stopped on release
 * or after it fires.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterCardForManager : MonoBehaviour
{
    UI.EnabledFilter CurrentFilter;
    /// <summary>
    /// Seconds the current press has lasted; it is reset each time PressedCard starts.
    /// </summary>
    float pressedTime;

    public GameObject CannotTouch;
    /// <summary>
    /// Unique ID of the shown member, sent with the detail-view request; only PrintData sets it,
    /// and only when it receives data.
    /// </summary>
    string cardUniqueId;
    public UI2DSprite CharacterIllust;
    public UITexture JobIcon;
    public UITexture CardBG;
    public UITexture LabelBG;
    public UILabel CardName;
    public UITexture attributeIcon;
    public GameObject grade4BorderEffect;
    public GameObject grade5BorderEffect;

    /// <summary>
    /// The four label pages switched by ChangeLabel; at most one of them is visible at a time.
    /// </summary>
    public GameObject BasicLabel, MpLabel, MonsterLabel, RuneLabel;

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

    bool _isDrag;

    public float touchThreshold = 50.0f;

    /// <summary>
    /// Index 0 holds the party number and index 1 the slot position, both derived from this
    /// object's name.
    /// </summary>
    int[] candidateCardId = new int[2];

    /// <summary>
    /// 라벨 변경
    /// </summary>
    /// <param name="type"></param>
    public void ChangeLabel(int type)
    {
        // All four pages are hidden first, so a type outside 1 to 4 leaves none of them visible.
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
    /// 카드 누름 감지
    /// </summary>
    public void PressCard()
    {
        // Started by name so that ReleaseCard can stop the same coroutine with StopCoroutine and
        // the same string.
        StartCoroutine("PressedCard");
    }

    /// <summary>
    /// 카드 누름 해제. 감지 취소.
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
        // The start position is sampled once, and every later frame is compared against it.
        Vector3 startTouchPos = Input.mousePosition;
        Vector3 currentTouchPos = Vector3.zero;

        this.pressedTime = 0;

        while (true)
        {
            this.pressedTime += Time.deltaTime;

            currentTouchPos = Input.mousePosition;
            // Moving more than 30 pixels from the start cancels the long press; if either position
            // is the zero vector, the test is skipped.
            if (startTouchPos != Vector3.zero && currentTouchPos != Vector3.zero && Vector3.Distance(startTouchPos, currentTouchPos) > 30)
            {
                Debug.Log("DetailView Press cancel");
                StopCoroutine("PressedCard");
            }

            // After more than half a second of holding (about 31 frames at 60 fps), the detail
            // view is requested with this card's ID and the coroutine is stopped;
            // DontRequireReceiver prevents an error when nothing handles the broadcast.
            if (pressedTime > 0.5f)
            {
                this.transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestDetailViewInfo.ToString(), cardUniqueId, SendMessageOptions.DontRequireReceiver);
                StopCoroutine("PressedCard");
            }

            // Waits one frame per pass, so pressedTime grows by Time.deltaTime each frame.
            yield return null;
        }
    }

    /// <summary>
    /// 카드 터치 시,
    /// 데이터 매니저에게 멤버 제거
    /// 현재 멤버 위치 PartyManager에게 보고
    /// PartyManager에게 해당 파티 후보목록 요청
    /// </summary>
	public void Touched_Card()
    {
        // Order matters: the removal flag goes first, then the slot position, then the
        // candidate-list request for that same party and position. These broadcasts reach every
        // object under the root, and the first two, sent without DontRequireReceiver, make Unity
        // log an error if no object handles them.
        this.transform.root.BroadcastMessage("MemberRemove", true);
        this.transform.root.BroadcastMessage("SetCurrentMemberPos", candidateCardId);
        this.transform.root.BroadcastMessage(MessageID.PartyManagementMsg.RequestPartyMemberCandidateList.ToString(), new TargetPartyPosition() { PartyNumber = candidateCardId[0], Position = candidateCardId[1] });
    }

    /// <summary>
    /// 비어있는 카드 터치 시,
    /// 현재 멤버 위치 PartyManager에게 보고
    /// PartyManager에게 해당 파티 후보목록 요청
    /// </summary>
    public void Touched_CannotTouch()
    {
        // Same sequence as Touched_Card, but with false, for a slot that holds no member.
        this.transform.root.BroadcastMessage("MemberRemove", false);
        this.transform.root.BroadcastMessage("SetCurrentMemberPos", candidateCardId);
        this.transform.root.BroadcastMessage(MessageID.PartyManagementMsg.RequestPartyMemberCandidateList.ToString(), new TargetPartyPosition() { PartyNumber = candidateCardId[0], Position = candidateCardId[1] });

    }

    /// <summary>
    /// Coroutine 시작
    /// </summary>
    public void PrintLabel(PartyMember_ForPartyManager data)
    {
        // Running as a coroutine spreads the filling across frames; a null argument leaves the
        // card unchanged.
        StartCoroutine("PrintData", data);
    }

    /// <summary>
    /// 데이터 없을 시 (카드 없음)
    /// </summary>
    public void DataIsNull()
    {
        // Shows the overlay that marks this slot as empty.
        CannotTouch.SetActive(true);
        // Names are party * 5 + slot, so a card named "7" gives party 1, position 2; a non-numeric
        // name makes Convert.ToInt32 throw.
        candidateCardId[0] = Convert.ToInt32(this.gameObject.name) / 5;           // 파티 번호
        candidateCardId[1] = Convert.ToInt32(this.gameObject.name) % 5;           // 멤버 위치
    }

    /// <summary>
    /// 인벤토리 라벨 출력
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    IEnumerator PrintData(PartyMember_ForPartyManager data)
    {
        // One frame passes before any field is written.
        yield return null;

		if (data != null)
		{
            candidateCardId[0] = Convert.ToInt32(this.gameObject.name) / 5;           // 파티 번호
            candidateCardId[1] = Convert.ToInt32(this.gameObject.name) % 5;           // 멤버 위치

            // Removes the empty-slot overlay in case DataIsNull marked this card earlier.
            if (CannotTouch.activeInHierarchy)
            {
                CannotTouch.SetActive(false);
            }

            cardUniqueId = data.uniqueId;

            // The illustration sprite is looked up in ResourceManager by IllustId.
            CharacterIllust.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.CardIllustration_Rectangle, data.IllustId);
            PrintAttributeIcon(data.Attribute);
            PrintJobIcon(data.Job);
            PrintLabelBG(data.Grade);

            CardName.text = data.Name;
            // Shows the level as current over maximum; level 12 with MaxLevel 40 reads 12/40.
            Level.text = data.Level + "/" + data.MaxLevel;
            Hp.text = data.HP.ToString();
            Attack.text = data.Attack.ToString();

            // Each yield moves the next group of fields to the following frame, so the four groups
            // land on four consecutive frames.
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
            // Rune slots are filled last; RuneId_Equipped must not be null here.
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
        // An attribute outside these five cases leaves the previous icon in place.
        switch (type)
        {
            case Type_Attribute.Fire:
                attributeIcon.mainTexture = GetComponent<CardTextureContainer>().attributeIconFire;
                break;
            case Type_Attribute.Water:
                attributeIcon.mainTexture = GetComponent<CardTextureContainer>().attributeIconWater;
                break;
            case Type_Attribute.Wind:
                attributeIcon.mainTexture = GetComponent<CardTextureContainer>().attributeIconWind;
                break;
            case Type_Attribute.Light:
                attributeIcon.mainTexture = GetComponent<CardTextureContainer>().attributeIconLight;
                break;
            case Type_Attribute.Dark:
                attributeIcon.mainTexture = GetComponent<CardTextureContainer>().attributeIconDark;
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
                JobIcon.mainTexture = GetComponent<CardTextureContainer>().jobIcon_Assault;
                break;
            case Type_Job.Impact:
                JobIcon.mainTexture = GetComponent<CardTextureContainer>().jobIcon_Blow;
                break;
            case Type_Job.Bow:
                JobIcon.mainTexture = GetComponent<CardTextureContainer>().jobIcon_Bow;
                break;
            case Type_Job.Healer:
                JobIcon.mainTexture = GetComponent<CardTextureContainer>().jobIcon_Cure;
                break;
            case Type_Job.Gun:
                JobIcon.mainTexture = GetComponent<CardTextureContainer>().jobIcon_Gun;
                break;
            case Type_Job.Magic:
                JobIcon.mainTexture = GetComponent<CardTextureContainer>().jobIcon_Magic;
                break;
            case Type_Job.Slash:
                JobIcon.mainTexture = GetComponent<CardTextureContainer>().jobIcon_Slash;
                break;
        }
    }

    /// <summary>
    /// 라벨 배경 출력
    /// </summary>
    /// <param name="grade"></param>
    void PrintLabelBG(int grade)
    {
        // Every grade star and both border effects are reset first, so a reused card does not keep
        // the marks of a higher grade.
        for (int i = 0; i < Grade.Length; i++)
        {
            Grade[i].SetActive(false);
        }
        grade4BorderEffect.SetActive(false);
        grade5BorderEffect.SetActive(false);
        if (grade > 0)
        {
            // Turns on the first stars for the grade; grade 3 activates Grade[0] through Grade[2],
            // and a grade above Grade.Length throws IndexOutOfRangeException.
            for (int i = 0; i < grade; i++)
            {
                Grade[i].SetActive(true);
            }
        }
        // Grades 1 and 2 share the grade-1 textures and the yellow label. Grade 3 uses the grade-2
        // textures, grade 4 uses grade-3 textures plus its border effect, and grade 5 uses grade-5
        // textures plus its effect. Any other value keeps the previous textures.
        switch (grade)
        {
            case 1:
                LabelBG.mainTexture = GetComponent<CardTextureContainer>().labelBgGrade1;
                CardBG.mainTexture = GetComponent<CardTextureContainer>().cardGrade1;
                // SendMessage without options logs an error if no component on this GameObject
                // defines SetlabelColorYellow.
                SendMessage("SetlabelColorYellow");
                break;
            case 2:
                LabelBG.mainTexture = GetComponent<CardTextureContainer>().labelBgGrade1;
                CardBG.mainTexture = GetComponent<CardTextureContainer>().cardGrade1;
                SendMessage("SetlabelColorYellow");
                break;
            case 3:
                LabelBG.mainTexture = GetComponent<CardTextureContainer>().labelBgGrade2;
                CardBG.mainTexture = GetComponent<CardTextureContainer>().cardGrade2;
                break;
            case 4:
                grade4BorderEffect.SetActive(true);
                LabelBG.mainTexture = GetComponent<CardTextureContainer>().labelBgGrade3;
                CardBG.mainTexture = GetComponent<CardTextureContainer>().cardGrade3;
                break;
            case 5:
                grade5BorderEffect.SetActive(true);
                LabelBG.mainTexture = GetComponent<CardTextureContainer>().labelBgGrade5;
                CardBG.mainTexture = GetComponent<CardTextureContainer>().cardGrade5;
                break;
        }
    }

    /// <summary>
    /// 몬스터 카드 장착 시 등급별 별 이펙트 활성화
    /// </summary>
    /// <param name="grade"></param>
    void PrintMonsterGradeStar(int grade)
    {
        // All stars are cleared before the first ones are lit; grade 2 lights MonsterGrade[0] and
        // [1], and zero or a negative grade leaves every star off.
        for (int i = 0; i < MonsterGrade.Length; i++)
        {
            MonsterGrade[i].SetActive(false);
        }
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
        // Hides the first six rune slots, so Rune must hold at least six entries.
        for(int i=0; i < 6; ++i)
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

		// Each equipped rune ID, written as its decimal string, names a UI texture that is placed
		// on the slot with the same index; more runes than Rune entries throws.
		if (rune.Count > 0 )
        {
            for(int i = 0; i < rune.Count; ++i)
            {
                Rune[i].GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, rune[i].ToString());
            }
        }
    }
    #endregion
}
