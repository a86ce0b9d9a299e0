/*
 * Owns the grid of friend or block rows inside a scroll view. Awake saves where the scroll view
 * and the grid start. The add methods instantiate a row, set its list type and pass it the user id
 * by message. RemoveItem destroys the first row whose object name equals the given text.
 * RemoveAllItem destroys all rows, restores the saved positions, zeroes the clip offset and hides
 * the scroll bar.
 */
using UnityEngine;

public class PlayerProfilePlayerListContainer : MonoBehaviour
{
    public Object PlayerListItem;
    public UIScrollView ScrollView;
    public GameObject ScrollBar;
    private UIGrid _grid;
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
    public void RemoveAllItem()
    {
        if (null != _grid)
        {
            // The index falls while children are removed, so no child is skipped.
            for (int i = _grid.transform.childCount - 1; i >= 0; --i)
            {
                Transform child = _grid.GetChild(i);
                _grid.RemoveChild(child);

                Destroy(child.gameObject);
            }

            _grid.transform.localPosition = _gridPos;
            ScrollView.transform.localPosition = _scrollViewPos;
            ScrollView.GetComponent<UIPanel>().clipOffset = Vector2.zero;
            ScrollBar.SetActive(false);
        }
    }

    public void RemoveItem(string name)
    {
        for (int i = 0; i < _grid.transform.childCount; ++i)
        {
            // Rows are renamed to their user id text, so the name equals userId.ToString(); only
            // the first match is removed, because of the break.
            if( _grid.GetChild(i).name == name)
            {
                Transform child = _grid.GetChild(i);
                _grid.RemoveChild(child);
                Destroy(child.gameObject);
                break;
            }
        }
    }


    /// <summary>
    /// This adds the row without changing layers, the scroll bar or the grid's enabled state, all
    /// of which AddBlockListItem sets.
    /// </summary>
    public void AddFriendListItem(int userId)
    {
        GameObject beginChild = Instantiate(PlayerListItem) as GameObject;
        _grid.AddChild(beginChild.transform);

        beginChild.transform.localScale = Vector3.one;
        beginChild.GetComponent<PlayerProfilePlayerListItem>().ListType = PlayerProfilePlayerList.Type.FriendList;

        // SetPlayerListItemId names the row after the id and makes it eligible to request its data
        // once it is in view.
        beginChild.BroadcastMessage(MessageID.PlayerProfileMsg.SetPlayerListItemId.ToString(), userId);
    }

    public void AddBlockListItem(int userId)
    {
        GameObject beginChild = Instantiate(PlayerListItem) as GameObject;
        _grid.AddChild(beginChild.transform);
        ChangeLayer(beginChild.transform, gameObject.layer);

        beginChild.transform.localScale = Vector3.one;
        beginChild.GetComponent<PlayerProfilePlayerListItem>().ListType = PlayerProfilePlayerList.Type.BlockList;

        beginChild.BroadcastMessage(MessageID.PlayerProfileMsg.SetPlayerListItemId.ToString(), userId);

        ScrollBar.SetActive(true);
        _grid.enabled = true;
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
