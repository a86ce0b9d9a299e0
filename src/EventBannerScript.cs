/*
 * Holds one event banner's data and number label and, on touch, acts by banner type. Image-only
 * does nothing and web links open a URL. Scene banners hide menus and load the target scene unless
 * it is already current. Dungeon banners broadcast request messages from the root, and the
 * appraisal type opens the appraisal popup. Touches before SetBannerData do nothing.
 */
using UnityEngine;

public class EventBannerScript : MonoBehaviour
{
    EventBannerData Data;
    public int bannerNumber;
    public UILabel numberText;

    public void SetBannerData(EventBannerData data)
    {
        Data = data;
    }

    public void SetNumber(int number)
    {
        numberText.text = number.ToString();
    }

    public void Touched_EventBanner()
    {
        if (Data != null)
        {
            // The sound plays for every banner type, image-only included.
            Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

            switch (Data.BannerType)
            {
                    
                case Type_EventBanner.ImageOnly:
                    break;

                case Type_EventBanner.WebLink:
                    Application.OpenURL(Data.URL);
                    break;

                case Type_EventBanner.SceneChange:
                    // Hide_Menu is broadcast from the root, so every object below it that defines
                    // that method receives it.
                    this.transform.root.BroadcastMessage("Hide_Menu");
                    // Scenes are compared by the string of the TargetScene value, so that value's
                    // name must equal the scene's name.
                    if(Singleton<SceneManager>.Instance.CurrentSceneName != Data.TargetScene.ToString()){
                        Singleton<SceneManager>.Instance.LoadScene(Data.TargetScene.ToString());
                    }
                    break;

                case Type_EventBanner.DailyDungeonLink:
                    this.transform.root.BroadcastMessage(MessageID.LobbyMsg.RequestDailyDungeon.ToString());
                    break;

                case Type_EventBanner.EventDungeonLink:
                    // The event dungeon id travels as the message argument.
                    this.transform.root.BroadcastMessage(MessageID.LobbyMsg.RequestEventDungeonStageData.ToString(), Data.EventDungeonID);
                    break;
                    
                case Type_EventBanner.GoogleAppraisal:
                    Singleton<PopupManager>.Instance.ShowAppraisalPopup(true);
                    break;
            }
        }
    }

    void LoadedScene()
    {
        // Hides menus under the root, the same broadcast the scene-change banner sends.
        this.transform.root.BroadcastMessage("Hide_Menu");
    }

}
