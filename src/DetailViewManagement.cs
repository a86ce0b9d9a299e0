/*
 * Drives the hero card detail panel. It receives a CardDetailInformation through the
 * DetailInformationIs broadcast and fills labels, grade stars, the animated illustration, the
 * equipped monster card and the rune slots from it. Button taps become root-wide broadcast
 * requests carrying the card's uniqueId or IllustId. On enable it moves the HeroDetailView object
 * under HeroListManagementDetail and asks for data through GetCardInform. On disable it broadcasts
 * RequestChangedCardData with the card index and leader flag, then destroys that object. Partial
 * updates arrive as ChangeRuneSlotState, ChangeEquippedMonsterCard and ChangeLockTexture messages,
 * and the leader flow runs popup, SetCardLeader, SetLeader_Ok.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DetailViewManagement : MonoBehaviour
{
    /// <summary>
    /// Card shown by the panel. DetailInformationIs replaces it and HeroCardDataRefresh updates it
    /// in place. Every button handler and OnDisable read uniqueId or IllustId from it, so it must
    /// be set before any of them run.
    /// </summary>
    public CardDetailInformation DetailViewData;
    public UITexture LockTag;
    public Texture unlockTexture, lockTexture;

    public Transform CharacterIllustPosition;
    public UIWidget CharacterIllustTarget;

    /// <summary>
    /// Grade star objects indexed from zero. PrintLabel activates the first data.Grade of them, so
    /// the array must hold at least as many entries as the highest grade.
    /// </summary>
    public GameObject[] Grade;

    public UILabel Attribute;
    public UILabel Level;
    public UILabel GrowthType;
    public UILabel EvoLevel;
    public UILabel MpBonus;
    public UILabel Weapon;
    public UILabel Job;
    public UILabel MultipleAttack;
    public UILabel MonsterName;

    public GameObject MonsterIllust;
    public GameObject MonsterAttributeFrame;
    public GameObject monsterGradeContainer;
    /// <summary>
    /// Needs at least five entries, because the clearing loops in PrintLabel and
    /// ChangeEquippedMonsterCard index 0 to 4.
    /// </summary>
    public GameObject[] MonsterGrade;

    public UILabel MonsterSize;
    /// <summary>
    /// Both rune refreshes hide RuneSlot indices 0 to 5, so it needs at least six entries. Rune is
    /// indexed by equipped rune position.
    /// </summary>
    public GameObject[] RuneSlot;
    public GameObject[] Rune;
    public GameObject StatusGraph;

    public GameObject monsterEquipPanel;
    /// <summary>
    /// The HeroDetailView object found in OnEnable. CloseDetailView and OnDisable destroy it.
    /// </summary>
    private GameObject TempObject;
    public GameObject upgradeButton;

    /// <summary>
    /// Payload for ChangeEquippedMonsterCard. A null name means no monster card is equipped, and
    /// index selects the small square sprite.
    /// </summary>
    public class MonsterCard_Equipped
    {
        public string name;
        public string size;
        public int grade;
        public int index;
        public ulong serial;
        public Type_Attribute attribute;
    }

    /// <summary>
    /// Payload for ChangeRuneSlotState: maxRuneSlot slots are shown, and runeList holds one texture
    /// id per slot, or null for an empty slot.
    /// </summary>
    public class Rune_Equipped
    {
        public List<string> runeList;
        public int maxRuneSlot;
    }

    public class DetailViewStatOnly
    {
        public int hp;
        public int attack;
        public float moveSpeed;
        public float attackSpeed;
        public float range;
        public int toughness;
        public int vsFire;
        public int vsWater;
        public int vsWind;
        public int vsLight;
        public int vsDark;
    }
    
    /// <summary>
    /// Set by DataManipulated after a lock toggle request, and cleared when DetailInformationIs
    /// delivers new data.
    /// </summary>
    private bool DataIsManipulated;

    public GameObject leaderButton;
    public GameObject SetLeaderPopup;
    public GameObject LeaderConfirmPopup;
    /// <summary>
    /// Shared by the leader and upgrade buttons: blue goes with an enabled collider, gray with a
    /// disabled one.
    /// </summary>
    public Texture blueButtonTexture, grayButtonTexture;

    /// <summary>
    /// Created from the profileView_hero prefab on the first profile or story tap, and reused
    /// afterwards.
    /// </summary>
    private GameObject ProfileView;

    public Texture monsterGrade1;
    public Texture monsterGrade2;
    public Texture monsterGrade3;
    public Texture monsterGrade4;
    public Texture monsterGrade5;

    /// <summary>
    /// Set when SetLeader_Ok arrives, and reported as isLeader in OnDisable.
    /// </summary>
    private bool leaderCardChanged;

    void Start()
    {
        
        Singleton<SceneManager>.Instance.StartTutorial(TutorialManager.Index.Tutorial_Sub_4_4);
    }

    void OnEnable()
    {
        // Objects are found by name, so HeroDetailView and HeroListManagementDetail must already
        // exist when the panel is enabled; otherwise the reparenting line throws.
        TempObject = GameObject.Find("HeroDetailView");
        TempObject.transform.parent = GameObject.Find("HeroListManagementDetail").transform;

        // DetailViewDataReceiver answers by broadcasting DetailInformationIs, which lands back in
        // this class.
        transform.root.BroadcastMessage("GetCardInform");
    }

    /// <summary>
    /// Rebuilds the whole panel from data and clears DataIsManipulated.
    /// </summary>
    public void DetailInformationIs(CardDetailInformation data)
    {
        DetailViewData = data;
        PrintLabel(data);
        DataIsManipulated = false;
    }

    void HeroCardDataRefresh(CardManagermentScene.HeroCardUpgradedData data)
    {
        // Applies the upgrade result only when data.index equals the shown card's IllustId as an
        // integer; for example, IllustId 1005 matches index 1005. Updates for other cards are
        // ignored, and Attack, HP, Level and BonusMP are overwritten in place.
        if (System.Convert.ToInt32(DetailViewData.IllustId) == data.index)
        {
            DetailViewData.Attack = data.attack;
            DetailViewData.HP = data.hp;
            DetailViewData.Level = data.level;
            DetailViewData.BonusMP = data.mpBonus;
            StartCoroutine("PrintLabel", DetailViewData);
        }
    }

    public void Touched_RuneButton()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestRuneEquipPage.ToString(), DetailViewData.uniqueId);
    }

    public void Touched_MonsterCardButton()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestCandidateMonster.ToString(), DetailViewData.uniqueId);
    }

    public void Touched_LeaderPopup()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        SetLeaderPopup.SetActive(true);

        // SendMessage runs only if the popup is active in the hierarchy after SetActive(true). If
        // a parent is inactive, the popup keeps its previous text.
        if (SetLeaderPopup.activeInHierarchy) {
            SetLeaderPopup.SendMessage("SetLeaderPopupMessage", DetailViewData.Name);
        }
    }

    /// <summary>
    /// Reached through LeaderPopup.ConfirmedSetLeader's broadcast. The confirmation arrives as
    /// SetLeader_Ok through DetailViewDataReceiver.SetLeaderConfirm.
    /// </summary>
    public void SetCardLeader()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestSetLeader.ToString(), DetailViewData.uniqueId);
    }

    /// <summary>
    /// Shows the confirmation, grays and disables the leader button so this card cannot be
    /// requested again, and records the change for OnDisable.
    /// </summary>
    public void SetLeader_Ok()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        LeaderConfirmPopup.SetActive(true);
        leaderButton.GetComponent<UITexture>().mainTexture = grayButtonTexture;
        leaderButton.GetComponent<BoxCollider>().enabled = false;

        leaderCardChanged = true;
    }

    public void Touched_lockButton()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        // Nothing is sent while the lock state is null, so a card with no known lock state cannot
        // be toggled.
        if (DetailViewData.locked != null) {
            transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestToggleLock.ToString(), DetailViewData.uniqueId);
            DataManipulated();
        }
    }

    /// <summary>
    /// Current illustration instance. PrintLabel destroys it before loading a new one, so refreshes
    /// do not stack illustrations.
    /// </summary>
    GameObject illust;
    /// <summary>
    /// Redraws the panel in order: illustration, lock tag, grade stars, text labels, leader button,
    /// monster card, rune slots, and finally the upgrade button.
    /// </summary>
    void PrintLabel(CardDetailInformation data)
    {
        if (illust != null)
        {
            Destroy(illust);
        }

        illust = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.CardIllustration_Animation, data.IllustId.ToString());

        // Placed at the origin of CharacterIllustPosition, scaled up by 100 and put on layer 8,
        // the same layer passed to ChangeLayer below.
        illust.transform.parent = CharacterIllustPosition;
        illust.layer = 8;
        illust.transform.localPosition = Vector3.zero;
        illust.transform.localScale = Vector3.one * 100f;

        UI_Util.TransformModifier tm = new UI_Util.TransformModifier();
        tm.ChangeLayer(illust, 8);

        RenderQueueModifier rqm = illust.AddComponent<RenderQueueModifier>();
        rqm.Target = CharacterIllustTarget;

        // == 영웅 카드 자물쇠 부분
        if (data.locked != null) {
            if (data.locked == true) {
                LockTag.mainTexture = lockTexture;
            }
            else if (data.locked == false) {
                LockTag.mainTexture = unlockTexture;
            }
        }

        // == 영웅 카드 레벨, 성장형
        for (int i = 0; i < data.Grade; i++)
        {
            Grade[i].SetActive(true);
        }

        Attribute.text = data.Attribute.ToString();
        Level.text = data.Level.ToString();
        GrowthType.text = data.Growth.ToString();
        EvoLevel.text = data.ultimateEvoCount.ToString();
        MpBonus.text = data.BonusMP.ToString();
        Weapon.text = data.Weapon.ToString();
        Job.text = data.Job.ToString();
        MultipleAttack.text = data.MultipleAttack.ToString();

        // The leader button is grayed and disabled when the user's leader card equals this card's
        // uniqueId as an integer; otherwise the button keeps its current state.
        if (Singleton<UserManager>.Instance.UserData.LeaderCard.Equals(System.Convert.ToInt32(data.uniqueId))) {
            leaderButton.GetComponent<UITexture>().mainTexture = grayButtonTexture;
            leaderButton.GetComponent<BoxCollider>().enabled = false;
        }

        // == 몬스터 카드 껍데기
        if( data.MonsterName_Equipped != null ){      
            // == 이름
            MonsterName.text = data.MonsterName_Equipped.ToString();
            // == 성급

            for (int i = 0; i < data.MonsterGrade; i++)
            {
                MonsterGrade[i].SetActive(true);
            }

            // == 짝수면 중간 위치 조정
            if (data.MonsterGrade % 2 != 1) {
                monsterGradeContainer.transform.localPosition = new Vector3(monsterGradeContainer.transform.localPosition.x + 7.5f, monsterGradeContainer.transform.localPosition.y, monsterGradeContainer.transform.localPosition.z);
            }
            // == 이미지
            MonsterIllust.SetActive(true);
            MonsterIllust.GetComponent<UI2DSprite>().sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.MonsterIllustration_Square_Small, data.MonsterIconId.ToString());
            MonsterAttributeFrame.SetActive(true);
            // The frame texture follows the monster grade from 1 to 5. Any other grade keeps the
            // previous frame texture.
            switch (DetailViewData.MonsterGrade) {
                case 1:
                    MonsterAttributeFrame.GetComponent<UITexture>().mainTexture = monsterGrade1;
                    break;
                case 2:
                    MonsterAttributeFrame.GetComponent<UITexture>().mainTexture = monsterGrade2;
                    break;
                case 3:
                    MonsterAttributeFrame.GetComponent<UITexture>().mainTexture = monsterGrade3;
                    break;
                case 4:
                    MonsterAttributeFrame.GetComponent<UITexture>().mainTexture = monsterGrade4;
                    break;
                case 5:
                    MonsterAttributeFrame.GetComponent<UITexture>().mainTexture = monsterGrade5;
                    break;
            }

            // == 크기
            MonsterSize.text = data.MonsterSize.ToString();
        }
        else
        {
            // == 이름
            MonsterName.text = string.Empty;
            // == 성급
            for (int i = 0; i < 5; i++)
            {
                MonsterGrade[i].SetActive(false);
            }
            // == 이미지
            if (MonsterIllust.activeInHierarchy)
            {
                MonsterIllust.SetActive(false);
            }
            // == 크기
            MonsterSize.text = string.Empty;
        }

        
        //initialize
        for (int i = 0; i < 6; i++)
        {
            if (RuneSlot[i].activeInHierarchy)
            {
                RuneSlot[i].SetActive(false);
            }
        }

        //setting
        for (int i = 0; i < data.MaxRuneSlot; i++)
        {
            RuneSlot[i].SetActive(true);
        }
        for (int i = 0; i < data.RuneId_Equipped.Count; i++)
        {
            if (data.RuneId_Equipped[i] != null)
            {
                Rune[i].SetActive(true);
                Rune[i].GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, data.RuneId_Equipped[i]);
                // MakePixelPerfect sizes the icon to its texture before the fixed 0.27 scale is
                // applied.
                Rune[i].GetComponent<UITexture>().MakePixelPerfect();
                Rune[i].transform.localScale = new Vector2(0.27f, 0.27f);
            }
            else if (Rune[i].activeInHierarchy)
            {
                Rune[i].SetActive(false);
            }
        }

        upgradeButtonState();
    }

    /// <summary>
    /// Runs the same rune slot refresh as PrintLabel, but from a Rune_Equipped payload, so rune
    /// changes redraw without rebuilding the rest of the panel.
    /// </summary>
    void ChangeRuneSlotState(Rune_Equipped runeSlotData)
    {
        //initialize
        for (int i = 0; i < 6; i++)
        {
            if (RuneSlot[i].activeInHierarchy)
            {
                RuneSlot[i].SetActive(false);
            }
        }

        //setting
        for (int i = 0; i < runeSlotData.maxRuneSlot; i++)
        {
            RuneSlot[i].SetActive(true);
        }
        for (int i = 0; i < runeSlotData.runeList.Count; i++)
        {
            if (runeSlotData.runeList[i] != null)
            {
                Rune[i].SetActive(true);
                Rune[i].GetComponent<UITexture>().mainTexture =
                    Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, runeSlotData.runeList[i]);
                Rune[i].GetComponent<UITexture>().MakePixelPerfect();
                Rune[i].transform.localScale = new Vector2(0.27f, 0.27f);
            }
            else if (Rune[i].activeInHierarchy)
            {
                Rune[i].SetActive(false);
            }
        }
    }

    


    /// <summary>
    /// Enabled when an upgrade is allowed and Level is below MaxLevel, and disabled once Level
    /// reaches MaxLevel. With upgradePossible false at Level 10 of 20, neither branch runs and the
    /// button keeps its current state.
    /// </summary>
    void upgradeButtonState()
    {
        if (DetailViewData.upgradePossible && DetailViewData.MaxLevel > DetailViewData.Level)
        {
            upgradeButton.GetComponent<UITexture>().mainTexture = blueButtonTexture;
            upgradeButton.GetComponent<BoxCollider>().enabled = true;
        }
        else if (DetailViewData.MaxLevel <= DetailViewData.Level)
        {
            upgradeButton.GetComponent<UITexture>().mainTexture = grayButtonTexture;
            upgradeButton.GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// Shows the matching lock or unlock popup message along with the texture swap.
    /// </summary>
    void ChangeLockTexture(bool isLock)
    {
        if (isLock) {
            this.LockTag.mainTexture = lockTexture;
            Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Hero_Lock);
        }
        else if (!isLock) {
            this.LockTag.mainTexture = unlockTexture;
            Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Hero_Unlock);
        }
    }

    /// <summary>
    /// Clears all five stars first, then draws the monster from the payload. A null name clears the
    /// name and size and hides the image.
    /// </summary>
    void ChangeEquippedMonsterCard(MonsterCard_Equipped data)
    {
        //initialize
        for (int i = 0; i < 5; i++)
        {
            MonsterGrade[i].SetActive(false);
        }

        if (data.name != null)
        {
            // == 이름
            MonsterName.text = data.name.ToString();
            // == 성급
            for (int i = 0; i < data.grade; i++)
            {
                MonsterGrade[i].SetActive(true);
            }
            // == 이미지
            MonsterIllust.SetActive(true);
            MonsterIllust.GetComponent<UI2DSprite>().sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.MonsterIllustration_Square_Small, data.index.ToString());
            MonsterAttributeFrame.SetActive(true);
            switch (data.grade) {
                case 1:
                    MonsterAttributeFrame.GetComponent<UITexture>().mainTexture = monsterGrade1;
                    break;
                case 2:
                    MonsterAttributeFrame.GetComponent<UITexture>().mainTexture = monsterGrade2;
                    break;
                case 3:
                    MonsterAttributeFrame.GetComponent<UITexture>().mainTexture = monsterGrade3;
                    break;
                case 4:
                    MonsterAttributeFrame.GetComponent<UITexture>().mainTexture = monsterGrade4;
                    break;
                case 5:
                    MonsterAttributeFrame.GetComponent<UITexture>().mainTexture = monsterGrade5;
                    break;
            }
            // == 크기
            MonsterSize.text = data.size.ToString();
        }
        else
        {
            // == 이름
            MonsterName.text = string.Empty;
            // == 이미지
            if (MonsterIllust.activeInHierarchy)
            {
                MonsterIllust.SetActive(false);
            }
            // == 크기
            MonsterSize.text = string.Empty;
        }
    }

    public void CloseDetailView()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        // Destroys the HeroDetailView object found in OnEnable. OnDisable destroys it as well.
        Destroy(TempObject);
        
    }
    

    public void Touched_Reinforcement()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        // Upgrade data is requested by IllustId, while the other requests use uniqueId.
        transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestUpgradeDataInfo.ToString(), DetailViewData.IllustId);
    }

    IEnumerator DisableThisPanel()
    {
        // Waits one frame before deactivating this panel.
        yield return null;
        gameObject.SetActive(false);
        
    }

    //프로필 버튼 클릭 시
    public void Touched_ProfileView() {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        // The view is created under this panel on first use, and then its data is refreshed on
        // every tap. Touched_Story follows the same steps but opens the story page.
        if (null == ProfileView) {
            ProfileView = Instantiate(Resources.Load<GameObject>("UI/Prefab/profileView_hero")) as GameObject;
            ProfileView.transform.parent = gameObject.transform;
            // Setting parent keeps the world transform, so the local scale is reset to one.
            ProfileView.transform.localScale = Vector3.one;
        }
        ProfileView.SetActive(true);
        ProfileView.GetComponent<ProfilePage>().ProfileDataIs(DetailViewData);
        ProfileView.GetComponent<ProfilePage>().showMotionPage();
    }

    //스토리 버튼 클릭 시
    public void Touched_Story() {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        if (null == ProfileView) {
            ProfileView = Instantiate(Resources.Load<GameObject>("UI/Prefab/profileView_hero")) as GameObject;
            ProfileView.transform.parent = gameObject.transform;
            ProfileView.transform.localScale = Vector3.one;
        }
        ProfileView.SetActive(true);
        ProfileView.GetComponent<ProfilePage>().ProfileDataIs(DetailViewData);
        ProfileView.GetComponent<ProfilePage>().showStoryPage();
    }

    //룬 장착/해제
    public void Touched_RunePanel()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        // Hiding this panel right after the request triggers OnDisable, which broadcasts
        // RequestChangedCardData and destroys TempObject.
        transform.root.BroadcastMessage("RequestRuneEquipPageData", DetailViewData.uniqueId);
        gameObject.SetActive(false);
    }

    public void DataManipulated()
    {
        DataIsManipulated = true;
    }

    void OnDisable()
    {
        // Reports the shown card to the hero list: index is IllustId as an integer, and isLeader
        // tells whether SetLeader_Ok arrived during this view. DetailViewData must be set by now.
        changedCardDetailView data = new changedCardDetailView() {
            index = System.Convert.ToInt32(DetailViewData.IllustId),
            isLeader = leaderCardChanged
        };

        transform.root.BroadcastMessage(MessageID.HeroManagement.RequestChangedCardData.ToString(), data);

        Destroy(TempObject);
    }
}
