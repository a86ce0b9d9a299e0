/*
 * Detects a downward drag on a scrolling monster card and hands the card's data to drag listeners.
 * Press records where the pointer went down and Update watches the movement each frame.
 * StartCardDrag broadcasts the card under the root object as a DragMonsterData and turns off the
 * card's scroll handling. Release clears both states and turns scrolling back on.
 */
using System;
using UnityEngine;

public class DefenceMonsterCardDrag : MonoBehaviour
{
	private GuildDefenceMonster _monsterData;

	private Vector3 _startPressPos;

	private bool _startPress;

	private bool _startCardDrag;

	public void currentMonsterDataIs(GuildDefenceMonster data)
	{
		this._monsterData = data;
	}

	public void Press()
	{
		this._startPressPos = Input.mousePosition;
		this._startPress = true;
	}

	public void Release()
	{
		this._startPress = false;
		this._startCardDrag = false;
		base.transform.root.BroadcastMessage(MessageID.GuildUIMsg.EndThumbnailDrag.ToString());
		base.GetComponent<UIDragScrollView>().enabled = true;
	}

	private void Update()
	{
		// This runs only between Press and the start of a drag. Screen y grows upward, so a dot
		// product with Vector3.down above 100 means the pointer moved more than 100 pixels down.
		// For example, a press at (500,400) and a pointer at (510,280) give a distance of about
		// 120 and a dot of 120, so the drag starts.
		if (this._startPress && !this._startCardDrag)
		{
			float num = Vector3.Distance(this._startPressPos, Input.mousePosition);
			float num2 = Vector3.Dot(Input.mousePosition - this._startPressPos, Vector3.down);
			if (80f < num && 100f < num2)
			{
				this.StartCardDrag();
			}
		}
	}

	public void StartCardDrag()
	{
		if (this._monsterData == null || this._startCardDrag)
		{
			return;
		}
		this._startCardDrag = true;
		DefenceMonsterDragController.DragMonsterData dragCardData = new DefenceMonsterDragController.DragMonsterData
		{
			IllustId = this._monsterData.illustId,
			Attribute = this._monsterData.attribute,
			CardClass = this._monsterData.grade,
			UniqueId = this._monsterData.uniqueId,
			OwnerId = this._monsterData.ownerId,
			size = this._monsterData.size
		};
		base.transform.root.BroadcastMessage(MessageID.GuildUIMsg.StartThumbnailDrag.ToString(), dragCardData);
		// Scrolling stays off so the list does not move under the dragged card until Release turns
		// it back on.
		base.GetComponent<UIDragScrollView>().enabled = false;
	}
}
