/*
 * Drives scripted tutorial steps across the stage, world map and lobby scenes. It first loads the
 * dialogue for a tutorial index. It then reacts to numbered function types passed to
 * FunctionTypeCatcher by pausing or resuming the stage characters, hiding the chat box and
 * enabling one highlighted collider from TutorialColliders. Presses, drags and clicks on those
 * colliders come back through PressCollider, ReleaseCollider and ClickCollider, which perform the
 * real game action and call NextFunction to broadcast Touched_Normal and move the dialogue on.
 * Most communication with the rest of the scene is by BroadcastMessage from the root transform, so
 * receivers are found by method name. When the dialogue ends, the current index decides whether
 * the next main tutorial starts, the lobby loads or the tutorial is marked cleared.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class TutorialManager : MonoBehaviour {
    /// <summary>
    /// Tutorial ids. The member name is also the key passed to CSVtoList when the dialogue is
    /// loaded, so renaming a member changes which data is loaded.
    /// </summary>
    public enum Index {
        None = 0,

        Tutorial_Main_1 = 1,
        Tutorial_Main_2 = 2,
        Tutorial_Main_3 = 3,

        Tutorial_Sub_4_0 = 4,
        Tutorial_Sub_4_1,
        Tutorial_Sub_4_2,
        Tutorial_Sub_4_3,
        Tutorial_Sub_4_4,
        Tutorial_Sub_4_5,
        Tutorial_Sub_4_6,
        Tutorial_Sub_4_7,
        Tutorial_Sub_4_8,
        Tutorial_Sub_4_9,
        Tutorial_Sub_4_10,
        Tutorial_Sub_4_11_1,
        Tutorial_Sub_4_11_2,
        Tutorial_Sub_4_11_3,
    }
    /// <summary>
    /// FunctionTypeCatcher ignores every call while this object is inactive in the hierarchy.
    /// </summary>
    public GameObject TouchCollider;
    public GameObject CenterAnchor;
    /// <summary>
    /// ChatBoxToggle moves the chatbox and CenterAnchor together and switches RenderTextureCam with
    /// them.
    /// </summary>
    public GameObject chatbox;
    public GameObject RenderTextureCam;
    public GameObject DefaultCollider;
    public GameObject DefaultCollider_Empty;
    public GameObject SkipButton;
    public DialogueManager DialogueManager;

    /// <summary>
    /// Indexed directly by function type number, so the array must have more entries than the
    /// largest type used; for example, type 53 needs at least 54 entries. The last entry doubles as
    /// the black screen in BlackScreenOnOff, so TutorialColliderSetFalse hides it too.
    /// </summary>
    public GameObject[] TutorialColliders;
    public GameObject BottomMenus;

    /// <summary>
    /// Set after the first dialogue load, so a later start on the same instance does not load or
    /// broadcast dialogue data again.
    /// </summary>
    private bool isLoadedCSV = false;
    private bool _isLodingScene = false;

    /// <summary>
    /// Holds the pointer position saved by PressCollider until ReleaseCollider replaces it with the
    /// release-minus-press delta.
    /// </summary>
    private Vector3 _dragDir;

    /// <summary>
    /// Cached in StartTutorialCoroutine only for Tutorial_Main_2 and Tutorial_Sub_4_2 and null
    /// otherwise, so the handlers that use these fields without a null check only work in those two
    /// tutorials.
    /// </summary>
    private SlotButton[] tutorial_SlotButton;
    private MonsterSlotButton[] tutorial_MonsterSlotButtonList;
    private CardAndSkillButton tutorial_CardAanSkillButton;

    private CharacterManager_Tutorial_1 tutorial1_CharacterManager;
    private CharacterManager_Tutorial_2 tutorial2_CharacterManager;
    private WaveManager_Tutorial_2 tutorial2_WaveManager;

    /// <summary>
    /// Root of the sub scene most recently loaded by LoadLevel; it is destroyed when the next one
    /// arrives.
    /// </summary>
    private GameObject _currentSubScene = null;

    private Index _currentIndex = Index.None;
    /// <summary>
    /// _skip latches after the first skip that ends the dialogue, and _dialogueSceneEnd makes the
    /// end-of-dialogue work run at most once per instance.
    /// </summary>
    private bool _skip = false;
    private bool _dialogueSceneEnd = false;

    /// <summary>
    /// Lets NextFunctionTimer collapse overlapping runs into one.
    /// </summary>
    private bool _functionIsReady = true;

    void Awake() {
    }
    
    private void StartTutorial(Index index) {
        // Index.None is ignored. Otherwise the index is kept for skip and end handling, and the
        // skip-press flag is cleared before loading starts.
        if(Index.None == index) {
            return;
        }

        _currentIndex = index;
        DialogueManager.IsPressSkip = false;
        StartCoroutine(StartTutorialCoroutine(index));
    }

    private IEnumerator StartTutorialCoroutine(Index index) {
        switch(index) {
            case Index.Tutorial_Sub_4_11_1:
            case Index.Tutorial_Sub_4_11_2:
            case Index.Tutorial_Sub_4_11_3:
                // The 4_11 sub tutorials start with this panel invisible; function types 51 to 53
                // set alpha back to 1.
                GetComponent<UIPanel>().alpha = 0;
                break;
        }
        // Waits one frame before looking up scene objects by name.
        yield return null;
        if(isLoadedCSV == false) {
            DialogueData data = GameObject.Find("TutorialDataReceiver").GetComponent<TutorialDataReceiver>().CSVtoList((index).ToString());
            data.startLine = 0;
            transform.root.BroadcastMessage("DialogueDataIs", data);
            isLoadedCSV = true;
        }

        switch(index) {
            case Index.Tutorial_Main_2:
                tutorial1_CharacterManager = GameObject.Find("StageManagers").GetComponent<CharacterManager_Tutorial_1>();
                tutorial_SlotButton = GameObject.Find("CardSlots").GetComponent<SlotButtons>().SlotButtonList;
                tutorial_MonsterSlotButtonList = GameObject.Find("MonsterSlots").GetComponent<MonsterSlots>().MonsterSlotButtonList;
                tutorial_CardAanSkillButton = GameObject.Find("CardSkillToggleButton").GetComponent<CardAndSkillButton>();

                break;
            case Index.Tutorial_Sub_4_2:
                tutorial2_CharacterManager = GameObject.Find("StageManagers").GetComponent<CharacterManager_Tutorial_2>();
                tutorial2_WaveManager = GameObject.Find("StageManagers").GetComponent<WaveManager_Tutorial_2>();
                tutorial_SlotButton = GameObject.Find("CardSlots").GetComponent<SlotButtons>().SlotButtonList;
                tutorial_MonsterSlotButtonList = GameObject.Find("MonsterSlots").GetComponent<MonsterSlots>().MonsterSlotButtonList;
                tutorial_CardAanSkillButton = GameObject.Find("CardSkillToggleButton").GetComponent<CardAndSkillButton>();
                                
                // The second tutorial starts with its characters stopped;
                // DialogueSceneEnd_Coroutine starts them again when the dialogue finishes.
                StopStageTime();
                break;
        }


    }

    private void SetEnableDefaultCollider(bool enable) {
        DefaultCollider.SetActive(enable);
    }

    private void SetEnableDefaultCollider_Empty(bool enable) {
        DefaultCollider_Empty.SetActive(enable);
    }

    void Update() {
    }

    public void TutorialColliderSetFalse() {
        // Deactivates every non-null entry that is active, then always shows the skip button.
        // Callers that want the skip button hidden must hide it afterwards.
        for(int i = 0; i < TutorialColliders.Length; i++) {
            if(TutorialColliders[i] != null) {
                if(TutorialColliders[i].activeInHierarchy == true) {
                    TutorialColliders[i].SetActive(false);
                }
            }
        }

        SkipButton.SetActive(true);
    }

    public bool TutorialSceneCheck() {
        return true;
    }

    public void NextFunctionInstant() {
        // Advances the dialogue without restoring the chat box or the default collider, unlike
        // NextFunction.
        TutorialColliderSetFalse();
        transform.root.BroadcastMessage("Touched_Normal");
    }

    public void NextFunction() {
        Debug.Log("--NextFunction()");
        // Restores the chat box and default collider before clearing the highlights and advancing.
        SetEnableDefaultCollider(true);
        ChatBoxToggle(true);
        TutorialColliderSetFalse();
        transform.root.BroadcastMessage("Touched_Normal");
    }

    public void NextFunction_Delay(float delay) {
        StartCoroutine(CoroutineNextFunction(delay));
    }

    IEnumerator CoroutineNextFunction(float delay) {
        yield return new WaitForSeconds(delay);
        NextFunction();
    }

    private IEnumerator NextFunctionTimer() {
        // While one run waits, a new start returns at once, so several triggers within the 0.03 s
        // wait advance the dialogue only once.
        if(_functionIsReady) {
            _functionIsReady = false;
            yield return new WaitForSeconds(0.03f);
            TutorialColliderSetFalse();
            transform.root.BroadcastMessage("Touched_Normal");
            _functionIsReady = true;
        }
    }

    //function type
    public void FunctionTypeCatcher(int type) {
        // ClickCollider and ReleaseCollider recognise colliders by the number in their name, so
        // the collider at TutorialColliders[type] is expected to carry that number in its name.
        if(TouchCollider.activeInHierarchy) {
            Debug.Log("function type is " + type);
            switch (type) {
                case 1:
                    // Hides the dialogue UI without highlighting a collider or advancing;
                    // NextFunction has to be called from elsewhere.
                    ChatBoxToggle(false);
                        SetEnableDefaultCollider(false);
                    SkipButton.SetActive(false);
                    break;
                case 6:
                case 7:
                case 8:
                case 9:
                case 10: //카드 사용하시오
                    // Card slot steps 6 to 10 pause the stage and disable the card/skill toggle
                    // while the slot collider is highlighted; type 13 turns the toggle back on.
                    tutorial_CardAanSkillButton.isEnable = false;

                    StopStageTime();
                    ChatBoxToggle(false);
                        SetEnableDefaultCollider(false);
                        TutorialColliders[type].SetActive(true);
                    SkipButton.SetActive(false);
                    break;
                case 11:
                    StartStageTime();
                    ChatBoxToggle(false);
                        SetEnableDefaultCollider(false);
                    SkipButton.SetActive(false);
                    break;
                case 12: //카드사용법 정지
                    StartStageTime();
                    ChatBoxToggle(false);
                        SetEnableDefaultCollider(false);
                        SetEnableDefaultCollider_Empty(true);
                        // ResponseStageTutorial_1Check answers CardAndMonsterStop by pausing and
                        // advancing; this case needs the Tutorial_Main_2 character manager.
                        this.tutorial1_CharacterManager.TutorialCheck = CharacterManager_Tutorial_1.Tutorial.CardAndMonsterStop;
                    SkipButton.SetActive(false);
                    break;
                case 13: //슬롯 버튼 누르기
                    tutorial_CardAanSkillButton.isEnable = true;
                    StopStageTime();
                    ChatBoxToggle(false);
                        SetEnableDefaultCollider(false);
                        TutorialColliders[type].SetActive(true);
                    SkipButton.SetActive(false);
                    break;
                case 19: //호감도 아이콘
                    // Advances immediately with no highlight.
                    NextFunction();
                    break;
                case 20: //        적이 다 죽기전에 멘트 출력       //tutorial_2
                case 21: //        적이 다 죽기전에 멘트 출력       //tutorial_2
                    // Hides the dialogue UI but leaves stage time and the skip button unchanged.
                    ChatBoxToggle(false);
                        SetEnableDefaultCollider(false);
                    break;
                case 14: //슬롯버튼
                case 15:
                case 16:
                case 17:
                case 18: //스킬버튼
                    TutorialColliders[type].SetActive(true);
                    SkipButton.SetActive(false);

                    ChatBoxToggle(false);
                        SetEnableDefaultCollider(false);
                        SetEnableDefaultCollider_Empty(false);
                    break;
                case 25: //월드맵 로비버튼
                case 26: //월드맵 스테이지버튼
                case 29: //스테이지 설명
                    ChatBoxToggle(false);
                        SetEnableDefaultCollider(false);
                        TutorialColliders[type].SetActive(true);
                    SkipButton.SetActive(false);
                    break;
                case 33: //카드슬롯 up
                case 34: //카드슬롯 down
                    StopStageTime();
                    ChatBoxToggle(false);
                        SetEnableDefaultCollider(false);
                        SetEnableDefaultCollider_Empty(false);
                        TutorialColliders[type].SetActive(true);
                    SkipButton.SetActive(false);
                    break;
                case 37: //튜토리얼 월드맵 //마지막
                    ChatBoxToggle(false);
                        SetEnableDefaultCollider(false);
                        SetEnableDefaultCollider_Empty(false);
                        TutorialColliders[type].SetActive(true);
                    SkipButton.SetActive(false);
                    // The final world map step highlights its collider and then advances on its
                    // own after 2 seconds.
                    NextFunction_Delay(2f);
                    break;
                case 51: //로비
                case 52: //길드 Button
                case 53: //길드 검색
                    // Restores the panel that the 4_11 tutorials started at alpha 0.
                    GetComponent<UIPanel>().alpha = 1;
                    ChatBoxToggle(false);
                        SetEnableDefaultCollider(false);
                        SetEnableDefaultCollider_Empty(false);
                        TutorialColliders[type].SetActive(true);
                    SkipButton.SetActive(false);
                    break;
                case 98:
                    StartStageTime();
                    ChatBoxToggle(false);
                        SetEnableDefaultCollider(false);
                        SetEnableDefaultCollider_Empty(false);
                        // Runs before the skip button is hidden, because TutorialColliderSetFalse
                        // shows it.
                        TutorialColliderSetFalse();
                    SkipButton.SetActive(false);
                    break;
                case 99:
                        // Pauses the stage, then advances with the chat box shown again.
                        StopStageTime();
                    NextFunction();
                    break;
                default:
                    ChatBoxToggle(false);
                        SetEnableDefaultCollider(false);
                        SetEnableDefaultCollider_Empty(false);
                        // Any other type highlights its collider and advances after 1.5 seconds
                        // without waiting for input. The type must still be a valid index into
                        // TutorialColliders.
                        TutorialColliders[type].SetActive(true);
                    SkipButton.SetActive(false);
                    NextFunction_Delay(1.5f);
                    break;
            }
        }
    }

    public void BottomMenusOnOff(bool OnOff) {
        // The menus are switched off only when they are currently active in the hierarchy.
        if(OnOff == true) {
            BottomMenus.SetActive(true);
        } else if(BottomMenus.activeInHierarchy == true) {
            BottomMenus.SetActive(false);
        }
    }

    public void BlackScreenOnOff(bool OnOff) {
        if(OnOff == true) {
            // Uses the last TutorialColliders entry as the black screen; an empty array throws
            // here.
            TutorialColliders[TutorialColliders.Length - 1].SetActive(true);
        } else {
            TutorialColliders[TutorialColliders.Length - 1].SetActive(false);
        }
    }

    public void ChatBoxToggle(bool onoff) {
        // Shows the chat UI by moving it to the origin and hides it by moving it 3000 units along
        // x instead of deactivating it. Nothing changes while _isLodingScene is true.
        if(_isLodingScene) {
            return;
        }

        if(onoff == true) {
            CenterAnchor.transform.localPosition = Vector3.zero;
            chatbox.transform.localPosition = Vector3.zero;
            RenderTextureCam.SetActive(true);
        } else {
            CenterAnchor.transform.localPosition = new Vector3(3000, 0, 0);
            chatbox.transform.localPosition = new Vector3(3000, 0, 0);
            if(RenderTextureCam.activeInHierarchy) {
                RenderTextureCam.SetActive(false);
            }
        }
    }

    public void SingletonClassDestroy() {
    }

    public void LoadLevelAdditive(string sceneName) {
        if(null != _currentSubScene) {
            // Renames the old root so that the GameObject.Find in LoadLevel picks up only the
            // newly loaded TutorialSubSceneRoot.
            _currentSubScene.name = "Previous_TutorialSubSceneRoot";
        }
        StartCoroutine(LoadLevel(sceneName));
    }

    public void ClickSkip() {
        if(_skip == false) {
            // Main_2, Main_3 and Sub_4_2 jump ahead through GoToFunction and keep _skip false, so
            // they can be skipped again. Other indices end the dialogue and latch _skip.
            switch(_currentIndex) {
                case Index.Tutorial_Main_2:
                case Index.Tutorial_Main_3:
                case Index.Tutorial_Sub_4_2:
                    transform.root.BroadcastMessage("GoToFunction");
                    break;
                default:
                    transform.root.BroadcastMessage(MessageID.DialogMsg.DialogueSceneEnd.ToString());
                    _skip = true;
                    break;
            }
        }
    }

    private void DialogueSceneEnd() {
        if(_dialogueSceneEnd == false) {
            StartCoroutine(DialogueSceneEnd_Coroutine());
            _dialogueSceneEnd = true;
        }
    }

    private IEnumerator DialogueSceneEnd_Coroutine() {
        yield return null;

        // The end work runs one frame after the dialogue end message.
        switch(_currentIndex) {
            // Main_1 and Main_2 chain straight into the next main tutorial.
            case Index.Tutorial_Main_1:
            case Index.Tutorial_Main_2:
                Singleton<SceneManager>.Instance.StartNextMainTutorial();
                break;
            case Index.Tutorial_Main_3:
                // When no further main tutorial starts, joins the user and guild chats, then goes
                // to the lobby.
                if(!Singleton<SceneManager>.Instance.StartNextMainTutorial()) {
                    LogManager.Instance.JoinChatRoom(LogManager.Instance.UserChatId);
                    LogManager.Instance.JoinGuildChat();

                    Singleton<SceneManager>.Instance.LoadScene("Lobby");
                }
                break;
            case Index.Tutorial_Sub_4_2:
                // Returns the second tutorial's managers to normal play and restarts the
                // characters that were paused at the start.
                this.tutorial2_CharacterManager.IsTutorial = false;
                this.tutorial2_WaveManager.IsTutorial = false;

                StartStageTime();

                Singleton<SceneManager>.Instance.ClearedCurrentTutorial();
                Singleton<SceneManager>.Instance.RemoveTutorialDialogue();
                
                StageInfoManager.Instance.CurrentStageType = StageInfoManager.StageType.Normal;
                //튜토리얼 종료 후 광고 시간체크
                PlayerPrefs.SetString("GamePlayTime", DateTime.Now.ToString());
                Debug.LogWarning("GamePlayTime : " + DateTime.Now.ToString());
                break;
            default:
                Singleton<SceneManager>.Instance.ClearedCurrentTutorial();
                Singleton<SceneManager>.Instance.RemoveTutorialDialogue();
                break;
        }
    }

    public void ReleaseCollider(GameObject colliderObject) {
        Debug.Log("ReleaseCollider !! " + colliderObject.name);

        bool checkFlag = false;
        // Turns the press position saved by PressCollider into the drag vector.
        _dragDir = Input.mousePosition - _dragDir;

        // A squared length over 2000 means a drag longer than about 44.7 pixels. For example, a 40
        // by 25 pixel drag gives 1600 + 625 = 2225 and counts.
        if(2000f < _dragDir.sqrMagnitude) {
            checkFlag = true;
        }
        // Collider 34 moves the slot with SlotMove(true) and advances at once. Collider 33 uses
        // SlotMove(false), resumes play and advances after 2 seconds. Short drags do nothing.
        if(0 <= colliderObject.name.IndexOf("34") && checkFlag) {
            tutorial_SlotButton[0].SlotMove(true);
            NextFunction();
        }else if(0 <= colliderObject.name.IndexOf("33") && checkFlag) {
            tutorial_SlotButton[0].SlotMove(false);
            
            StartStageTime();
            ChatBoxToggle(false);
            SetEnableDefaultCollider(false);
            SetEnableDefaultCollider_Empty(true);
            TutorialColliderSetFalse();
            SkipButton.SetActive(false);
            NextFunction_Delay(2f);
        }
    }

    public void PressCollider(GameObject colliderObject) {
        Debug.Log("PressCollider !! " + colliderObject.name);
        _dragDir = Input.mousePosition;
    }

    public void ClickCollider(GameObject colliderObject) {
        Debug.Log("ClickCollider !! " + colliderObject.name);
        // Matching is by a number inside the name, so two-digit numbers are checked before single
        // digits. Otherwise a name containing 16 would also match the check for 6 and click card
        // slot 1 instead of skill slot 3.
        if(0 <= colliderObject.name.IndexOf("53")) { //guild_search
            transform.root.BroadcastMessage("openGuildSearch");
            // Opening guild search also ends the dialogue through DialogueSceneEnd.
            DialogueSceneEnd();
            return;
        }
        if(0 <= colliderObject.name.IndexOf("52")) { //Guild Button
            Singleton<SceneManager>.Instance.ClearedCurrentTutorial();
            Singleton<SceneManager>.Instance.LoadScene("Guild");
            return;
        }
        if(0 <= colliderObject.name.IndexOf("51")) { //Hero Button
            Singleton<SceneManager>.Instance.ClearedCurrentTutorial();
            Singleton<SceneManager>.Instance.LoadScene("Lobby");
            return;
        }
        if(0 <= colliderObject.name.IndexOf("29")) { //Stage Start Button
            NextFunction();
            gameObject.SetActive(false);
            Singleton<SceneManager>.Instance.ClearedCurrentTutorial();
            transform.root.BroadcastMessage(MessageID.WorldmapMsg.StartStage.ToString());
            return;
        }
        if(0 <= colliderObject.name.IndexOf("26")) { //Stage Cell
            // Sets the local, area and stage indices all to 1, then asks for that stage's info.
            transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetLocalIndex.ToString(), 1);
            transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetAreaIndex.ToString(), 1);
            transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetStageIndex.ToString(), 1);
            transform.root.BroadcastMessage(MessageID.WorldmapMsg.RequestStageInfo.ToString());
            NextFunction();
            return;
        }
        if(0 <= colliderObject.name.IndexOf("25")) { //Local Map Cell
            // Sets the local index to 1 and requests its info.
            transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetLocalIndex.ToString(), 1);
            transform.root.BroadcastMessage(MessageID.WorldmapMsg.RequestLocalInfo.ToString());
            NextFunction();
            return;
        }
        if(0 <= colliderObject.name.IndexOf("18")) {//skill slot 5
            // Skill slot 5 resumes play and hides the dialogue UI without calling NextFunction,
            // then broadcasts SetDisableSkillSlow.
            tutorial_MonsterSlotButtonList[4].ClickCard_Tutorial();
            TutorialColliderSetFalse();

            StartStageTime();
            ChatBoxToggle(false);
                SetEnableDefaultCollider(false);
            SkipButton.SetActive(false);
                
                transform.root.BroadcastMessage(MessageID.TutorialSceneMsg.SetDisableSkillSlow.ToString());
            return;
        }
        if(0 <= colliderObject.name.IndexOf("17")) {//skill slot 4
            // Colliders 14 to 17 click skill slots at indices 0 to 3 (the name number minus 14)
            // and advance.
            tutorial_MonsterSlotButtonList[3].ClickCard_Tutorial();
            NextFunction();
            return;
        }
        if(0 <= colliderObject.name.IndexOf("16")) {//skill slot 3
            tutorial_MonsterSlotButtonList[2].ClickCard_Tutorial();
            NextFunction();
            return;
        }
        if(0 <= colliderObject.name.IndexOf("15")) {//skill slot 2
            tutorial_MonsterSlotButtonList[1].ClickCard_Tutorial();
            NextFunction();
            return;
        }
        if(0 <= colliderObject.name.IndexOf("14")) {//skill slot 1
            tutorial_MonsterSlotButtonList[0].ClickCard_Tutorial();
            NextFunction();
            return;
        }
        if(0 <= colliderObject.name.IndexOf("13")) { //toggle button
            // Switches between cards and skills, then advances.
            tutorial_CardAanSkillButton.CardAndSKillToggle();
            NextFunction();
            return;
        }
        if(0 <= colliderObject.name.IndexOf("10")) { //card slot 5
            tutorial_SlotButton[4].ClickCard();
            // In Sub_4_2, card slot 5 just resumes play and clears the highlight. Otherwise the
            // first tutorial's manager is set to CardStop and the tutorial monster is activated,
            // while DefaultCollider_Empty stays on until ResponseStageTutorial_1Check handles
            // CardStop.
            switch(_currentIndex) {
                case Index.Tutorial_Sub_4_2:
                    StartStageTime();
                    ChatBoxToggle(false);
                        SetEnableDefaultCollider(false);
                        SetEnableDefaultCollider_Empty(false);
                        TutorialColliderSetFalse();
                    SkipButton.SetActive(false);
                        break;
                default:
                    TutorialColliderSetFalse();

                    StartStageTime();

                    if(null != tutorial1_CharacterManager) {
                        this.tutorial1_CharacterManager.TutorialCheck = CharacterManager_Tutorial_1.Tutorial.CardStop;
                        transform.root.BroadcastMessage(MessageID.TutorialSceneMsg.ActiveTutorialMonster.ToString());
                    }
                    SetEnableDefaultCollider_Empty(true);
                    SkipButton.SetActive(false);
                    break;
            }
            return;
        }
        if(0 <= colliderObject.name.IndexOf("9")) { //card slot 4
            // Colliders 6 to 9 click card slots at indices 0 to 3 (the name number minus 6) and
            // advance.
            tutorial_SlotButton[3].ClickCard();
            NextFunction();
            return;
        }

        if(0 <= colliderObject.name.IndexOf("8")) { //card slot 3
            tutorial_SlotButton[2].ClickCard();
            NextFunction();
            return;
        }

        if(0 <= colliderObject.name.IndexOf("7")) { //card slot 2
            tutorial_SlotButton[1].ClickCard();
            NextFunction();
            return;
        }
        if(0 <= colliderObject.name.IndexOf("6")) { //card slot 1
            tutorial_SlotButton[0].ClickCard();
            NextFunction();
            return;
        }
    }

    private void ResponseStageTutorial_1Check(CharacterManager_Tutorial_1.Tutorial tutorialCheckType) {
        switch(tutorialCheckType) {
            case CharacterManager_Tutorial_1.Tutorial.CardStop:
                // Pauses, advances and removes the DefaultCollider_Empty that was turned on when
                // card slot 5 was used.
                StopStageTime();
                NextFunction();
                SetEnableDefaultCollider_Empty(false);
                break;
            case CharacterManager_Tutorial_1.Tutorial.CardAndMonsterStop: //1st Tutorial Monster Stop time
                // Leaves on the DefaultCollider_Empty that function type 12 turned on.
                StopStageTime();
                NextFunction();
                break;
        }
    }

    private void ResponseStageTutorial_2Check(CharacterManager_Tutorial_2.Tutorial tutorialCheckType) {
        switch(tutorialCheckType) {
            case CharacterManager_Tutorial_2.Tutorial.CardStop:
                StopStageTime();
                NextFunction();
                break;
        }
    }

    private IEnumerator LoadLevel(string sceneName) {
        // Loads the scene additively, keeping the current one loaded.
        AsyncOperation async = Application.LoadLevelAdditiveAsync(sceneName);
        yield return async;

        // If the new scene has no TutorialSubSceneRoot, the old root is still destroyed and
        // _currentSubScene becomes null.
        GameObject newSubScene = GameObject.Find("TutorialSubSceneRoot");
        if(null != newSubScene) {
            newSubScene.transform.parent = transform;
        }

        if(null != _currentSubScene) {
            Destroy(_currentSubScene);
        }

        _currentSubScene = newSubScene;
    }

    private void StartStageTime() {
        // Starts whichever tutorial character managers were cached; with none cached it does
        // nothing.
        if(null != tutorial1_CharacterManager) {
            tutorial1_CharacterManager.StartCharacters();
        }

        if(null != tutorial2_CharacterManager) {
            tutorial2_CharacterManager.StartCharacters();
        }
    }
    
    private void StopStageTime() {
        if(null != tutorial1_CharacterManager) {
            tutorial1_CharacterManager.StopCharacters();
        }

        if(null != tutorial2_CharacterManager) {
            tutorial2_CharacterManager.StopCharacters();
        }
    }
}
