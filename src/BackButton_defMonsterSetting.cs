/*
 * Back button for the defence-monster setting prefab. It plays the click sound and shows the guild
 * main panel again. It then destroys the whole prefab, but only while the setting panel is
 * visible.
 */
using UnityEngine;

public class BackButton_defMonsterSetting : MonoBehaviour {

	public GameObject PrefabRoot;//Guild_DefMonsterSetting의 최상위 오브젝트
	public GameObject guildMainPanel;
	public GameObject monsterSettingPanel;

	private void Start() {
		// Replaces any Inspector value with the guild main panel held by the prefab root's
		// receiver component, so the root must carry that component.
		guildMainPanel = PrefabRoot.GetComponent<GuildMonsterSettingReceiver>().GuildMain;
	}//Start

	public void Touched_BackButton() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		if (guildMainPanel != null) {
			guildMainPanel.SetActive(true);
		}

		if (monsterSettingPanel.activeInHierarchy) {
			Destroy(PrefabRoot);
		}
	}//Touched_BackButton

}//class
