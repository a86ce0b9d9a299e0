/*
 * Runs the hero level-up popup. Start moves the popup under the UI root and broadcasts
 * GetUpgradeData. The receiver answers with UpgradeInformationIs, which stores the UpgradeData and
 * draws the labels and character. The arrows, including their hold-to-repeat coroutines, move a
 * target level between current level + 1 and MaxLevel, and each change recomputes the expected
 * stats and summed gold cost and enables or greys the buttons. The level-up button broadcasts the
 * request, and UpgradeSuccess plays the animation and asks for the background panel name that
 * closing uses to refresh the right view.
 */
using UnityEngine;
using System.Collections;

public class UpgradeManager : MonoBehaviour {

    // 변수
    private const float firstDelay = 0.7f;  // 버튼 홀드시 숫자증감을 시작하는 속도
    private const float delay = 0.1f;       // 버튼 홀드시 숫자증감을 빠르게 진행하는 속도

    private UpgradeData Data;

    // 인게임 Resource 변수들
    private string bgPanelName;
    
    public GameObject motionContainer;
    GameObject characterAnim;

    public UILabel CardName;

    public GameObject CharacterAnim;

    public UILabel CurrentLevel;
    public UILabel NextLevel;

    public UILabel CurrentHP;
    public UILabel CurrentAttack;

    public UILabel ExpectedHP;
    public UILabel ExpectedAttack;

    public UILabel MaxLevel;
    public UILabel NeedsGold;

    public UILabel CurrentGold;

    /// <summary>
    /// Target level; PrintLabels starts it at current level + 1 and the arrows move it.
    /// </summary>
    int UpgradeLevelModifer;
    /// <summary>
    /// Gold needed to reach the target level; set by NextStatusCalculator and compared with
    /// CurrentGold in ChangeButtonActive.
    /// </summary>
    int AccumulatedUpgradeCost;

    /// <summary>
    /// Set once a level-up request is sent; it decides whether closing or disabling refreshes the
    /// hero data.
    /// </summary>
    bool _DataIsManipulated = false;
    
    public GameObject LeftArrow;
    public GameObject RightArrow;

    public GameObject LevelUpButton;

    public GameObject AnimPanel;
    GameObject tempObj;

    public GameObject CardListPanel;
    public GameObject DetailViewPanel;
    private GameObject Root;

    private GameObject popup;

    public Shader normalShader;
    public Shader grayShader;

    // 메서드
    void Start() {
        // The popup goes under UI Root when that exists, otherwise under DetailViewPanel;
        // GameObject.Find returns only active objects.
        Root = GameObject.Find("UI Root");

        if(Root == null) {
            Root = GameObject.Find("DetailViewPanel");
        }

        // The popup is found by its clone name, so it must already exist in the scene, as
        // UpgradePopupDataReceiver.SetUpgradeData creates it.
        popup = GameObject.Find("UpgradePopupRoot_hero(Clone)");
        popup.transform.parent = Root.transform;
        popup.transform.localScale = Vector3.one;

        // Hands this object to the receiver, whose GetUpgradeData broadcasts UpgradeInformationIs
        // back here; nothing is drawn until that reply arrives.
        base.transform.root.BroadcastMessage("GetUpgradeData", gameObject);
    }

    void UpgradeInformationIs(UpgradeData data) {
        Data = data;
        PrintLabels(Data);
    }

    void PrintLabels(UpgradeData data) {
        characterAnim = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.CardCharacter, Data.spinePrefabId);

        characterAnim.transform.parent = motionContainer.transform;
        characterAnim.transform.localPosition = new Vector3(0, 0,0);
        characterAnim.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Run", true);

        // 좌측 UI 정보창
        CardName.text = data.name;

        //정보 
        CurrentLevel.text = "Lv. " + data.CurrentCharacterLevel.ToString();
        // Index 0 of UpgradeTable holds the stats at the current level, and index k holds those k
        // levels higher.
        CurrentHP.text = data.UpgradeTable[0].HP.ToString();
        CurrentAttack.text = data.UpgradeTable[0].Attack.ToString();
        CurrentGold.text = data.CurrentGold.ToString();
        MaxLevel.text = data.MaxLevel.ToString();

        UpgradeLevelModifer = data.CurrentCharacterLevel + 1;
        // NextStatusCalculator must run first, because ChangeButtonActive checks the cost it
        // computes.
        NextStatusCalculator();
        ChangeButtonActive();
   }

    public void _Touched_LevelUpButton() {
        // Locked at once so a tap sends one request; in this class only ChangeButtonActive turns
        // it back on.
        LevelUpButton.GetComponent<BoxCollider>().enabled = false;

        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        _DataIsManipulated = true;

        UpgradeRequestData request = new UpgradeRequestData();
        request.id = Data.illustId;
        request.TargetLevel = UpgradeLevelModifer;


        // 레벨업 버튼을 누르면 업그레이드 할 주인공의 id값과 현재 레벨+1 값을 서버로 보낸다.
        base.transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestUpgradeResultInfo.ToString(), request, SendMessageOptions.DontRequireReceiver);
    }

    // 결과값을 받아와서 애니메이션 활성화
    public void UpgradeSuccess(bool success) {
        if(success) {
            tempObj = Instantiate(AnimPanel) as GameObject;
            tempObj.transform.parent = Root.transform;
            tempObj.transform.localScale = Vector3.one;
            
            tempObj.SendMessage("SetUpgradeAnimation", Data.illustId);
        }
        // The panel name comes back through SetBgPanelName.
        base.transform.root.BroadcastMessage("returnCurrentBGpanelName");

    }

    public void SetBgPanelName(string panelName) {
        bgPanelName = panelName;
    }


    public void CloseUpgradePopup() {
        if(null != tempObj) {
            if(tempObj.activeInHierarchy) {
                Destroy(tempObj);
            }
        }


        if(_DataIsManipulated) {
            // Which refresh is requested depends on the panel the popup was opened from; any other
            // name sends none, and ClosePopup follows either way.
            if(bgPanelName == "CardListPanel") {
                base.transform.root.BroadcastMessage(MessageID.HeroManagement.RequestHeroListData.ToString());
            }
            else if(bgPanelName == "DetailViewPanel") {
                base.transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestDetailViewInfo.ToString(), Data.CardUniqueId);
            }

            gameObject.SendMessage("ClosePopup");
        }
        else {
            gameObject.SendMessage("ClosePopup");
        }

        // Clearing the flag keeps a later OnDisable from requesting the hero list again.
        _DataIsManipulated = false;
    }


    // 레벨을 빠르게 증감시키기 위한 코드부분
    public void PressIncrement() {
        StartCoroutine("PressedIncrement");
    }

    public void ReleaseIncrement() {
        StopCoroutine("PressedIncrement");
    }

    IEnumerator PressedIncrement() {
        // 처음 누르면 함수을 한번 실행시킨다.
        _Touched_Increment();

        // 그리고 firstDelay초를 대기하다 _Touched_Increment()함수를 호출한다.
        yield return new WaitForSeconds(firstDelay);

        // 버튼홀드를 계속하면 while문과 delay를 이용해서 계속해서 _Touched_Increment()함수를 호출한다.
        while(true) {
            // The arrow's collider is off at the limit, so a held button stops changing the level
            // there while the loop keeps waiting.
            if(RightArrow.GetComponent<BoxCollider>().enabled) {
                _Touched_Increment();
            }
            yield return new WaitForSeconds(delay);
        }
    }

    public void PressDecrement() {
        StartCoroutine("PressedDecrement");
    }

    public void ReleaseDecrement() {
        StopCoroutine("PressedDecrement");
    }

    IEnumerator PressedDecrement() {
        // 처음 누르면 함수을 한번 실행시킨다.
        _Touched_Decrement();

        // 그다음 firstDelay 초동안 딜레이를 준다.
        yield return new WaitForSeconds(firstDelay);

        // 버튼홀드를 계속하면 while문과 delay를 이용해서 계속해서 _Touched_Decrement()함수를 호출한다.
        while(true) {
            if(LeftArrow.GetComponent<BoxCollider>().enabled) {
                _Touched_Decrement();
            }
            yield return new WaitForSeconds(delay);
        }
    }


    void _Touched_Increment() {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        UpgradeLevelModifer = UpgradeLevelModifer + 1;
        NextStatusCalculator();
        ChangeButtonActive();
    }

    void _Touched_Decrement() {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        UpgradeLevelModifer = UpgradeLevelModifer - 1;
        NextStatusCalculator();
        ChangeButtonActive();

    }

    void ChangeButtonActive() {
        Color32 greyColor = new Color32(123, 123, 123, 255);
        Color32 normalcolor = new Color32(255, 255, 255, 255);
        
        // The right arrow turns off once the target reaches MaxLevel and the left arrow at current
        // level + 1, which keeps arrow changes inside that range.
        if(UpgradeLevelModifer >= Data.MaxLevel) {
            RightArrow.GetComponent<BoxCollider>().enabled = false;
            RightArrow.GetComponent<UITexture>().color = greyColor;
        }
        else {
            RightArrow.GetComponent<BoxCollider>().enabled = true;
            RightArrow.GetComponent<UITexture>().color = normalcolor;
        }


        if(UpgradeLevelModifer <= Data.CurrentCharacterLevel + 1) {
            LeftArrow.GetComponent<BoxCollider>().enabled = false;
            LeftArrow.GetComponent<UITexture>().color = greyColor;
        }
        else {
            LeftArrow.GetComponent<BoxCollider>().enabled = true;
            LeftArrow.GetComponent<UITexture>().color = normalcolor;
        }


        // 가진 골드보다 비용이 크면 레벨업 버튼 비활성화
        if(Data.CurrentGold < AccumulatedUpgradeCost) {
            NeedsGold.GetComponent<UILabel>().color = Color.red;
            LevelUpButton.GetComponent<UITexture>().shader = grayShader;
            LevelUpButton.GetComponent<BoxCollider>().enabled = false;
        }
        else {
            LevelUpButton.GetComponent<BoxCollider>().enabled = true;
            LevelUpButton.GetComponent<UITexture>().shader = normalShader;
            NeedsGold.GetComponent<UILabel>().color = new Color32(0, 0, 0, 255);
        }

    }

    // 정보 계산 메서드
    void NextStatusCalculator() {
        NextLevel.text = "Lv. " + UpgradeLevelModifer.ToString();
        // The table index is the level gain: at level 5 with target 8 it reads index 3, and the
        // cost sums indices 1 to 3.
        ExpectedHP.text = Data.UpgradeTable[(UpgradeLevelModifer - Data.CurrentCharacterLevel)].HP.ToString();
        ExpectedAttack.text = Data.UpgradeTable[(UpgradeLevelModifer - Data.CurrentCharacterLevel)].Attack.ToString();

        // 비용계산
        int AccumulatedCost = 0;
        for(int i = 0; i < UpgradeLevelModifer - Data.CurrentCharacterLevel; i++) {
            AccumulatedCost = AccumulatedCost + Data.UpgradeTable[i + 1].UpgradeCost;
        }

        NeedsGold.text = AccumulatedCost.ToString();
        AccumulatedUpgradeCost = AccumulatedCost;
    
    }

    void OnDisable() {
        // Each PrintLabels spawns a new character into motionContainer, so the current one is
        // removed here.
        if(this.characterAnim) { Destroy(this.characterAnim.gameObject); }
        if(_DataIsManipulated) {
            base.transform.root.BroadcastMessage(MessageID.HeroManagement.RequestHeroListData.ToString());
        }
    }

    /// <summary>
    /// Destroys the popup root found in Start.
    /// </summary>
    void CloseTweenEnd() {
        Destroy(popup);
    }
} // end of class
