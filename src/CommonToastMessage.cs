/*
 * Shows a toast in one of three stacked slots chosen by SetPosition, which places it at that
 * slot's fixed local position. Update raises the toast toward its slot if it sits below and
 * otherwise holds it there. Once it reaches the slot's y, it waits 2 seconds, fades the UIPanel
 * alpha from 1 to 0 over 1 second with iTween, and reports the freed slot to PopupManager.
 */
using UnityEngine;
using System.Collections;

public class CommonToastMessage : MonoBehaviour {

    public float stoppedPositionY;
    public UILabel toastMessageLabel;

    private Vector3 targetPos;

    private bool expired = false;
    private int currentPosition = -1;
    Vector3 localPosition0 = new Vector3(0, 4, 0);
    Vector3 localPosition1 = new Vector3(0, 2.3f, 0);
    Vector3 localPosition2 = new Vector3(0, 1.55f, 0);
    Vector3 localPosition3 = new Vector3(0, 0.8f, 0);

    float speedFactor = 1.0f;

    void Update()
    {
        // Slots are 1 to 3; while below its slot's y the toast rises 4 units per second, and
        // otherwise it is snapped exactly onto the slot position.
        if (currentPosition > 0 && targetPos.y > transform.localPosition.y)
        {
            if(speedFactor > 0.0f)
            {
                speedFactor -= Time.deltaTime * 0.1f;
            }
            else
            {
                speedFactor = 0.0f;
            }
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + Time.deltaTime * 4, transform.localPosition.z);

        }
        else if (currentPosition > 0)
            switch (currentPosition)
            {
                    case 1 :
                        transform.localPosition = localPosition1;
                        break;
                    case 2 :
                        transform.localPosition = localPosition2;
                        break;
                    case 3 :
                        transform.localPosition = localPosition3;
                        break;
            }

        if (expired == false)
        {
            // expired latches, so the 2-second delay is scheduled only once; until SetPosition
            // runs, targetPos is the zero vector and the check compares against y = 0.
            if (transform.localPosition.y >= targetPos.y)
            {
                expired = true;
                Invoke("expireNow", 2.0f);
            }
        }
    }

    void expireNow()
    {
        Hashtable opts = new Hashtable();

        opts.Add("onupdate", "changeAlpha");
        opts.Add("from", 1);
        opts.Add("to", 0);
        opts.Add("time", 1);
        opts.Add("oncomplete", "endTween");

        iTween.ValueTo(gameObject, opts);
    }

    void changeAlpha(float value)
    {
        GetComponent<UIPanel>().alpha = value;
    }

    void endTween()
    {
        // Slots are numbered from 1 but reported from 0, e.g. slot 2 reports 1.
        Singleton<PopupManager>.Instance.DestroyedToast(currentPosition - 1);
    }

    public void Set(string message)
    {
        toastMessageLabel.text = message;
        toastMessageLabel.MakePixelPerfect();
    }

    public void SetPosition(int position)
    {
        currentPosition = position;

        // Values other than 1 to 3 record currentPosition but leave targetPos and the position
        // unchanged.
        switch(position)
        {
            case 1 :
                targetPos = localPosition1;
                transform.localPosition = localPosition1;
                break;
            case 2 :
                targetPos = localPosition2;
                transform.localPosition = localPosition2;
                break;
            case 3 :
                targetPos = localPosition3;
                transform.localPosition = localPosition3;
                break;
        }
    }
}
