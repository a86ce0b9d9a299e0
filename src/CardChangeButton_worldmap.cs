/*
 * On a change-card button press, plays a click sound, saves the party from the frame, sets the
 * world map's hero-list flag, then loads the hero list scene.
 */
using UnityEngine;

public class CardChangeButton_worldmap : MonoBehaviour {

    public GameObject PartyPageFrame;

    public void touched_changeCardButton()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        PartyPageFrame.GetComponent<SelectPopupPartyFrameScript>().SaveCurrentParty();

		WorldmapScene.HeroListView = true;

        Singleton<SceneManager>.Instance.LoadScene("HeroListManagement");
    }
}
