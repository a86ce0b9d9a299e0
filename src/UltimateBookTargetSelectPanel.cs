/*
 * Runs the panel for choosing a card to awaken. It receives the target list, shows up to ten
 * recycled card objects, and runs a coroutine that moves cards from one edge to the other while
 * stepping their page modifier. Touching a card asks for confirmation; on yes, an awake request
 * with the card's unique id is broadcast. Success shows a toast and requests fresh item data.
 * Label pages cycle from 1 to 4, and disabling the panel resets the page, the position and the
 * coroutine.
 */
using UI;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UltimateBookTargetSelectPanel : MonoBehaviour
{
    private List<ItemUseTargetCard> Data;

    public List<GameObject> Cards;
    public GameObject MaxPos;
    public GameObject targetCardPrefab;
    public GameObject SortPopup;
    public GameObject CardListScrollView;
    public UILabel SortText;
    public UIScrollBar scrollbar;

    private EnabledSortType currentSortType = EnabledSortType.Level;

    List<string> UltimateBookTargetCardData;

    private int CurrentLabelPage = 1;

    private void OnDisable()
    {
        CurrentLabelPage = 1;
        // MaxPos, which was moved to (count-1)*180 when cards were built, goes back to the origin.
        MaxPos.transform.localPosition = new Vector2(0f, 0f);
        // Stopping by string works here because PositionChecker is also started by its string
        // name.
        StopCoroutine("PositionChecker");
        this.Touched_Back_TargetPanel();
    }


    /// <summary>
    /// Stores the list and builds cards from it; nothing in this class calls it directly.
    /// </summary>
    private void TargetDataListIs(List<ItemUseTargetCard> data)
    {
        Data = data;
        generateTargetCard();
    }

    private void generateTargetCard()
    {
        //  make max pos that maxPos is data count - 1 and x postion offset is 180. that is width of card
        MaxPos.transform.localPosition = new Vector3((Data.Count - 1) * 180, 0, 0);

        // At most ten card objects are enabled. With fewer entries, only that many show; for
        // example, 4 entries enable cards 0 to 3.
        if (Data.Count < 10)
        {
            for (int i = 0; i <= Data.Count-1; i++)
            {
                Cards[i].SetActive(true); 
            }
        }
        else
        {
            for (int i = 0; i <= 9; i++)
            {
                Cards[i].SetActive(true);
            }
        }

        StartCoroutine("PositionChecker");
    }

    IEnumerator PositionChecker()
    {
        // Only cards that have an entry get a script. Cards are added in order without gaps, so
        // cardScript[i] matches Cards[i].
        List<ItemUseTarget> cardScript = new List<ItemUseTarget>();
        for(int i = 0; i < Data.Count; i++)
        {
            if ( i < Cards.Count)
            {
                cardScript.Add(Cards[i].GetComponent<ItemUseTarget>());
                cardScript[i].SetData(Data);
                cardScript[i].PrintLabel();
                Cards[i].GetComponent<WidgetEnableAnimation>().StartAnimation();
            }
        }

        while (true)
        {
            for (int i = 0; i < Cards.Count; i++)
            {
                if( i < Data.Count )
                { 
                    // The check uses world x. A card past 11 on the right that is not on the first
                    // page moves 1800 local units left (ten cards of 180) and goes back a page.
                    // Example: index 23 becomes 13.
                    if (Cards[i].transform.position.x > 11f && cardScript[i].CurrentIndexModifier > 0)
                    {
                        Cards[i].transform.localPosition = new Vector3(Cards[i].transform.localPosition.x - 1800, Cards[i].transform.localPosition.y, Cards[i].transform.localPosition.z);

                        cardScript[i].CurrentIndexModifier = -1; 
                        cardScript[i].PrintLabel();
                        Cards[i].GetComponent<WidgetEnableAnimation>().StartAnimation();
                    }
                    else if (Cards[i].transform.position.x < -11f && Data.Count > cardScript[i].CurrentIndex + 10)
                    {
                        Cards[i].transform.localPosition = new Vector3(Cards[i].transform.localPosition.x + 1800, Cards[i].transform.localPosition.y, Cards[i].transform.localPosition.z);
                        cardScript[i].CurrentIndexModifier = 1;
                        cardScript[i].PrintLabel();
                        Cards[i].GetComponent<WidgetEnableAnimation>().StartAnimation();
                    }
                }
            }

            // Positions are checked every 0.2 seconds rather than every frame.
            yield return new WaitForSeconds(0.2f);
        }
    }

    public void NextLabelPage()
    {
        // playsound
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        CurrentLabelPage++;

        // Pages cycle 1, 2, 3, 4, 1, matching the four label groups that ItemUseTarget.ChangeLabel
        // accepts.
        if (CurrentLabelPage > 4)
        {
            CurrentLabelPage = 1;
        }

        // DontRequireReceiver lets the broadcast pass quietly when no card handles ChangeLabel.
        this.transform.root.BroadcastMessage("ChangeLabel", CurrentLabelPage, SendMessageOptions.DontRequireReceiver);
    }

    public void SortPopupOpen()
    {
             SortPopup.SetActive(true);
    }

    public void TouchedCardIs(List<string> data)
    {
        // playsound
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        // The list is kept for the confirmation callback and the success toast: item 0 is the name
        // and item 2 the unique id.
        UltimateBookTargetCardData = data;
        Singleton<PopupManager>.Instance.ShowMessage("Do you awake " + data[0] + " card?", PopupTitle.None, PopupType.YesOrNo, ConfirmedAwake);
    }

    private void ConfirmedAwake(bool yes)
    {
        if (yes)
        {
            // Only the unique id is sent with the awake request.
            this.transform.root.BroadcastMessage(MessageID.ItemListSceneMsg.RequestAwakeCard.ToString(), UltimateBookTargetCardData[2]);
        }
        else
        {
            return;
        }
    }

    public void SetAwakeSuccess()
    {
        // This reads the last touched card's data, so it assumes TouchedCardIs has already run.
        Singleton<PopupManager>.Instance.ShowMessage(UltimateBookTargetCardData[0] + " awake successfully.", PopupTitle.None, PopupType.Toast, null);
        this.transform.root.BroadcastMessage(MessageID.ItemListSceneMsg.RequestItemData.ToString());
    }

    void SortButtonTextIs(string Text)
    {
        SortText.text = Text;
    }

    public void CurrentFilterIs(EnabledFilter filter)
    {
        // The filter is handed to every object under the root that defines ChangeFilter; no
        // receiver is required.
        this.transform.root.BroadcastMessage( "ChangeFilter", filter, SendMessageOptions.DontRequireReceiver );
    }

    public void Touched_Back_TargetPanel()
    {
        // Runs both from the back button and from OnDisable, so leaving the panel always
        // re-requests item data.
        this.transform.root.BroadcastMessage(MessageID.ItemListSceneMsg.RequestItemData.ToString());
    }
}
