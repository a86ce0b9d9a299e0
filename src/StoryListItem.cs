/*
 * One story list entry: it shows a StoryCard's title and, on click, replays its story scene, with
 * its collider off for one second to block repeat clicks.
 */
using UnityEngine;

public class StoryListItem : MonoBehaviour {

    StoryCardInterface Data;

    public UILabel title;


    public void SetStoryData(object data)
    {
        Data = data as StoryCardInterface;

        if (Data == null) return;

        if (Data is StoryCard)
        {
            title.text = ((StoryCard)Data).title;
        }
    }

    void OnClick()
    {
        GetComponent<BoxCollider>().enabled = false;
        Invoke("colliderOn", 1f);

        Data.ReplayStoryScene(transform);
    }
    void colliderOn()
    {
        GetComponent<BoxCollider>().enabled = true;
    }

}
