/*
 * Manages the grid of chat rows inside a scroll view. Awake records where the scroll view and the
 * grid start. AddMessage instantiates a row prefab, adds it to the grid, gives it this container's
 * layer and assigns its MessageId. RemoveAllMessage destroys every row and restores the saved
 * positions with a zero clip offset. RemoveMessage destroys only the rows whose loaded chat data
 * belongs to a given user.
 */
using UnityEngine;

public class PlayerProfileMessageContainer : MonoBehaviour
{
    public Object ChatMessage;
    public UIScrollView ScrollView;
    public GameObject ScrollBar;
    private UIGrid _grid;
    /// <summary>
    /// These are saved in Awake so that clearing the list can return the scroll view and the grid
    /// to where they started.
    /// </summary>
    private Vector3 _scrollViewPos;
    private Vector3 _gridPos;

    void Awake()
    {
        _grid = GetComponent<UIGrid>();
        _scrollViewPos = ScrollView.transform.localPosition;
        _gridPos = _grid.transform.localPosition;
    }

    /// <summary>
    /// 리스트를 모두 지운다.
    /// </summary>
    public void RemoveAllMessage()
    {
        if (null != _grid)
        {
            // The children are listed once up front, so removing them does not shift the index.
            System.Collections.Generic.List<Transform> childList = _grid.GetChildList();
            for (int i = 0; i < childList.Count; ++i)
            {
                _grid.RemoveChild(childList[i]);
                childList[i].parent = null;
                Destroy(childList[i].gameObject);
            }

            // Restoring the saved positions together with a zero clip offset puts the scroll back
            // at its starting point once the list is empty.
            _grid.transform.localPosition = _gridPos;
            ScrollView.transform.localPosition = _scrollViewPos;
            ScrollView.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        }
    }

    public void AddMessage(ulong msgId)
    {
        GameObject beginChild = Instantiate(ChatMessage) as GameObject;
        _grid.AddChild(beginChild.transform);
        // The new row and all its descendants take this container's layer.
        ChangeLayer(beginChild.transform, gameObject.layer);

        beginChild.transform.localScale = Vector3.one;
        // Once it has a MessageId, the row requests its own content as soon as it scrolls into
        // range.
        beginChild.GetComponent<PlayerProfileMessage>().MessageId = msgId;
        ScrollBar.SetActive(true);
    }

    public void RemoveMessage(int userId)
    {
        System.Collections.Generic.List<Transform> childList = _grid.GetChildList();
        // Matching rows are collected first and removed afterward, so the grid is not changed
        // while it is being scanned.
        System.Collections.Generic.List<Transform> removeChildList = new System.Collections.Generic.List<Transform>();

        for (int i = 0; i < childList.Count; ++i)
        {
            PlayerProfileMessage message = childList[i].GetComponent<PlayerProfileMessage>();

            // A row whose data has not arrived yet has null chat data and is kept, even if it
            // belongs to the user.
            if (null != message && null != message.PlayerProfileChatData)
            {
                if (userId == message.PlayerProfileChatData.UserId)
                {
                    removeChildList.Add(_grid.GetChild(i));
                }
            }
        }

        for (int j = 0; j < removeChildList.Count; ++j)
        {
            _grid.RemoveChild(removeChildList[j]);
            removeChildList[j].parent = null;
            Destroy(removeChildList[j].gameObject);
        }
    }

    /// <summary>
    /// Walks the hierarchy depth first, setting the layer on this node and on every descendant.
    /// </summary>
    void ChangeLayer(Transform node, int layer)
    {
        Transform child;

        node.gameObject.layer = layer;

        for (int i = 0; i < node.childCount; ++i)
        {
            child = node.GetChild(i);
            ChangeLayer(child, layer);
        }
    }
}
