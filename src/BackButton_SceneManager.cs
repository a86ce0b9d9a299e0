/*
 * Two button handlers: each plays the standard button sound, then either steps back one page or
 * loads the Lobby scene through the shared SceneManager.
 */
using UnityEngine;
using DG.Tweening;

public class BackButton_SceneManager : MonoBehaviour
{
    public void Touched_Back()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        Singleton<SceneManager>.Instance.GoBackPage();
    }

    public void GoToLobby()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        Singleton<SceneManager>.Instance.LoadScene("Lobby");
    }
}
