/*
 * Builds the chat room list for the UI from locally stored room indices, card data and live
 * channel occupancy, and handles switching rooms. RecvChatRoomList runs as the callback of the
 * channel list request, so ChatChannelList is read only after LogManager has answered. Results go
 * out as messages broadcast from the transform root, named after the enum value.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatRoomScene : MonoBehaviour
{
    private void RequestChatRoomListData()
    {
        LogManager.Instance.RequestChatList(RecvChatRoomList);
    }

    /// <summary>
    /// Each room index in every stored ChatRoomListData becomes one ChatRoom; entries with a null
    /// list and indices with no Card record are skipped.
    /// </summary>
    private void RecvChatRoomList()
    {
        List<ChatRoom> roomList = new List<ChatRoom>();

        LogManager.ChatChannelInfo chatRoomInfo = null;
        Dictionary<int, LogManager.ChatChannelInfo> chatChannelList = LogManager.Instance.ChatChannelList;

        var dic = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.ChatRoomList);
        if (dic != null)
        {
            CardData card = null;
            int chatIndex = 0;
            ChatRoom room = null;
            ChatRoomListData chatRoomData = null;
            foreach (var data in dic)
            {
                chatRoomData = data.Value as ChatRoomListData;
                if (chatRoomData.ChatRoomList == null) continue;
                for (int i = 0; i < chatRoomData.ChatRoomList.Count; i++)
                {
                    chatIndex = chatRoomData.ChatRoomList[i];
                    card = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, chatIndex);
                    if (card != null)
                    {
                        room = new ChatRoom();
                        room.ChatRoomIndex = chatIndex;
                        room.isActiveRoom = room.ChatRoomIndex == LogManager.Instance.UserChatId;
                        room.grade = card.Class;
                        room.RoomAttribute = card.Attribute;
                        room.RoomJob = card.AttackType;
                        room.RoomName = card.Name;

                        if (chatChannelList.TryGetValue(chatIndex, out chatRoomInfo))
                        {
                            // The float cast on the limit makes the ratio fractional. With a limit
                            // of 100, 50 users gives 0.5 (Green, bounds inclusive), 90 gives
                            // Yellow and 91 gives Red.
                            float vacancyRatio = chatRoomInfo.UserCount / (float)LogManager.Instance.ChatRoomUserLimit;

                            if (0.5f >= vacancyRatio)
                                room.RoomVacancy = RoomVacancyStat.Green;
                            else if (0.9f >= vacancyRatio)
                                room.RoomVacancy = RoomVacancyStat.Yellow;
                            else
                                room.RoomVacancy = RoomVacancyStat.Red;
                        }
                        else
                        {
                            // A room whose index is absent from the live channel list is shown as
                            // Full.
                            room.RoomVacancy = RoomVacancyStat.Full;
                        }

                        roomList.Add(room);
                    }
                }
            }
            // Sent only when the stored room table exists, even if no card matched and the list is
            // empty.
            transform.root.BroadcastMessage(MessageID.ChatRoomMsg.SetChatRoomListData.ToString(), roomList);
        }
    }

    private void RequestChangeChatRoom(int index)
    {
        LogManager.Instance.JoinChatRoom(index, false, JoinedChatRoomDelegate);
    }

    /// <summary>
    /// On success, listeners receive the new UserChatId. On failure, the user sees a toast and
    /// nothing is broadcast.
    /// </summary>
    private void JoinedChatRoomDelegate(bool succeed)
    {
        if (succeed)
        {
            transform.root.BroadcastMessage(MessageID.ChatRoomMsg.SuccessChangeRoom.ToString(), LogManager.Instance.UserChatId);
        }
        else
        {
            PopupManager.Instance.ShowToast("The chat room entrance failed.");
            Debug.LogError("Failed JoinedChatRoom");
        }
    }
}
