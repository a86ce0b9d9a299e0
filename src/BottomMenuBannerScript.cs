/*
 * Shows one event banner image and acts on a tap according to the banner's type: open a web link,
 * change scene, or jump to the Lobby and then request a daily or event dungeon. Data is set only
 * through the two private setters, which Unity's SendMessage can reach by name. On enable, the
 * script checks whether the "UI Root" object carries LobbyManagement to record whether the Lobby
 * is the loaded scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class BottomMenuBannerScript : MonoBehaviour
{
    EventBannerData Data;
    public GameObject menuPanelRoot;

    private GameObject tempRoot;
    private LobbyManagement lobbyCS;
    private GameObject popupObj;
    private List<int> temporaryNeedsBpList;

    private bool _thisSceneIsLobby = false;

    void OnEnable()
    {
        tempRoot = null;
        tempRoot = GameObject.Find("UI Root");
        if(tempRoot != null)
        {
            lobbyCS = tempRoot.GetComponent<LobbyManagement>();
            if(lobbyCS != null)
            {
                _thisSceneIsLobby = true;
            }
            else
            {
                _thisSceneIsLobby = false;
            }
        }
        else
        {
            _thisSceneIsLobby = false;
        }
    }

    private void PrintBanner()
    {
        GetComponent<UITexture>().mainTexture = Data.ImageTexture;
    }
    
    /// <summary>
    /// Both setters store the data and apply its texture in the same way.
    /// </summary>
    private void SetMenuBanner( EventBannerData data)
    {
        Data = data;
        PrintBanner();
    }

    private void SetMenuBannerData(EventBannerData data)
    {
        Data = data;
        PrintBanner();      
    }

    void OnClick()
    {
        // Taps before any banner data has arrived do nothing, not even play the sound.
        if (Data != null)
        {
            Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
            switch(Data.BannerType)
            {
                case Type_EventBanner.ImageOnly:
                    break;
                case Type_EventBanner.WebLink:
                    Application.OpenURL(Data.URL);
                    break;
                case Type_EventBanner.SceneChange:
                    transform.root.BroadcastMessage("Hide_Menu");
                    // The reload is skipped when the target scene is already the current one.
                    if (Singleton<SceneManager>.Instance.CurrentSceneName != Data.TargetScene.ToString())
                        Singleton<SceneManager>.Instance.LoadScene(Data.TargetScene.ToString());
                    break;
                case Type_EventBanner.DailyDungeonLink:
                    Singleton<SceneManager>.Instance.LoadScene("Lobby", DailyDungeonCall);
                    break;
                case Type_EventBanner.EventDungeonLink:
                    Singleton<SceneManager>.Instance.LoadScene("Lobby", EventDungeonCall);
                    break;
            }
        }
    }

    void DailyDungeonCall()
    {
        transform.root.BroadcastMessage(MessageID.LobbyMsg.RequestDailyDungeon.ToString());
        menuPanelRoot.SendMessage("ClosePopup");
    }
    
    void EventDungeonCall()
    {
        // Passes the banner's EventDungeonID with the request. Data is read when this callback
        // runs, after the Lobby has loaded.
        transform.root.BroadcastMessage(MessageID.LobbyMsg.RequestEventDungeonStageData.ToString(), Data.EventDungeonID);
        menuPanelRoot.SendMessage("ClosePopup");
    }
}
