/*
 * Closes the applicant panel and broadcasts a guild-main-data request; when the panel is already
 * inactive it only plays the sound.
 */
using UnityEngine;

public class BackButton_ApplicantPanel : MonoBehaviour {
	//Buttonアタッチスクリプトの汎用性を考え，あえてSelfMethod処理を置いていないので注意．

	//My_シーンレイヤーの他オブジェクトも操作対象ならパブリック化
	public GameObject guildMainPanel;
	public GameObject applicantPanel;

    public void Touched_BackButton () {
		Singleton<SoundManager>.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01); 

		if(applicantPanel.activeInHierarchy){
		applicantPanel.SetActive(false);
		transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestGuildMainData.ToString());
		}
    }
}
