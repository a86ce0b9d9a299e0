/*
 * Plays the standard button sound through the SoundManager singleton, on click or when
 * PlayButtonSound is called directly.
 */
using UnityEngine;

public class ButtonSoundPlay1Time : MonoBehaviour {

    public void PlayButtonSound()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
    }

    void OnClick()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
    }
}
