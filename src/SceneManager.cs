/*
 * Keeps a stack of additively loaded scene objects under one root, with the last entry as the
 * current scene, and decides which menus, popups and loading panel show around it. LoadScene
 * refuses while a load runs. A coroutine then shows an optional loading panel, loads the scene,
 * hides or destroys older scenes, pushes the new one and runs the menu check and the caller's
 * callback. GoBack pops the stack. Tutorial progress is stored as 0 or 1 PlayerPrefs ints keyed by
 * index name, and Initialize and the Menus setter must run before the first LoadScene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

public class SceneManager : Singleton<SceneManager>
{
    public delegate void LoadedScene();   

    /// <summary>
    /// Parent of every loaded scene and of the tutorial dialogue.
    /// </summary>
    GameObject _sceneRoot;
    GameObject _menus;
    BottomMenuTextureSelector _menuTextureChanger;
    GameObject _tutorialDialogue;

    /// <summary>
    /// Most recently started tutorial step; set to None once no main step is left.
    /// </summary>
    TutorialManager.Index _currentTutorialIndex;
    /// <summary>
    /// True while no load is running. LoadScene clears it and CreateScene sets it again at its end,
    /// so loads requested in between are dropped.
    /// </summary>
    bool _sceneChanged = true;
    /// <summary>
    /// Scene stack: the last entry is current, and earlier ones stay hidden behind overlay scenes.
    /// </summary>
    List<GameObject> _sceneList = new List<GameObject>(); 
    /// <summary>
    /// Scenes kept by name for reuse; CreateScene looks here before loading.
    /// </summary>
    Dictionary<string, GameObject> _scenePool = new Dictionary<string, GameObject>(); 
    
    GameObject _loadingPanel;
    
    LoadedScene _loadedSceneDelegate;

    /// <summary>
    /// Suffix counter that gives each PlayerProfile scene a distinct object name.
    /// </summary>
    int playerProfileNumber = 0;
    
    public TutorialManager.Index CurrentTutorialIndex
    {
        get
        {
            return _currentTutorialIndex;
        }
    }
    
    public GameObject CurrentScene
    {
        get
        {
            GameObject obj = null;

            if (0 < _sceneList.Count)
            {
                obj = _sceneList[_sceneList.Count - 1];
            }

            return obj;
        }
    }

    public string CurrentSceneName
    {
        get
        {
            string sceneName = string.Empty;

            if (null != CurrentScene)
            {
                sceneName = CurrentScene.name;
            }

            return sceneName;
        }
    }

    /// <summary>
    /// Must be set before any LoadScene, which calls the texture selector taken from this object.
    /// </summary>
    public GameObject Menus
    {
        set
        {
            _menus = value;
            _menuTextureChanger = _menus.GetComponent<BottomMenuTextureSelector>();
        }
    }

	/// <summary>
	/// GameObject.Find returns only active objects, so the loading panel is found while still
	/// active and hidden afterwards.
	/// </summary>
	public void Initialize() 
    {
        _sceneRoot = GameObject.Find("SceneRoot");

        _loadingPanel = GameObject.Find("LoadingPanel");
        _loadingPanel.SetActive(false);
	}


	void Update () 
    {
        // Escape first closes the front popup. Only when none was open does it offer to quit on
        // Login, or send EscapeScene to the current scene, which needs no receiver.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            switch (CurrentSceneName)
            {
                case "Login":
                    if (!Singleton<PopupManager>.Instance.CloseFrontPopup())
                    {
                        Singleton<PopupManager>.Instance.ShowPopupApplicationQuit();
                    }
                    break;

               default :
                    if (!Singleton<PopupManager>.Instance.CloseFrontPopup())
                    {
                        CurrentScene.transform.BroadcastMessage(MessageID.SceneMsg.EscapeScene.ToString(), SendMessageOptions.DontRequireReceiver);
                    }
                 break;
            }         
        }
	}

    void PopupQuit(bool yes)
    {
        if (yes)
        {
            Application.Quit();
        }
    }

	/// <summary>
	/// Menus show for every scene outside the listed ones, then are hidden again during the three
	/// main tutorial steps whatever the scene.
	/// </summary>
	public void MenuActivator()
    {
        switch (CurrentSceneName)
        {
            case "JalvedorLogo":
            case "Login":
            case "Dialogue":
            case "Loading":
            case "Stage":
                _menus.SetActive(false);
                break;
            default:
                _menus.SetActive(true);
                break;
        }

        switch (_currentTutorialIndex)
        {
            case TutorialManager.Index.Tutorial_Main_1:
            case TutorialManager.Index.Tutorial_Main_2:
            case TutorialManager.Index.Tutorial_Main_3:
                _menus.SetActive(false);
                break;
        }
	}

	/// <summary>
	/// Returns at once while a load runs. Unless forceChange is set, it also returns when an active
	/// scene of that name is already on the stack, so a repeated request does not reload it.
	/// </summary>
	public void LoadScene(string sceneName, LoadedScene loadedScene = null, bool forceChange = false)
    {
        if (false == _sceneChanged)
        {
            return;
        }

        if (false == forceChange)
        {
            for (int i = 0; i < _sceneList.Count; ++i)
            {
                if (_sceneList[i].name == sceneName
                    && _sceneList[i].activeSelf)
                {
                    return;
                }
            }
        }

        _sceneChanged = false;

        Singleton<PopupManager>.Instance.DestroyAllToast();

        _loadedSceneDelegate = loadedScene;
        Singleton<DebugManager>.Instance.Begin(DebugManager.Index.Scene);
        
        _menuTextureChanger.ChangeMenuTexture(sceneName);

        // The loading animation is skipped for the logo, Loading and Stage scenes, except that
        // going from Dialogue to Stage shows it.
        bool loadingScreenAnime = true;

        switch (sceneName)
        {
            case "JalvedorLogo":
            case "Loading":
            case "Stage":
                loadingScreenAnime = false;
                break;
        }

        switch (CurrentSceneName)
        {
            case "Dialogue":
                if ("Stage" == sceneName)
                {
                    loadingScreenAnime = true;
                }
                break;
        }

        // Resets the time scale so a paused or sped-up scene does not pass that speed to the next
        // one.
        Time.timeScale = 1.0f;
        StartCoroutine(CreateScene(sceneName, loadingScreenAnime, forceChange));

        if ("Login" == sceneName || "JalvedorLogo" == sceneName)
        {
            RemoveTutorialDialogue();
        }
    }

    /// <summary>
    /// Loads the scene unless it is pooled. When asked, it first shows the loading panel and waits
    /// the seconds that panel returns. It then changes the stack before pushing the new scene.
    /// </summary>
    IEnumerator CreateScene(string loadSceneName, bool loadingScreenAnimation, bool forceChange)
    {
        GameObject loadScene = null;
        loadScene = GetSceneFromPool(loadSceneName);

        if (null == loadScene)
        {
            float wait = 0.0f;

            if (loadingScreenAnimation)
            {
                _loadingPanel.SetActive(true);
                wait = _loadingPanel.GetComponent<SceneLoading>().StartLoading();
            }

            if (0.0f < wait)
            {
                yield return new WaitForSeconds(wait);
            }

            AsyncOperation sceneLoadingAsync = Application.LoadLevelAdditiveAsync(loadSceneName);
            yield return sceneLoadingAsync;
        }

        // Overlay scenes only hide the current scene, so GoBack can show it again. Stage destroys
        // every scene, pooled ones too, and empties the pool. Any other scene destroys unpooled
        // scenes and hides pooled ones.
        switch (loadSceneName)
        {
            case "Dialogue":
            case "MysterySpring":
            case "PresentWindow":
            case "HeroListManagement":
            case "HeroDetailView":
            case "Hero_runeEquip":
            case "MonsterDetailView":
            case "HeroAlbumDetailView":
            case "PetAlbumDetailView":
            case "PlayerProfile":
            case "ReplayStory":
            case "ChatRoom":
                if (null != CurrentScene)
                {
                    CurrentScene.SetActive(false);
                }
                break;
            case "Stage":
                RemoveAllScene(true);
                break;
            default:
                RemoveAllScene();
                break;
        }

        Singleton<DebugManager>.Instance.End(DebugManager.Index.Scene, "AddScene:" + loadSceneName);

        // Waits one frame so the loaded objects exist and the scenes destroyed above are gone
        // before the lookup.
        yield return null;
        
        if (null == loadScene)
        {
            // The loaded scene needs an active root object named exactly like the scene; it is
            // moved under the scene root at unit scale.
            loadScene = GameObject.Find(loadSceneName);
            loadScene.transform.parent = _sceneRoot.transform;
            loadScene.transform.localScale = Vector3.one;

            bool pool = false;

            AddScene(loadScene, pool);
        }
        else
        {
            loadScene.SetActive(true);
            AddScene(loadScene);
        }

        // Renaming lets another PlayerProfile be pushed on top: Find and LoadScene's name check
        // then see only the new, unrenamed one. The first becomes PlayerProfile0, the next
        // PlayerProfile1.
        switch (loadSceneName)
        {
            case "PlayerProfile":
                loadScene.name = "PlayerProfile" + playerProfileNumber;
                playerProfileNumber++;
                break;
        }

        if (loadingScreenAnimation)
        {
            _loadingPanel.GetComponent<SceneLoading>().EndLoading();
        }

        // Runs after the push so the menu rules and the callback see the new scene as current.
        MenuActivator();

        if (null != _loadedSceneDelegate)
        {
            _loadedSceneDelegate();            
        }

        // Loads are accepted again only from here, so a LoadScene called inside the callback above
        // is dropped.
        _sceneChanged = true;



        // The appraisal popup is offered on every scene except the listed ones.
        switch (CurrentSceneName)
        {
            case "Loading":
            case "Stage":
            case "Tutorial3":
            case "Start":
            case "Dialogue":
            case "JalvedorLogo":
            case "Login":
                break;
            default:
                Singleton<PopupManager>.Instance.ShowAppraisalPopup();
                break;
        }

        // Sends one step log per recognised scene; other scenes send none.
        switch (CurrentSceneName)
        {
            case "Lobby":
                Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.Home);
                break;
            case "Worldmap":
                Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.Battle);
                break;
            case "Guild":
                Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.Guild);
                break;
            case "ScoutScene":
                Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.Hire);
                break;
            case "HeroListManagement":
                Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.Heroes);
                break;
            case "MonsterManagement":
                Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.Pets);
                break;
            case "RuneManagement":
                Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.RuneList);
                break;
            case "ItemList":
                Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.ItemList);
                break;
            case "HeroAlbum":
                Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.HeroAlbum);
                break;
            case "PetAlbum":
                Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.PetAlbum);
                break;
            case "GemStore":
                Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.GemStore);
                break;
            case "MedalShop":
                Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.Medal);
                break;
            case "ReplayStory":
                Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.Story);
                break;
            case "PlayerProfile":
                Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.Profile);
                break;
            case "ChatRoom":
                Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.ChatRoom);
                break;
        }

        // Unloads unused assets a frame later, after the destroyed scenes are gone.
        yield return null;

        Resources.UnloadUnusedAssets();
    }
        
    

    public void GoBackPage()
    {
        StartCoroutine(GoBack());
    }

    /// <summary>
    /// Does nothing with one scene or none. Otherwise it destroys and pops the top scene, waits a
    /// frame for the destroy, then shows and re-themes the scene below.
    /// </summary>
    IEnumerator GoBack()
    {
        Singleton<PopupManager>.Instance.DestroyAllToast();
        
        if (_sceneList.Count > 1)
        {
            Destroy(CurrentScene);
            _sceneList.RemoveAt(_sceneList.Count-1) ;
            yield return null;            
            CurrentScene.SetActive(true);            
            _menuTextureChanger.ChangeMenuTexture(CurrentSceneName);
            MenuActivator();
        }
        
        
    }

    /// <summary>
    /// Returns the first main step whose flag is 0, or None when all three are 1: Main_1 done and
    /// Main_2 not gives Main_2. The loop needs the three main indexes to be consecutive.
    /// </summary>
    public TutorialManager.Index GetLastMainTutorialIndex()
    {
        TutorialManager.Index index = TutorialManager.Index.None;

        for (TutorialManager.Index i = TutorialManager.Index.Tutorial_Main_1; i <= TutorialManager.Index.Tutorial_Main_3; ++i)
        {
            if (0 == PlayerPrefs.GetInt(i.ToString(), 0))
            {
                index = i;
                break;
            }
        }

        return index;
    }

    public bool IsPlayedTutorial(TutorialManager.Index index)
    {
        return (1 == PlayerPrefs.GetInt(index.ToString(), 0));
    }

    /// <summary>
    /// Starts a step only when its flag is 0 and returns true; a played step removes any tutorial
    /// dialogue and returns false. Main steps load their own scenes, Sub_4 steps show the dialogue
    /// overlay, and other indexes are only recorded.
    /// </summary>
    public bool StartTutorial(TutorialManager.Index index)
    {
        if (0 == PlayerPrefs.GetInt(index.ToString(), 0))
        {
            _currentTutorialIndex = index;

            switch (index)
            {
                case TutorialManager.Index.Tutorial_Main_1:
                    PlayerPrefs.SetInt(StringConst.CurrentQuest, 1);
                    LoadScene("Dialogue");
                    break;
                
                case TutorialManager.Index.Tutorial_Main_2:
                    StageInfoManager.Instance.CurrentStageType = StageInfoManager.StageType.Tutorial_1;
                    LoadScene("Loading");
                    break;

                case TutorialManager.Index.Tutorial_Main_3:
                    LoadScene("Tutorial3");
                    break;

				case TutorialManager.Index.Tutorial_Sub_4_0:
				case TutorialManager.Index.Tutorial_Sub_4_1:
				case TutorialManager.Index.Tutorial_Sub_4_2:
				case TutorialManager.Index.Tutorial_Sub_4_3:
				case TutorialManager.Index.Tutorial_Sub_4_4:
				case TutorialManager.Index.Tutorial_Sub_4_5:
				case TutorialManager.Index.Tutorial_Sub_4_6:
				case TutorialManager.Index.Tutorial_Sub_4_7:
				case TutorialManager.Index.Tutorial_Sub_4_8:
				case TutorialManager.Index.Tutorial_Sub_4_9:
				case TutorialManager.Index.Tutorial_Sub_4_10:
				case TutorialManager.Index.Tutorial_Sub_4_11_1:
				case TutorialManager.Index.Tutorial_Sub_4_11_2:
				case TutorialManager.Index.Tutorial_Sub_4_11_3:
					StartCurrentTutorialDialogue();
					break;
            }
        }
        else
        {
            RemoveTutorialDialogue();
            return false;
        }

        return true;
    }

    GameObject GetSceneFromPool(string name)
    {
        GameObject obj = null;
        _scenePool.TryGetValue(name, out obj);
        return obj;
    }

    /// <summary>
    /// A scene already on the stack is not added again. With pool set, the scene is also kept by
    /// name, and the first scene stored under a name stays.
    /// </summary>
    void AddScene(GameObject sceneObject, bool pool = false)
    {
        for (int i = 0; i < _sceneList.Count; ++i)
        {
            if (_sceneList[i].Equals(sceneObject))
            {
                return;
            }
        }

        _sceneList.Add(sceneObject);

        if (pool)
        {
            if (false == _scenePool.ContainsKey(sceneObject.name))
            {
                _scenePool.Add(sceneObject.name, sceneObject);
            }
        }
    }

    void RemoveScene(GameObject sceneObject)
    {
        if (null == sceneObject)
        {
            return;
        }

        Destroy(sceneObject);
        _sceneList.Remove(sceneObject);
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the list is cleared at once and the objects
    /// vanish later.
    /// </summary>
    void RemoveAllScene(bool pool = false)
    {
        for (int i = 0; i < _sceneList.Count; ++i)
        {
            if (false == _scenePool.ContainsKey(_sceneList[i].name))
            {
                Destroy(_sceneList[i]);
            }
        }

        _sceneList.Clear();

        if (pool)
        {
            foreach (KeyValuePair<string, GameObject> pair in _scenePool)
            {
                if (null != pair.Value)
                {
                    Destroy(pair.Value);
                }
            }

            _scenePool.Clear();
        }
        else
        {
            foreach (KeyValuePair<string, GameObject> pair in _scenePool)
            {
                pair.Value.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Marks the current step played before the lookup, so it is not found again. When no step is
    /// left, the index becomes None and false is returned.
    /// </summary>
    public bool StartNextMainTutorial()
    {
        ClearedCurrentTutorial();
        TutorialManager.Index index = GetLastMainTutorialIndex();

        if (TutorialManager.Index.None == index)
        {
            _currentTutorialIndex = index;
            return false;
        }
        else
        {
            StartTutorial(index);
        }

        return true;
    }

    /// <summary>
    /// Main_1 starts by loading the Dialogue scene and gets no overlay here.
    /// </summary>
    public void StartCurrentTutorialDialogue()
    {
        TutorialManager.Index index = _currentTutorialIndex;
        switch (index)
        {
            case TutorialManager.Index.Tutorial_Main_1:
                break;
            default:
                {
                    CreateTutorialDialogue();
                    _tutorialDialogue.BroadcastMessage(MessageID.TutorialSceneMsg.StartTutorial.ToString(), _currentTutorialIndex);
                    _tutorialDialogue.BroadcastMessage(MessageID.TutorialSceneMsg.SetEnableDefaultCollider.ToString(), true);
                }
                break;
        }
    }

    public void ClearedCurrentTutorial()
    {
        if (TutorialManager.Index.None != _currentTutorialIndex)
        {
            PlayerPrefs.SetInt(_currentTutorialIndex.ToString(), 1);
        }
    }

    public void ClearTutorial(TutorialManager.Index index)
    {
        PlayerPrefs.SetInt(index.ToString(), 1);
    }

    public void ResetTutorial(TutorialManager.Index index)
    {
        PlayerPrefs.SetInt(index.ToString(), 0);
    }

    /// <summary>
    /// The old dialogue is removed first, so a new one is always built and at most one exists.
    /// </summary>
    void CreateTutorialDialogue()
    {
        RemoveTutorialDialogue();

        if (null == _tutorialDialogue)
        {
            _tutorialDialogue = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.UI_Prefab, ResourceManager.UI_Prefab.TutorialDialogue.ToString());
            _tutorialDialogue.transform.parent = _sceneRoot.transform;
            _tutorialDialogue.transform.localScale = Vector3.one;
        }
    }

    public void RemoveTutorialDialogue()
    {
        if (null != _tutorialDialogue)
        {
            // DestroyImmediate removes it in the same frame, so a dialogue created right after
            // never exists alongside the old one.
            DestroyImmediate(_tutorialDialogue);
            _tutorialDialogue = null;
        }
    }

    public void SetActiveTutorialDialog(bool active)
    {
        if (null != _tutorialDialogue)
        {
            _tutorialDialogue.SetActive(active);
        }
    }

    /// <summary>
    /// Matches any name containing PlayerProfile, so renamed copies are caught. It loops over a
    /// copy because entries are removed meanwhile, and shows the new top scene if anything was
    /// removed.
    /// </summary>
    public void RemoveAllPlayerProfile()
    {
        bool removed = false;
        List<GameObject> removeList = new List<GameObject>(_sceneList);

        for(int i = 0; i < removeList.Count; ++ i)
        {
            if(0 <= removeList[i].name.IndexOf("PlayerProfile"))
            {
                _sceneList.Remove(removeList[i].gameObject);
                DestroyImmediate(removeList[i].gameObject);
                removed = true;
            }
        }

        if(true == removed &&         
            0 < _sceneList.Count)
        {
            _sceneList[_sceneList.Count - 1].SetActive(true);
        }
    }
}
