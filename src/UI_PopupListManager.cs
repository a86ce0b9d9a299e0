using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps popups in the order they were opened; the last entry is the one the back button closes.
/// </summary>
public class UI_PopupListManager : MonoBehaviour {
	
	public List<GameObject> popupList = new List<GameObject>();
	
	void AddPopup(GameObject popup)
	{
		popupList.Add(popup);
	}
	
	void RemovePopup(GameObject popup)
	{
		// Remove on a popup that is not in the list does nothing, so the double removal from
		// OnDisable and OnDestroy is harmless.
		popupList.Remove(popup);
	}
	
	// worldmap이 있는 씬에서 worldmap이 어떠한 다른 씬으로 넘어 갈 때 remove 함수가 Ondestory에서 실행된 후에
	// OnEnable이 실행되어 AddPopup이 실행되므로 해당 팝업리스트에 worldmap을 추가 시켜 주는데
	// 그러면 안드로이드 뒤로가기 눌렀을 때 EscapeScene을 실행해서 다른 씬에서 뒤로가기를 누르면 worldmap 씬으로 돌아가게 되므로 처리해놓았습니다.
	// 디스에이블 될 때 팝업 리스트를 비우게 하여 처리
	void OnDisable()
	{
		if(null != SceneManager.Instance && gameObject.name == "Worldmap" && SceneManager.Instance.CurrentSceneName == "Worldmap")
		{
			popupList.Clear();
		}
	}
	
	void EscapeScene()
	{
		// Back button is used to close a popup window.
		if (popupList.Count > 0)
		{
			if (popupList.Count > 0)
			{
				SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
				// EscapeSubScene goes out first, so the popup can react before CloseFunction hides
				// or destroys it.
				popupList[popupList.Count-1].SendMessage("EscapeSubScene", SendMessageOptions.DontRequireReceiver);
				// Throws if the last entry lacks UI_PopupItem or has been destroyed without being
				// removed.
				popupList[popupList.Count-1].GetComponent<UI_PopupItem>().CloseFunction();
			}
		}
		else
		{
			SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
			if(SceneManager.Instance.CurrentSceneName == "HeroListManagement")
			{
				transform.root.BroadcastMessage("Touched_Back");
			}
			else if(SceneManager.Instance.CurrentSceneName == "PresentWindow")
			{
				// Back is ignored on this scene until takeAllComplete is set.
				if(PresentWindowScene.takeAllComplete)
					transform.root.BroadcastMessage("Touched_Back");
			}
			else if(SceneManager.Instance.CurrentSceneName == "MysterySpring")
			{
				transform.root.BroadcastMessage("Touched_Back");

			}
			else if(SceneManager.Instance.CurrentSceneName != "GemStore" && SceneManager.Instance.CurrentSceneName != "Lobby")
			{
				// Back button is used to kill the App
				PopupManager.Instance.ShowPopupApplicationQuit();
			}
		}
	}
		
}
