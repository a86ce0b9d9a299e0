/*
 * Enables a chat room button in every scene except "Stage". A click outside "Stage" loads the
 * ChatRoom scene and broadcasts DestroyLog to the root.
 */
using UnityEngine;


/// <summary>
/// ログチャット部屋ボタン
/// </summary>
public class LogChatRoomButton : MonoBehaviour
{
    //
    // Overridings
    //
    /// <summary>
    /// イベント登録有効化時
    /// </summary>
    public void OnEnable()
    {
		// The button's state is only re-checked on enable. ClickChatRoom checks the scene again so
		// a click in "Stage" does nothing.
		if ("Stage" == Singleton<SceneManager>.Instance.CurrentSceneName)
		{
			GetComponent<UITextureButton>().isEnabled = false;
		}
		else
		{
			GetComponent<UITextureButton>().isEnabled = true;
		}
    }


    //
    // Message senders
    //
    /// <summary>
    /// チャットルームクリック
    /// </summary>
    public void ClickChatRoom()
    {
		if ("Stage" == Singleton<SceneManager>.Instance.CurrentSceneName)
			return;

        // チャット部屋へ読み込み要求
        Singleton<SceneManager>.Instance.LoadScene(
            SceneIndex.ChatRoom.ToString());

        // ログ削除
        transform.root.BroadcastMessage(
            MessageID.LogMsg.DestroyLog.ToString());
    }
}
