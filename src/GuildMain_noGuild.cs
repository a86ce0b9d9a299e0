/*
 * Entry screen for a user without a guild: it unlocks the create button from level 20, may start a
 * tutorial, and forwards create/search taps as broadcasts.
 */
using UnityEngine;
using System.Collections;

public class GuildMain_noGuild : MonoBehaviour 
{
	public GameObject guildCreateButton;
	public UILabel text1;
	public UILabel text2;
	public UILabel text3;
	public UILabel text4;

	public Shader normalShader;

	IEnumerator Start()
	{
		// Below level 20 the create button keeps its prefab shader and collider state.
		if(Singleton<UserManager>.Instance.UserData.Level >= 20)
		{
			guildCreateButton.GetComponent<UITexture>().shader = normalShader;
			guildCreateButton.GetComponent<BoxCollider>().enabled = true;
		}

		// Waits one frame before checking the stored tutorial flag.
		yield return null;

		object tutorialLevel20 = DataStorageManager.Instance.PopData(DataStorageManager.DataType.TutorialLevel20);
		if(tutorialLevel20 != null)
			Singleton<SceneManager>.Instance.StartTutorial(TutorialManager.Index.Tutorial_Sub_4_11_3);
	}

	void GuildResourceIs(GuildMainData data)
	{

	}

	public void Touched_CreateGuild()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		// openGuildCreate and openGuildSearch are handled by GuildSearchDataReceiver's methods of
		// the same names.
		transform.root.BroadcastMessage("openGuildCreate");
	}

	public void Touched_SearchGuild()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		transform.root.BroadcastMessage("openGuildSearch");
	}
}
