/*
 * Plays the button sound, then broadcasts the applicant-list request to every object under this
 * object's scene root.
 */
using UnityEngine;

public class ApplicantButton_Guild: MonoBehaviour {
    //Buttonアタッチスクリプトの汎用性を考え，あえてSelfMethod処理を置いていないので注意．

	//現在の申請者リストをサーバーからもらう．
	public void  Touched_ApplicantButton (){
		Singleton<SoundManager>.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01); 
		transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestApplicantList.ToString());
	}
}
