/*
 * Shows a thumbnail of the dragged card and keeps it under the pointer. StartThumbnailDrag fills
 * and shows it from a DragCardData, Update moves it every frame while a drag is active, and
 * StopThumbnailDrag hides it again.
 */
using System;
using UnityEngine;

public class HeroListCardDragController : MonoBehaviour
{

    public class DragCardData
    {
        public string IllustId;
        public int CardClass;
        public Type_Attribute Attribute;
        public Type_Job Job;
        public string serial;
        public int bonusMp;
    }

    public HeroListCardThumbnail Thumbnail;

    bool _isDrag = false;
    Vector3 _movePos;

    private void Start()
    {
        Thumbnail.gameObject.SetActive(false);
    }

    public void StartThumbnailDrag(DragCardData dragCardData)
    {
        if(null == Thumbnail && _isDrag)
        {
            return;
        }
        
        Thumbnail.gameObject.SetActive(true);
        Thumbnail.Set(dragCardData.IllustId, dragCardData.CardClass, dragCardData.Attribute, dragCardData.Job, dragCardData.serial, dragCardData.bonusMp);
        
        _isDrag = true;
    }

    public void StopThumbnailDrag()
    {
        _isDrag = false;
        Thumbnail.gameObject.SetActive(false);
        // Parks the hidden thumbnail at local position (100, 100, 100).
        Thumbnail.transform.localPosition = Vector3.one * 100;
    }

    void Update()
    {
        if(_isDrag)
        {
            // The pointer is mapped to world space through the main camera, and z is set to 0
            // before the thumbnail is placed.
            _movePos = UnityEngine.Camera.main.ScreenToWorldPoint(Input.mousePosition);
            _movePos.z = 0;
            Thumbnail.transform.position = _movePos;
        }
    }
}
