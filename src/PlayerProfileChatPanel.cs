using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerProfileChatPanel : MonoBehaviour
{
    /// <summary>
    /// 채팅 입력 필드.
    /// </summary>
    public UIInput ChatInput;

    /// <summary>
    /// 메시지 박스.
    /// </summary>
    public PlayerProfileMessageBox MessageBox;
    
    /// <summary>
    /// 보낼 메시지
    /// </summary>
    private string _sendMessage;

    /// <summary>
    /// 대화 상대 유저 아이디
    /// </summary>
    private int _targetUserId { get; set; }

    /// <summary>
    /// 메시지 체크
    /// </summary>
    public void RequestMessageList(int targetUserId)
    {
        _targetUserId = targetUserId;
        transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.RequsetMessageList.ToString(), _targetUserId);
        // Clears old messages after requesting, so replies must arrive later or they are removed
        // too.
        MessageBox.RemoveAllMessage();
    }
	
    /// <summary>
    /// 팝업 끄기 버튼 눌렀을 때
    /// </summary>
    public void ClickClose()
    {
        // 팝업 열렸을 때 애니메이션 사용했다면 애니메이션 적용하여 창 닫기
        var tween = GetComponent<PopupEnableTween>();
        if (null != tween) {
            tween.ClosePopup();
        }
        
        transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.ClosedProfilePopup.ToString());
    }
	
    /// <summary>
    /// 메시지 리스트
    /// </summary>
    private void SetMessageList(List<ulong> messageList)
    {
        // The target user is sent first so following AddMessage calls know whose thread they
        // belong to.
        if (0 < messageList.Count) {
            transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.RequsetMessageTargetUser.ToString(), _targetUserId);
        }

        for (int i = 0; i < messageList.Count; i++) {
            transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.AddMessage.ToString(), messageList[i]);
        }
    }
    
    /// <summary>
    /// 버튼
    /// </summary>
    public void ClickMessageSend()
    {
        // 사운드
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        _sendMessage = ChatInput.value;
        // Only an exactly empty input is skipped; whitespace is still sent.
        if (string.Empty == _sendMessage) {
            return;
        }
        
        // Target is resent before each send because the handler keys the message on it.
        transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.RequsetMessageTargetUser.ToString(), _targetUserId);
        transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.RequsetSendMessage.ToString(), _sendMessage);
        
        // Input is cleared right away, whether or not the send succeeds.
        ChatInput.value = string.Empty;
        _sendMessage = string.Empty;
    }
	
    private void CloseProfilePopup()
    {
        ClickClose();
    }
}
