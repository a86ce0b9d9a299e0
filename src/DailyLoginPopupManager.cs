/*
 * Builds the daily-login popup. It spawns one item prefab per DayData entry into the matching
 * itemBox slot, works out today's index, and rewrites the Checked flags. It then fills each slot
 * and animates today's. The bottom text names the day with an English ordinal suffix. Closing is
 * forwarded as a ClosePopup message, and the object is destroyed when the close tween reports its
 * end.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyLoginPopupManager : MonoBehaviour
{
    DailyLoginData Data;

    public GameObject ItemPrefab;
    public UILabel EventPeriod;
    public UILabel BottomText;

    public GameObject animationPrefab;
    public List<GameObject> itemBox;
    private List<GameObject> SpawnedItemBox = new List<GameObject>();

    private int today;
    
    public void SetDailyCheckData(DailyLoginData data)
    {
        Data = data;
        EventPeriod.text = data.Today;

        for (int i = 0; i < data.DayData.Count; i++)
        {
            SpawnedItemBox.Add(Instantiate(ItemPrefab) as GameObject);
            // itemBox must have at least as many entries as DayData, since slot i is parented
            // under itemBox[i].
            SpawnedItemBox[i].transform.parent = itemBox[i].transform;
            SpawnedItemBox[i].transform.localScale = Vector3.one;
            SpawnedItemBox[i].transform.localPosition = Vector3.zero;

            // The last checked entry becomes today. If none is checked, today keeps its field
            // value, which is 0 on first use.
            if( data.DayData[i].Checked )
            {
                today = i;
            }
            
        }

        // Every day before today is marked checked and today itself unchecked. So today's box
        // shows no checkbox but plays the animation.
        for( int i = today - 1; i >= 0; i-- )
        {
            data.DayData[i].Checked = true;
        }

        data.DayData[today].Checked = false;

        for (int i = 0; i < SpawnedItemBox.Count; i++)
        {
            SpawnedItemBox[i].GetComponent<DailyItemPrefab>().SetDailyData(Data.DayData[i]);
        }

        SpawnedItemBox[today].GetComponent<DailyItemPrefab>().PlayAnimation();
        string day;
        // Example: today index 2 gives "Reward of 3rd day"; any day above 3 uses "th".
        switch (today+1)
        {
            case 1:
                day = "st";
            break;
            case 2:
                day = "nd";
            break;
            case 3:
                day = "rd";
            break;
            default:
                day = "th";
            break;
        }

        BottomText.text = "Reward of "+(today+1)+day+" day was sent to giftbox.";
    }
    
    public void Touched_XButton()
    {
        this.SendMessage("ClosePopup");
    }

    void CloseTweenEnd()
    {
        Destroy(this.gameObject);
    }
}
