using UnityEngine;

public class PlayerProfileCommentEditPanel : MonoBehaviour
{
    public UIInput Input;
	
    /// <summary>
    /// 코멘트 설정
    /// </summary>
    public void SetComment(string text)
    {
        this.Input.value = text;
    }
	
    /// <summary>
    /// 완료버튼을 눌렀을 때
    /// </summary>
    public void ClickEdit()
    {
        // 사운드
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        // Sends the edited text as is, including empty, then closes.
        transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.RequestEditComment.ToString(), this.Input.value);
        ClickClose();
    }
	
    /// <summary>
    /// 팝업 끄기 버튼 눌렀을 때
    /// </summary>
    public void ClickClose()
    {
        gameObject.SetActive(false);
        // Closing tells the root, which may broadcast CloseProfilePopup back here.
        transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.ClosedProfilePopup.ToString());
    }
	
    private void CloseProfilePopup()
    {
        ClickClose();
    }
}
