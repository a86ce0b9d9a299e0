/*
 * Plays the button sound, then loads the "HeroListManagement" scene through the shared scene
 * manager.
 */
using UnityEngine;

public class CardlistButton : MonoBehaviour
{
    public void GoToCardManagement()
    {
        // playsound
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        Singleton<SceneManager>.Instance.LoadScene("HeroListManagement");
    }
}
