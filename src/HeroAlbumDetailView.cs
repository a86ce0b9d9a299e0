/*
 * Shows one hero card's details in the album. OnEnable moves the view under the HeroAlbum object
 * and broadcasts GetCardInform. DetailInformationIs then stores the card and draws it through
 * PrintLabel: labels, grade stars, the equipped monster and the rune slots. Each button handler
 * plays a click sound and broadcasts a request up the root hierarchy, keyed by the card's uniqueId
 * or IllustId, so the work is done by whichever components receive it. Lock toggles and store/use
 * calculations set a changed flag. OnDisable reads that flag to ask for fresh album data, and both
 * closing and disabling destroy the view object found in OnEnable.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using static MessageID;


public class HeroAlbumDetailView : MonoBehaviour {

    /// <summary>
    /// Card currently shown. It is set by DetailInformationIs and PrintLabel and read by every
    /// button handler and by SetReserveButton's Leader case, so those handlers assume data has
    /// already arrived.
    /// </summary>
    private CardDetailInformation DetailViewData;

    /// <summary>
    /// Shows lockTexture or unlockTexture according to the card's locked value.
    /// </summary>
    public UITexture LockTag;
    public Texture unlockTexture;
    public Texture lockTexture;

    private GameObject ProfileView;

    public Transform CharacterIllustPosition;
    public UIWidget CharacterIllustTarget;

    /// <summary>
    /// Grade star objects. PrintLabel activates the first data.Grade entries, so the grade must not
    /// exceed the array length.
    /// </summary>
    public GameObject[] Grade;
    public UILabel Level;
    public UILabel GrowthType;
    public UILabel EvoLevel;
    public UILabel Weapon;
    public UILabel MultipleAttack;

    public UILabel storedLevel;
    public UILabel storedUltimateCount;
    
    public UILabel MonsterName;
    public GameObject MonsterIllust;
    public GameObject MonsterAttributeFrame;
    public GameObject[] MonsterGrade;
    public UILabel MonsterSize;

    /// <summary>
    /// PrintLabel loops over six slots, so RuneSlot needs at least six entries, and Rune needs at
    /// least as many as the card's RuneId_Equipped list.
    /// </summary>
    public GameObject[] RuneSlot;
    public GameObject[] Rune;

    public GameObject StatusGraph;

    public GameObject monsterEquipPanel;

    /// <summary>
    /// Object found by name in OnEnable. CloseDetailView and OnDisable destroy it.
    /// </summary>
    private GameObject TempObject;
    public GameObject reserveButton;
    public GameObject activeButton;
    public Texture blueButton;
    public Texture grayButton;

    /// <summary>
    /// Set by DataManipulated and cleared whenever new card data arrives. OnDisable reloads the
    /// album only when it is true.
    /// </summary>
    private bool DataIsManipulated = false;

    public GameObject SetLeaderPopup;
    public GameObject LeaderConfirmPopup;

    private void OnEnable()
    {
        // GameObject.Find returns an active object with this name, and reparenting places it under
        // the album hierarchy.
        TempObject = GameObject.Find("HeroAlbumDetailView");
        TempObject.transform.parent = GameObject.Find("HeroAlbum").transform;
        // BroadcastMessage calls GetCardInform on every component under the root that defines it.
        this.transform.root.BroadcastMessage("GetCardInform");
    }

    /// <summary>
    /// Stores and draws the card, then clears the changed flag so earlier edits to another card do
    /// not trigger a reload. Finally it passes this object to LoadCurrentAlbumType receivers.
    /// </summary>
    public void DetailInformationIs(AlbumDetailInformation data)
    {
        DetailViewData = data;

        PrintLabel(data);

        DataIsManipulated = false;

        this.transform.root.BroadcastMessage("LoadCurrentAlbumType",this.gameObject);
        
    }

    /// <summary>
    /// A button is usable when its collider is on and it shows blueButton, and dimmed when the
    /// collider is off and it shows grayButton. Use enables only reserve, Stored enables only
    /// active, and Founded enables neither. Leader never enables reserve and enables active only
    /// when something is stored. Any other type leaves both buttons as they were.
    /// </summary>
    public void SetReserveButton(AlbumPrintType type)
    {
        switch (type)
        {
            case AlbumPrintType.Use:
                activeButton.GetComponent<BoxCollider>().enabled = false;
                activeButton.GetComponent<UITexture>().mainTexture = grayButton;

                reserveButton.GetComponent<BoxCollider>().enabled = true;
                reserveButton.GetComponent<UITexture>().mainTexture = blueButton;
                break;
            case AlbumPrintType.Stored:
                activeButton.GetComponent<BoxCollider>().enabled = true;
                activeButton.GetComponent<UITexture>().mainTexture = blueButton;

                reserveButton.GetComponent<BoxCollider>().enabled = false;
                reserveButton.GetComponent<UITexture>().mainTexture = grayButton; 
                break;
            case AlbumPrintType.Founded:
                activeButton.GetComponent<BoxCollider>().enabled = false;
                activeButton.GetComponent<UITexture>().mainTexture = grayButton;

                reserveButton.GetComponent<BoxCollider>().enabled = false;
                reserveButton.GetComponent<UITexture>().mainTexture = grayButton;
                break;
            case AlbumPrintType.Leader:
                // Reads DetailViewData, so this call must come after the card data is set. For
                // example, StoredLevel 0 leaves the active button gray.
                if (DetailViewData.StoredLevel > 0)
                {
                    activeButton.GetComponent<BoxCollider>().enabled = true;
                    activeButton.GetComponent<UITexture>().mainTexture = blueButton;
                }
                else
                {
                    activeButton.GetComponent<BoxCollider>().enabled = false;
                    activeButton.GetComponent<UITexture>().mainTexture = grayButton;
                }
                
                reserveButton.GetComponent<BoxCollider>().enabled = false;
                reserveButton.GetComponent<UITexture>().mainTexture = grayButton;
                break;
        }
    }
    
    public void Touched_RuneButton()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        // The enum value's name is the message name, and the card's uniqueId is the argument.
        transform.root.BroadcastMessage(CardManagementMsg.RequestRuneEquipPage.ToString(), DetailViewData.uniqueId);
    }

    public void Touched_MonsterCardButton()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        transform.root.BroadcastMessage(CardManagementMsg.RequestCandidateMonster.ToString(), DetailViewData.uniqueId);
    }

    public void Touched_LeaderPopup()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        SetLeaderPopup.SetActive(true);
        // activeInHierarchy is false if a parent is inactive, so the name is sent only when the
        // popup is really shown.
        if (SetLeaderPopup.activeInHierarchy == true)
        {
            SetLeaderPopup.SendMessage("SetLeaderPopupMessage", DetailViewData.Name);
        }
    }

    public void SetCardLeader()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        transform.root.BroadcastMessage(CardManagementMsg.RequestSetLeader.ToString(), DetailViewData.uniqueId);
    }

    public void SetLeader_Ok()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        LeaderConfirmPopup.SetActive(true);
    }

    public void Touched_lockButton()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        
        // Broadcasts only when locked has a value, then marks the data changed so closing the view
        // reloads the album.
        if (DetailViewData.locked != null)
        {
            transform.root.BroadcastMessage(CardManagementMsg.RequestToggleLock.ToString(), DetailViewData.uniqueId);

            DataManipulated();
        }
    }

    /// <summary>
    /// Redraws the four counters from DetailViewData after a store/use calculation. A zero level
    /// prints "-", and the evolution labels follow their level, not their own value. For example,
    /// Level 0 with ultimateEvoCount 3 shows "-" for both, and StoredLevel 5 with
    /// StoredUltimateCount 0 shows "5" and "0".
    /// </summary>
    private void RefreshAlbumList()
    {
        if (DetailViewData != null)
        {
            Level.text = DetailViewData.Level.ToString().Equals("0") ? "-" : DetailViewData.Level.ToString();
            EvoLevel.text = DetailViewData.Level.ToString().Equals("0") ? "-" : DetailViewData.ultimateEvoCount.ToString();
            storedLevel.text = DetailViewData.StoredLevel.ToString().Equals("0") ? "-" : DetailViewData.StoredLevel.ToString();
            storedUltimateCount.text = DetailViewData.StoredLevel.ToString().Equals("0") ? "-" : DetailViewData.StoredUltimateCount.ToString();
        }
    }

    private void PrintLabel(CardDetailInformation data)
    {
        DetailViewData = data;

        // Loads the illustration keyed by IllustId as a string, parents it at
        // CharacterIllustPosition, and scales it by 100.
        GameObject characterIllust = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.CardIllustration_Animation, data.IllustId.ToString());
        characterIllust.transform.parent = CharacterIllustPosition;
        characterIllust.transform.localPosition = Vector3.zero;
        characterIllust.transform.localScale = Vector3.one * 100;

        // Adds a RenderQueueModifier aimed at CharacterIllustTarget to the new illustration.
        RenderQueueModifier renderQueueModifier = characterIllust.AddComponent<RenderQueueModifier>();
        renderQueueModifier.Target = CharacterIllustTarget;

        // Checked as true and false separately, so a locked value of null leaves the tag texture
        // unchanged.
        if (data.locked == true)
        {
            LockTag.mainTexture = lockTexture;
        }
        else if (data.locked == false)
        {
            LockTag.mainTexture = unlockTexture;
        }

        for (int i = 0; i < data.Grade; ++i)
        {
            Grade[i].SetActive(true);
        }

        GrowthType.text = data.Growth.ToString();
        Weapon.text = data.Job.ToString();
        MultipleAttack.text = data.MultipleAttack.ToString();
        
        Level.text = data.Level.ToString().Equals("0") ? "-" : data.Level.ToString();
        EvoLevel.text = data.Level.ToString().Equals("0") ? "-" : data.ultimateEvoCount.ToString();
        storedLevel.text = data.StoredLevel.ToString().Equals("0") ? "-" : data.StoredLevel.ToString();

        storedUltimateCount.text = data.StoredLevel.ToString().Equals("0") ? "-" : data.StoredUltimateCount.ToString();

        // Draws the equipped monster only when one is named. MonsterGrade needs at least five
        // entries because the else branch clears five.
        if (data.MonsterName_Equipped != null)
        {
            MonsterName.text = data.MonsterName_Equipped.ToString();

            for (int j = 0; j < data.MonsterGrade; ++j)
            {
                MonsterGrade[j].SetActive(true);
            }

            MonsterIllust.SetActive(true);
            MonsterIllust.GetComponent<UI2DSprite>().sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.MonsterIllustration_Square_Small, data.MonsterIconId.ToString());

            MonsterAttributeFrame.SetActive(true);
            // Attributes Fire through Dark map to frame sprites 1 to 5. Any other attribute keeps
            // the previous sprite name.
            switch (data.MonsterCardAttribute)
            {
                case Type_Attribute.Fire:
                    MonsterAttributeFrame.GetComponent<UISprite>().spriteName = "monsterItemFrame_1";
                    break;
                case Type_Attribute.Water:
                    MonsterAttributeFrame.GetComponent<UISprite>().spriteName = "monsterItemFrame_2";
                    break;
                case Type_Attribute.Wind:
                    MonsterAttributeFrame.GetComponent<UISprite>().spriteName = "monsterItemFrame_3";
                    break;
                case Type_Attribute.Light:
                    MonsterAttributeFrame.GetComponent<UISprite>().spriteName = "monsterItemFrame_4";
                    break;
                case Type_Attribute.Dark:
                    MonsterAttributeFrame.GetComponent<UISprite>().spriteName = "monsterItemFrame_5";
                    break;
            }
            MonsterSize.text = data.MonsterSize.ToString();
        }
        else
        {
            MonsterName.text = string.Empty;
            // Hides all five monster grade stars so none remain from a previously shown card.
            for (int j = 0; j < 5; ++j)
            {
                MonsterGrade[j].SetActive(false);
            }

            if (MonsterIllust.activeInHierarchy)
            {
                MonsterIllust.SetActive(false);
            }

            MonsterSize.text = string.Empty;

        }

        // Hides all six slots first and then shows the first MaxRuneSlot, so a card with fewer
        // slots than the previous one draws correctly. For example, MaxRuneSlot 3 shows slots 0 to
        // 2 and hides 3 to 5.
        for(int i = 0; i < 6; ++i)
        {
            if (RuneSlot[i].activeInHierarchy)
            {
                RuneSlot[i].SetActive(false);
            }
        }

        for (int i = 0; i < data.MaxRuneSlot; ++i)
        {
            RuneSlot[i].SetActive(true);
        }

        // A null id hides that rune icon. Otherwise the texture is loaded by id and
        // MakePixelPerfect sizes the widget to the texture's native size before the 0.27 scale
        // shrinks it.
        for (int i = 0; i < data.RuneId_Equipped.Count; ++i)
        {
            if (data.RuneId_Equipped[i] != null)
            {
                Rune[i].SetActive(true);
                Rune[i].GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, data.RuneId_Equipped[i]);
                Rune[i].GetComponent<UITexture>().MakePixelPerfect();
                Rune[i].transform.localScale = new Vector2(0.27f, 0.27f);
            }
            else
            {
                if(Rune[i].activeInHierarchy)
                {
                    Rune[i].SetActive(false);
                }
            }
        }

        // Started by name, so it can also be stopped by name.
        StartCoroutine("Grayscale");

    }

    IEnumerator Grayscale()
    {
        yield return null;

        if (DetailViewData.upgradePossible)
        {
        }
    }

    public void CloseDetailView()
    {
        GameObject.Destroy(TempObject);
    }

    /// <summary>
    /// Tells album listeners they are active again. It requests fresh album data only when
    /// something changed while the view was open, then destroys the view object.
    /// </summary>
    private void OnDisable()
    {
        transform.root.BroadcastMessage("HeroAlbumActive");

        if( DataIsManipulated == true )
        {
            transform.root.BroadcastMessage("RequestLocalAlbumData");
        }

        GameObject.Destroy(TempObject);
    }

    public void Touched_Reinforcement()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        // DontRequireReceiver suppresses the error when no component handles the message. The
        // other broadcasts here use the default option.
        transform.root.BroadcastMessage(CardManagementMsg.RequestUpgradeDataInfo.ToString(), DetailViewData.IllustId, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Waits one frame before deactivating this panel.
    /// </summary>
    IEnumerator DisableThisPanel()
    {
        yield return null;

        this.gameObject.SetActive(false);
    }

    public void Touched_ProfileView()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        // Created once from the Resources prefab and reused by both the profile and story
        // handlers. Setting transform.parent keeps the world scale, so the local scale is reset to
        // one afterwards.
        if (null == ProfileView)
        {
            ProfileView = Instantiate(Resources.Load("UI/Prefab/profileView_hero")) as GameObject;
            ProfileView.transform.parent = this.gameObject.transform;
            ProfileView.transform.localScale = Vector3.one;
        }

        ProfileView.SetActive(true);
        // Data is handed over before the page is shown so the page draws the current card.
        ProfileView.GetComponent<ProfilePage>().ProfileDataIs(DetailViewData);
        ProfileView.GetComponent<ProfilePage>().showMotionPage();
    }

    public void Touched_Story()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        if (null == ProfileView)
        {
            ProfileView = Instantiate(Resources.Load("UI/Prefab/profileView_hero")) as GameObject;
            ProfileView.transform.parent = this.gameObject.transform;
            ProfileView.transform.localScale = Vector3.one;
        }

        ProfileView.SetActive(true);
        ProfileView.GetComponent<ProfilePage>().ProfileDataIs(DetailViewData);
        ProfileView.GetComponent<ProfilePage>().showStoryPage();
    }

    public void Touched_RunePanel()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        this.transform.root.BroadcastMessage("RequestRuneEquipPageData", DetailViewData.uniqueId);
        // Deactivating this view runs OnDisable, which rebroadcasts HeroAlbumActive and may reload
        // the album.
        this.gameObject.SetActive(false);
    }

    public void DataManipulated()
    {
        DataIsManipulated = true;
    }

    public void Touched_reserveButton()
    {
        //  Scene55_HeroAlbumManager.cs에 있는 카드 보관 함수 부름
        transform.root.BroadcastMessage(HeroAlbumMsg.RequestStoreCard.ToString(), Convert.ToInt32(DetailViewData.IllustId));
    }

    /// <summary>
    /// Restore counterpart of Touched_reserveButton, keyed by IllustId converted to an int.
    /// </summary>
    public void Touched_activeButton()
    {
        transform.root.BroadcastMessage(HeroAlbumMsg.RequestRestoreCard.ToString(), Convert.ToInt32(DetailViewData.IllustId));
    }

    #region 카드 보관 또는 사용 버튼 눌렀을때 적용 계산 함수
    /// <summary>
    /// Moves progress between the active and stored fields, then redraws. Stored adds
    /// ultimateEvoCount to StoredUltimateCount, adds one more when a level was already stored, caps
    /// the result at MaxUltimate and then at 10, keeps the higher of Level and StoredLevel, and
    /// zeroes Level and the evolution count. Use does the mirror step with a cap of 15 and a bonus
    /// when Level is above 0. Other types change nothing, but they still mark the data changed.
    /// </summary>
    private void storeFunctionCalculate(AlbumPrintType func)
    {
        // A null result means no card entry exists for this IllustId, and then nothing is changed
        // or flagged.
        CardData cardData = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, Convert.ToInt32((DetailViewData.IllustId))) as CardData;

        if (null != cardData)
        {
            DataManipulated();

            switch (func)
            {
                case AlbumPrintType.Stored:
                    //ANNOTATION :::명의 진화 레벨 보관
                    DetailViewData.StoredUltimateCount += DetailViewData.ultimateEvoCount;

                    // Checked before StoredLevel is overwritten below. For example, evo 4, stored
                    // count 2, StoredLevel 30, Level 50 and MaxUltimate 8 give 2+4=6, plus one is
                    // 7, which fits both caps. StoredLevel becomes 50 and Level becomes 0.
                    if (DetailViewData.StoredLevel > 0)
                    {
                        DetailViewData.StoredUltimateCount++;
                    }

                    if(DetailViewData.StoredUltimateCount > cardData.MaxUltimate )
                    {
                        DetailViewData.StoredUltimateCount = cardData.MaxUltimate;
                    }

                    if(DetailViewData.StoredUltimateCount > 10 )
                    {
                        DetailViewData.StoredUltimateCount = 10;
                    }

                    DetailViewData.ultimateEvoCount = 0;
                    
                    //ANNOTATION :::레벨 보관
                    if( DetailViewData.Level > DetailViewData.StoredLevel)
                    {
                        DetailViewData.StoredLevel = DetailViewData.Level;
                    }
                    DetailViewData.Level = 0;
                    break;
                case AlbumPrintType.Use:
                    //ANNOTATION :::보관한 진화 명의 수치 계산하여 적용
                    DetailViewData.ultimateEvoCount += DetailViewData.StoredUltimateCount;

                    // Checked before Level is raised from StoredLevel. For example, Level 0, evo
                    // 0, stored count 7 and StoredLevel 50 give evo 7 with no bonus, Level 50, and
                    // both stored fields 0.
                    if (DetailViewData.Level > 0)
                    {
                        DetailViewData.ultimateEvoCount++;
                    }

                    if (DetailViewData.ultimateEvoCount > cardData.MaxUltimate)
                    {
                        DetailViewData.ultimateEvoCount = cardData.MaxUltimate;
                    }

                    if( DetailViewData.ultimateEvoCount > 15 )
                    {
                        DetailViewData.ultimateEvoCount = 15;
                    }

                    DetailViewData.StoredUltimateCount = 0;

                    //ANNOTATION :::보관한 레벨 계산하여 적용
                    if (DetailViewData.Level < DetailViewData.StoredLevel)
                    {
                        DetailViewData.Level = DetailViewData.StoredLevel;
                    }
                    DetailViewData.StoredLevel = 0;

                    break;

            }

            RefreshAlbumList();
        }

        
    }
    
    #endregion

    /// <summary>
    /// Card details plus the list type they were shown under. DetailInformationIs takes this type.
    /// </summary>
    public class AlbumDetailInformation : CardDetailInformation
    {
        public AlbumPrintType printType;
    }
}
