/*
 * Drives a bottom menu popup: each button plays the button sound, then either loads a scene
 * through SceneManager or, if that scene is already current, closes the menu through
 * PopupEnableTween. After a load, the callback hides the menu via PopupManager, and CloseTweenEnd
 * destroys the object once the close fade ends. The send-mail sub-popup is toggled here and
 * announced to the root with ShowSubPopup and HideSubPopup broadcasts.
 */
using UnityEngine;

public class bottomMenu : MonoBehaviour
{
	private LoadingGauge_Menus 			loadScript;
	
	public GameObject		SendMailPopup;
	
	void Start()
	{
        loadScript = GetComponent<LoadingGauge_Menus>();        
	}
	
	/**
     * Sent from PopupEnableTween.
     */
	void CloseTweenEnd()
	{
		// Runs before PopupEnableTween deactivates the object, so the menu is destroyed rather
		// than kept hidden.
		Destroy(gameObject);
    }
	
	public void Touched_Menu()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
	}

	/// <summary>
	/// Both callbacks handed to LoadScene end here, so after a load the menu is hidden by
	/// PopupManager rather than by its own close fade.
	/// </summary>
	void Hide_Menu()
	{
		PopupManager.Instance.HidePopup(PopupManager.Popup.BottomMenu);
	}

	public void CardListSceneLoad()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		// Only the hero list load calls RemoveAllPlayerProfile first; the other scene buttons load
		// directly.
		if(SceneManager.Instance.CurrentSceneName != "HeroListManagement")
			{
			SceneManager.Instance.RemoveAllPlayerProfile();
			SceneManager.Instance.LoadScene("HeroListManagement", LoadedScene, false);
			}
		else
		{
			// Already on this scene: the menu fades closed instead of reloading, and GetComponent
			// expects a PopupEnableTween to be attached.
			GetComponent<PopupEnableTween>().ClosePopup();
		}
	}

	public void MonsterListSceneLoad()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		if(SceneManager.Instance.CurrentSceneName != "MonsterManagement")
			SceneManager.Instance.LoadScene("MonsterManagement", LoadedScene, false);
		else
			GetComponent<PopupEnableTween>().ClosePopup();
	}

	public void RuneListSceneLoad()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		if(SceneManager.Instance.CurrentSceneName != "RuneManagement")
			SceneManager.Instance.LoadScene("RuneManagement", LoadedScene, false);
		else
			GetComponent<PopupEnableTween>().ClosePopup();
	}

	public void MedalShopSceneLoad()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		if(SceneManager.Instance.CurrentSceneName != "MedalShop")
			SceneManager.Instance.LoadScene("MedalShop", LoadedScene, false);
		else
			GetComponent<PopupEnableTween>().ClosePopup();
	}
	
	public void ItemListSceneLoad()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		if(SceneManager.Instance.CurrentSceneName != "ItemList")
			SceneManager.Instance.LoadScene("ItemList", LoadedScene, false);
		else
			GetComponent<PopupEnableTween>().ClosePopup();
	}
	
	public void HeroAlbumSceneLoad()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		if(SceneManager.Instance.CurrentSceneName != "HeroAlbum")
			SceneManager.Instance.LoadScene("HeroAlbum", LoadedScene, false);
		else
			GetComponent<PopupEnableTween>().ClosePopup();
	}
	
	public void PetAlbumSceneLoad()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		if(SceneManager.Instance.CurrentSceneName != "PetAlbum")
			SceneManager.Instance.LoadScene("PetAlbum", LoadedScene, false);
		else
			GetComponent<PopupEnableTween>().ClosePopup();
	}
	
	public void Setting()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		PopupManager.Instance.ShowPopup(PopupManager.Popup.Setting, null);
	}
	
	public void Story()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		// Unlike the other loads, this passes no callback and closes the menu itself right away in
		// both branches.
		if(SceneManager.Instance.CurrentSceneName != "ReplayStory")
		{
			SceneManager.Instance.LoadScene("ReplayStory", null, false);
			GetComponent<PopupEnableTween>().ClosePopup();
		}
		else
		{
			GetComponent<PopupEnableTween>().ClosePopup();
		}
	}
	
	public void ChatRoomSelect()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		if(SceneManager.Instance.CurrentSceneName != "ChatRoom")
			SceneManager.Instance.LoadScene("ChatRoom", LoadedScene, false);
		else
			GetComponent<PopupEnableTween>().ClosePopup();
	}
	
	public void GemShop()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		if(SceneManager.Instance.CurrentSceneName != "GemStore")
			SceneManager.Instance.LoadScene("GemStore", LoadedScene, false);
		else
			GetComponent<PopupEnableTween>().ClosePopup();
	}
	
	public void LiveSupport()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		// Opens the forum address from PlayerSettingManager with the system's URL handler.
		Application.OpenURL(PlayerSettingManager.Instance.WebAddress_NewForum);
	}
	
	public void SendATicket()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		
		SendMailPopup.SetActive(true);
		// The enum name is broadcast as the message, so every receiver under the root that has a
		// ShowSubPopup method learns the sub-popup opened.
		transform.root.BroadcastMessage(MessageID.PopupMsg.ShowSubPopup.ToString());
	}
	
	public void CloseSendATicket()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		SendMailPopup.SetActive(false);
		transform.root.BroadcastMessage(MessageID.PopupMsg.HideSubPopup.ToString());
	}	
	
	/// <summary>
	/// Receiver for the HideSubPopup broadcast, so the mail popup also closes when the hide comes
	/// from elsewhere under the root.
	/// </summary>
	void HideSubPopup()
	{
		SendMailPopup.SetActive(false);
	}
	
	public void PlayerProfile()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		
		SceneManager.Instance.LoadScene("PlayerProfile", LoadedPlayerProfile, false);
	}

	void LoadedPlayerProfile()
	{	
		// Asks the newly loaded profile scene for the current user's info by broadcasting the user
		// id under the root, then hides the menu.
		transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.RequestProfileInfo.ToString(), UserManager.Instance.UserId);

		Hide_Menu();
	}

	void LoadedScene()
	{
		Hide_Menu();
	}

	public void Touched_SendMail(UILabel label)
	{
		Application.OpenURL(PlayerSettingManager.Instance.WebAddress_StrategyGuides);
	}
}
