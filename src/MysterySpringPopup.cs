/*
 * Fills the reward popup with one row per positive gain, and closing it loads the MysterySpring
 * scene.
 */
using UnityEngine;

public class MysterySpringPopup : MonoBehaviour
{
    public GameObject ReceivedDataPrefab;
    public GameObject ScrollViewGrid;

    /// <summary>
    /// The vertical step between rows is negative, so each new row sits below the previous one.
    /// </summary>
    private float cardToCardDistance = -120f;

    private void ReceivedPresents(SpringRewardData data) // From manager.
    {
        // Counts the rows already placed, so each row's y is its place times -120: with gp 0, gold
        // 50 and medal 3, gold sits at 0 and medal at -120. Amounts of zero or below get no row.
        int listSize = 0;

        if (data.gp > 0)
        {
            GameObject temp = Instantiate(ReceivedDataPrefab) as GameObject;
            temp.transform.parent = ScrollViewGrid.transform;
            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = new Vector3(0f, listSize * cardToCardDistance, 0f);
            listSize++;

            temp.GetComponent<MysterySpringRewardPrefab>().PrintPrefab(Type_SpringReward.Gp, data.gp);
        }


        if (data.gold > 0)
        {
            GameObject temp = Instantiate(ReceivedDataPrefab) as GameObject;
            temp.transform.parent = ScrollViewGrid.transform;
            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = new Vector3(0f, listSize * cardToCardDistance, 0f);
            listSize++;

            temp.GetComponent<MysterySpringRewardPrefab>().PrintPrefab(Type_SpringReward.Gold, data.gold);        
        }

        if (data.guildStuff > 0)
        {
            GameObject temp = Instantiate(ReceivedDataPrefab) as GameObject;
            temp.transform.parent = ScrollViewGrid.transform;
            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = new Vector3(0f, listSize * cardToCardDistance, 0f);
            listSize++;

            temp.GetComponent<MysterySpringRewardPrefab>().PrintPrefab(Type_SpringReward.GuildMaterial, data.guildStuff);
        }

        if (data.medal > 0)
        {   
            GameObject temp = Instantiate(ReceivedDataPrefab) as GameObject;
            temp.transform.parent = ScrollViewGrid.transform;
            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = new Vector3(0f, listSize * cardToCardDistance, 0f);
            listSize++;

            temp.GetComponent<MysterySpringRewardPrefab>().PrintPrefab(Type_SpringReward.Medal, data.medal);
        }
        GameObject scrollViewObject = ScrollViewGrid.transform.parent.gameObject;
    }

    public void Touched_XButton()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        // ClosePopup goes to this object's own components before the scene load starts.
        SendMessage("ClosePopup");
        Singleton<SceneManager>.Instance.LoadScene("MysterySpring");
    }

    void CloseTweenEnd()
    {
        Destroy(this.gameObject);
    }

}
