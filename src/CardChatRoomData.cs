/*
 * ChatRoomData wraps a list of ChatRoom entries, each holding one room's index, name, job, grade,
 * attribute and vacancy.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatRoomData
{
	public List<ChatRoom> ChatRoomList;

}

public class ChatRoom
{
	public int ChatRoomIndex;
	public bool isActiveRoom;
	public string RoomName;
	public Type_Job RoomJob;
	public int grade;
	public Type_Attribute RoomAttribute;
	public RoomVacancyStat RoomVacancy;
}
