/*
 * Handles the bottom menu bar buttons. Each handler plays the button sound and acts only while the
 * current scene exists and is active in the hierarchy. It first broadcasts TouchedBottomMenuButton
 * with the target name through the current scene, with no receiver required, so scene scripts can
 * react before leaving. Home, Guild and Scout then load their scenes, Quest loads or reshows the
 * world map, Menu opens the bottom menu popup with a large settings banner, and Log opens the log
 * popup.
 */
using UnityEngine;

public class BottomMenuScript : MonoBehaviour
{
    LoadingGauge_Menus loadScript;
    AsyncOperation loadScene;

    // Use this for initialization
    void Start()
    {
        loadScript = GetComponent<LoadingGauge_Menus>();
    }

    public void Touched_Home(GameObject obj)
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        // If the current scene is missing or inactive, the tap does nothing beyond playing the
        // sound.
        if (Singleton<SceneManager>.Instance.CurrentScene != null && Singleton<SceneManager>.Instance.CurrentScene.activeInHierarchy)
        {
            Singleton<SceneManager>.Instance.CurrentScene.BroadcastMessage(MessageID.CommonMsg.TouchedBottomMenuButton.ToString(), "Lobby", SendMessageOptions.DontRequireReceiver);

            Singleton<SceneManager>.Instance.LoadScene("Lobby");
        }
    }

    public void Touched_Quest()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        if (Singleton<SceneManager>.Instance.CurrentScene != null && Singleton<SceneManager>.Instance.CurrentScene.activeInHierarchy)
        {

            // When the world map is already loaded, ShowWorldmap is broadcast instead of reloading
            // the scene.
            if (Singleton<SceneManager>.Instance.CurrentSceneName != "Worldmap")
            {
                Singleton<SceneManager>.Instance.CurrentScene.BroadcastMessage(MessageID.CommonMsg.TouchedBottomMenuButton.ToString(), "Worldmap", SendMessageOptions.DontRequireReceiver);
                // Set to false before this load; NormalStageFailedPopup sets it to true before its
                // own world map loads.
                WorldmapScene.StageView = false;
                Singleton<SceneManager>.Instance.LoadScene("Worldmap");
            }
            else
            {
                transform.root.BroadcastMessage("ShowWorldmap");
            }
        }

    }

    public void Touched_Guild()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        if (Singleton<SceneManager>.Instance.CurrentScene != null && Singleton<SceneManager>.Instance.CurrentScene.activeInHierarchy)
        {
            Singleton<SceneManager>.Instance.CurrentScene.BroadcastMessage(MessageID.CommonMsg.TouchedBottomMenuButton.ToString(), "Guild", SendMessageOptions.DontRequireReceiver);

            Singleton<SceneManager>.Instance.LoadScene("Guild");
        }
    }

    public void Touched_Scout()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        if (Singleton<SceneManager>.Instance.CurrentScene != null && Singleton<SceneManager>.Instance.CurrentScene.activeInHierarchy)
        {
            Singleton<SceneManager>.Instance.CurrentScene.BroadcastMessage(MessageID.CommonMsg.TouchedBottomMenuButton.ToString(), "ScoutScene", SendMessageOptions.DontRequireReceiver);

            Singleton<SceneManager>.Instance.LoadScene("ScoutScene");
        }
    }

    public void Touched_Menu(GameObject menuButton)
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        if (Singleton<SceneManager>.Instance.CurrentScene != null && Singleton<SceneManager>.Instance.CurrentScene.activeInHierarchy)
        {
            Singleton<SceneManager>.Instance.CurrentScene.BroadcastMessage(MessageID.CommonMsg.TouchedBottomMenuButton.ToString(), "Menu", SendMessageOptions.DontRequireReceiver);
            // 팝업을 켜주자
            Singleton<PopupManager>.Instance.ShowPopup(PopupManager.Popup.BottomMenu, transform);
            Singleton<BannerManager>.Instance.RequestBanner(BannerManager.BannerType.Setting_Big, transform.root);
        }
    }

    public void Touched_Log()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        if (Singleton<SceneManager>.Instance.CurrentScene != null && Singleton<SceneManager>.Instance.CurrentScene.activeInHierarchy)
        {
            Singleton<SceneManager>.Instance.CurrentScene.BroadcastMessage(MessageID.CommonMsg.TouchedBottomMenuButton.ToString(), "Log", SendMessageOptions.DontRequireReceiver);
            // Player profiles are removed before the log popup opens.
            Singleton<SceneManager>.Instance.RemoveAllPlayerProfile();
            Singleton<PopupManager>.Instance.ShowPopup(PopupManager.Popup.Log, null);
        }
    }
}
