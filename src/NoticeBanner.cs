/*
 * Requests a settings banner image and, on click, acts on the banner's type: opening a link,
 * changing scene, or asking the lobby for a dungeon and closing the notice panel.
 */
using UnityEngine;

public class NoticeBanner : MonoBehaviour 
{
	EventBannerData _data;
    public GameObject NoticePanelRoot;
	void Start()
	{
		Singleton<BannerManager>.Instance.RequestBanner(BannerManager.BannerType.Setting_Big, this.transform);
	}
	
	private void SetMenuBanner(EventBannerData data)
	{
		// Until this has run, _data is null and clicks do nothing.
		_data = data;
		GetComponent<UITexture>().mainTexture = data.ImageTexture;
	}
	
	public void ClickBanner()
	{
		if(null != _data)
		{
			Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
			switch(_data.BannerType)
			{
			// Image-only banners just play the click sound.
			case Type_EventBanner.ImageOnly:
				
				break;
			case Type_EventBanner.WebLink:
				Application.OpenURL(_data.URL);
				break;
			case Type_EventBanner.SceneChange:
				transform.root.BroadcastMessage("Hide_Menu");
				// Skips the load when the target scene is already current; the menu is hidden
				// either way.
				if (Singleton<SceneManager>.Instance.CurrentSceneName != _data.TargetScene.ToString())
				{
					Singleton<SceneManager>.Instance.LoadScene(_data.TargetScene.ToString());
				}
				break;

            case Type_EventBanner.DailyDungeonLink:
            {
                transform.root.BroadcastMessage( MessageID.LobbyMsg.RequestDailyDungeon.ToString());
                NoticePanelRoot.SendMessage("ClosePopup");
            }
            break;
            case Type_EventBanner.EventDungeonLink:
            {
                transform.root.BroadcastMessage(MessageID.LobbyMsg.RequestEventDungeonStageData.ToString(), _data.EventDungeonID);
                NoticePanelRoot.SendMessage("ClosePopup");
            }
            break;
			}
		}
	}


    /// <summary>
    /// Takes the same steps as the DailyDungeonLink case in ClickBanner.
    /// </summary>
    private void DailyDungeonCall()
    {
        transform.root.BroadcastMessage(MessageID.LobbyMsg.RequestDailyDungeon.ToString());
        NoticePanelRoot.SendMessage("ClosePopup");
    }

    private void EventDungeonCall()
    {
        transform.root.BroadcastMessage(MessageID.LobbyMsg.RequestEventDungeonStageData.ToString(), _data.EventDungeonID);
        NoticePanelRoot.SendMessage("ClosePopup");
    }
}
