/*
 * Runs the present list window. When a PresentData arrives by broadcast, it resets the scroll view
 * and sizes the scroll range to the number of presents. It then hands the data to every pooled
 * PresentPrefab row and turns the collect-all button on if any present has one of the listed item
 * types. After that, TakeAllPresent grays the button and broadcasts ReceiveAll, or
 * ForcePresentRefresh grays it once the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class PresentManager : MonoBehaviour
{
    private PresentData Data;
    private PresentWindowScene logicScript;
    /// <summary>
    /// Pooled rows; each must carry a PresentPrefab component, since PresentDataIs fetches it
    /// without a null check.
    /// </summary>
    public List<GameObject> PresentList;
    /// <summary>
    /// Marker whose local y marks the far end of the scrollable range; it is moved whenever the
    /// list length changes.
    /// </summary>
    public Transform maxPositionObj;
    public GameObject scrollViewObj;
    public GameObject GetAllButton;
    public Texture RedTexture;
    public Texture GrayTexture;
    public float cardToCardDistance;

    /// <summary>
    /// Set by TakeAllPresent and never cleared in this class, so CollectAllButtonOn does nothing
    /// after a take-all.
    /// </summary>
    private bool ReceivedPresent;

    void Start()
    {
        logicScript = GameObject.Find("PresentWindowScene").GetComponent<PresentWindowScene>();
    }

    private void PresentDataIs(PresentData data)
    {
        Data = data;

        // Puts the scroll view back at a fixed start position and clip offset before the rows get
        // new data.
        scrollViewObj.transform.localPosition = new Vector3(-86f, 156f, 0f); //unit_resize
        scrollViewObj.GetComponent<UIPanel>().clipOffset = new Vector2(0f, -120f);

        // The range end is cardToCardDistance × (count − 1). For example, 12 presents at 120 units
        // give 1320, and an empty list gives −120.
        maxPositionObj.localPosition = new Vector2(maxPositionObj.localPosition.x, cardToCardDistance * (Data.Present.Count - 1));

        for (int i = 0; i < PresentList.Count; i++)
        {
            PresentList[i].GetComponent<PresentPrefab>().SetPresentPrefabData(Data, logicScript);
        }

        // Stops at the first present of a listed type, because one such present is enough to
        // enable the button.
        for (int i = 0; i < data.Present.Count; i++)
        {
            switch (data.Present[i].ItemType)
            {
                case Type_ItemType.Gold:
                case Type_ItemType.Diamond:
                case Type_ItemType.Medal:
                case Type_ItemType.Card:
                case Type_ItemType.Monster:
                case Type_ItemType.Rune:
                case Type_ItemType.UpgradeStone:
                case Type_ItemType.GuildStuff:
                    CollectAllButtonOn();
                    return;
            }
        }
    }

    //패킷으로 인한 갱신이 아니라 강제로 다시 리프레쉬 해야할 경우. ConfirmPopup.cs, Touched_OkButton, 참조.
    private void ForcePresentRefresh()
    {
        // The loop counts every entry, so the total equals Data.Present.Count, and only an empty
        // list grays the button here.
        int upgradeableCardCount = 0;
        for (int i = 0; i < Data.Present.Count; i++)
        {
            upgradeableCardCount++;
        }

        if (upgradeableCardCount <= 0)
        {
            ((BoxCollider)GetAllButton.GetComponent(typeof(BoxCollider))).enabled = false;
            GetAllButton.GetComponent<UITexture>().mainTexture = GrayTexture;
        }
    }

    public void ChangeMaxListLength()
    {
        // Recomputes the range end from the current Data.Present.Count with the same formula as
        // PresentDataIs.
        maxPositionObj.localPosition = new Vector2(maxPositionObj.localPosition.x, cardToCardDistance * (Data.Present.Count - 1));
    }

    private void CollectAllButtonOn()
    {
        if(!ReceivedPresent)
        {
            ((BoxCollider)GetAllButton.GetComponent(typeof(BoxCollider))).enabled = true;
            GetAllButton.GetComponent<UITexture>().mainTexture = RedTexture;
        }
    }

    public void TakeAllPresent()
    {
        // The button is grayed and its collider disabled before the broadcast, so a second tap
        // cannot send ReceiveAll again.
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        ((BoxCollider)GetAllButton.GetComponent(typeof(BoxCollider))).enabled = false;
        GetAllButton.GetComponent<UITexture>().mainTexture = GrayTexture;
        transform.root.BroadcastMessage(MessageID.PresentMsg.ReceiveAll.ToString(), true);
        ReceivedPresent = true;
    }


    private void CreatePresentProgressBar(int giftCount)
    {
        GameObject loadingBar = Instantiate(Resources.Load<GameObject>("UI/Prefab/PresentLoadingBarContainer")) as GameObject;
        // Setting transform.parent keeps the world transform, so the local scale is reset to one
        // after reparenting.
        loadingBar.transform.parent = logicScript.transform;
        loadingBar.transform.localScale = Vector3.one;
        loadingBar.GetComponent<PresentLoadingBar>().SetTotalGiftCount(giftCount);
    }
    
}
