/*
 * Opens the rune sort popup and shows the current sort name on the button above the list.
 */
using UnityEngine;

public class RuneSortOrderButton : MonoBehaviour
{
	public GameObject runeSortPopup;
	public UILabel runeSortTypeText;

	// 팝업 열기 버튼
	public void OpenRuneSortPopup()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		if (!runeSortPopup.activeInHierarchy)
		{
			runeSortPopup.SetActive(true);
		}
	}


	// 상단의 정렬 버튼의 텍스트 변경
	public void ChangeSortText(string text)
	{
		runeSortTypeText.text = text;
	}
}
