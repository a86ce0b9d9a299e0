/*
 * Story replay list: Start hides the design-time sample and requests the story list by broadcast,
 * and SetStoryListData places one item per story below the previous one.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoryUIManager : MonoBehaviour {

    public GameObject cardPrefab;
    public GameObject scrollView;

    public GameObject forUiDesign;

    private float cardToCardDistance = -170f;

    void Start()
    {
        if (forUiDesign.activeInHierarchy)
        {
            forUiDesign.SetActive(false);
        }

        transform.root.BroadcastMessage(MessageID.ReplayStoryMsg.RequestStoryListData.ToString());
    }

    void OnEnable()
    {
        // Delayed by 0.01 seconds on every enable, so the menu activator runs just after this
        // object turns on.
        Invoke("MenuActive", 0.01f);
    }

    void MenuActive()
    {
        Singleton<SceneManager>.Instance.MenuActivator();
    }

    void SetStoryListData(List<StoryCard> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            GameObject obj = Instantiate(cardPrefab) as GameObject;
            obj.transform.parent = scrollView.transform;
            obj.transform.localScale = Vector3.one;
            // Items are spaced 170 units down, so the third item (i = 2) sits at y -340.
            obj.transform.localPosition = new Vector3(0f, (i * cardToCardDistance), 0f);
            obj.GetComponent<StoryListItem>().SetStoryData(data[i]);
        }
    }

}
