/*
 * Plays the button sound, then asks the scene manager to go back a page.
 */
using UnityEngine;

public class PlayerProfileBackButton : MonoBehaviour
{
    public void ClickBack()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        Singleton<SceneManager>.Instance.GoBackPage();
    }
}
