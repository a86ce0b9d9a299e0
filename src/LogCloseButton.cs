using UnityEngine;


/// <summary>
/// ログ終了ボタン
/// </summary>
public class LogCloseButton : MonoBehaviour {
    //
    // Message senders
    //
    /// <summary>
    /// ボタンクリック
    /// </summary>
    public void ClickClose()
    {
        // ログ保存
        LogManager.Instance.SaveLog();

		// The log is saved before the popup closes.
		gameObject.SendMessage("ClosePopup");
    }


    //
    // Animation events
    //
    /// <summary>
    /// 終了アニメーション完了
    /// </summary>
    public void CloseTweenEnd()
    {
        // Runs at the end of the close animation, so the object is destroyed only after it
        // finishes.
        DestroyLog();
    }

    /// <summary>
    /// ログ削除
    /// </summary>
    private void DestroyLog()
    {
        Debug.Log("DestroyLog");
        // Destroy takes effect at the end of the frame, so the broadcast below still goes out from
        // this object.
        Destroy(gameObject);

        // ログ終了通知へメッセージを送る
        transform.root.BroadcastMessage(MessageID.LogMsg.ClosedLog.ToString(), SendMessageOptions.DontRequireReceiver);
    }
}
