/*
 * Drives the entry of the failed popup. SetFailedDataIs passes the data to ClearPopup's
 * PrintLabels and bounces this object to x = 12, enabling clearCollider when that move ends.
 * TweenLeft slides it back to the origin, then enables ClearPopup's collider and sends it
 * AnimStart with the stored data.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class StageFailedPopup : MonoBehaviour
{
    public float gradientTime;
    public float tweenTime;

    private RootingData Data;
    
    public BoxCollider clearCollider;
    public GameObject ClearPopup;

    public void SetFailedDataIs(RootingData data)
    {
        Data = data;
        ClearPopup.SendMessage("PrintLabels", data);

        Hashtable args = new Hashtable();
        args.Add("position", new Vector3(12, 0, 0));
        args.Add("time", (tweenTime / 1.5));
        args.Add("easetype", iTween.EaseType.easeOutBounce);
        args.Add("oncomplete", "ClearColliderOn");

        iTween.MoveTo(gameObject, args);
    }


    public void ClearColliderOn()
    {
        clearCollider.enabled = true;
    }

    public void TweenLeft()
    {
        Hashtable args = new Hashtable();
        args.Add("position", new Vector3(0, 0, 0));
        args.Add("time", tweenTime/2);
        args.Add("easetype", iTween.EaseType.easeInOutBack);
        args.Add("oncomplete", "clearBgColliderOn");

        iTween.MoveTo(gameObject, args);
    }

    public void clearBgColliderOn()
    {
        ClearPopup.GetComponent<BoxCollider>().enabled = true;
        if(ClearPopup.activeInHierarchy)
        {
            // Nothing is sent while ClearPopup is inactive in the hierarchy.
            ClearPopup.SendMessage("AnimStart", Data);
        }
    }
}
