/*
 * Shows one floating thumbnail that follows the pointer while a monster card is dragged.
 * StartThumbnailDrag and EndThumbnailDrag answer the broadcasts of the same names by filling and
 * showing the thumbnail, or hiding it. Update moves the thumbnail to the pointer's world position
 * while the drag flag is set.
 */
using System;
using UnityEngine;

public class DefenceMonsterDragController : MonoBehaviour
{
	private Camera cam;

	public MonsterThumbnail Thumbnail;

	private bool _isDrag;

	private Vector3 _movePos;

	private void Awake()
	{
		// Needs a scene object named DefaultCamera with a Camera, because Update depends on it for
		// the screen-to-world conversion.
		this.cam = GameObject.Find("DefaultCamera").GetComponent<Camera>();
	}

	private void Start()
	{
		this.Thumbnail.gameObject.SetActive(false);
	}

	public void StartThumbnailDrag(DefenceMonsterDragController.DragMonsterData dragCardData)
	{
		if (null == this.Thumbnail && this._isDrag)
		{
			return;
		}
		this.Thumbnail.gameObject.SetActive(true);
		this.Thumbnail.Set(dragCardData.IllustId, dragCardData.UniqueId, dragCardData.CardClass, dragCardData.Attribute, dragCardData.OwnerId, dragCardData.size);
		this._isDrag = true;
	}

	public void EndThumbnailDrag()
	{
		this._isDrag = false;
		this.Thumbnail.gameObject.SetActive(false);
		// The hidden thumbnail is parked at local (100, 100, 100).
		this.Thumbnail.transform.localPosition = Vector3.one * 100f;
	}

	private void Update()
	{
		if (this._isDrag)
		{
			this._movePos = this.cam.ScreenToWorldPoint(Input.mousePosition);
			this.Thumbnail.transform.position = this._movePos;
			// Local z is forced to 0 so the thumbnail keeps its parent's depth plane, whatever
			// depth the camera conversion returned.
			this.Thumbnail.transform.localPosition = new Vector3(this.Thumbnail.transform.localPosition.x, this.Thumbnail.transform.localPosition.y, 0f);
		}
	}

	public class DragMonsterData
	{
		public string IllustId;

		public string UniqueId;

		public float size;

		public int CardClass;

		public Type_Attribute Attribute;

		public string OwnerId;
	}
}
