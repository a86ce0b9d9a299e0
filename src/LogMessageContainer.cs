using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds message rows in a UIGrid, one prefab per LogUIData.UIType. Rows whose text arrives later
/// are tracked by MessageId so they can be filled in or removed.
/// </summary>
public class LogMessageContainer : MonoBehaviour
{
    public Object MyMessage;
    public Object YourMessage;
    public Object SystemMessage;
    public Object SupportMessage;

    public UIScrollView ScrollView;
    public GameObject ScrollBar;

    private UIGrid _grid ;

    private Vector3 _scrollViewPos;
    private Vector3 _gridPos;

    private Dictionary<ulong, GameObject> _asyncMessageBox= new Dictionary<ulong,GameObject>();

    /// <summary>
    /// The starting positions are recorded here so RemoveAllMessage can put the scroll view and the
    /// grid back at the top.
    /// </summary>
    void Awake()
    {
        _grid = GetComponent<UIGrid>();
        _scrollViewPos = ScrollView.transform.localPosition;
        _gridPos = _grid.transform.localPosition;
    }

    public void RemoveAllMessage()
    {
        if (null != _grid)
        {
            for (int i = 0; i < _grid.transform.childCount; ++i)
            {
                _grid.RemoveChild(_grid.GetChild(i));
                Destroy(_grid.GetChild(i).gameObject);
            }
        }

        // The grid and scroll view are reset even when the grid is empty. The clip offset is
        // zeroed so the next tab starts scrolled to the top.
        _grid.transform.localPosition = _gridPos;
        ScrollView.transform.localPosition = _scrollViewPos;
        ScrollView.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        ScrollBar.SetActive(false);
        // Pending async rows belong to the old list, so their ids are dropped together with the
        // rows.
        _asyncMessageBox.Clear();
    }

    public void AddLogMessage(LogUIData data)
    {
        // A known MessageId means a placeholder row is waiting. The data either fills that row, or
        // deletes it when the sender is blocked.
        if (_asyncMessageBox.ContainsKey(data.MessageId))
        {
            GameObject infoBox = _asyncMessageBox[data.MessageId];

            if (!Singleton<UserManager>.Instance.IsBlockUser(data.UserId))
            {
                infoBox.BroadcastMessage(MessageID.LogMsg.SetLogMessageInfo.ToString(), data);
            }
            else
            {
                List<Transform> childList = _grid.GetChildList();
                foreach (Transform child in childList)
                {
                    if (infoBox.transform == child)
                    {
                        _grid.RemoveChild(child);
                        _asyncMessageBox.Remove(data.MessageId);
                        // The row is detached before Destroy so the grid stops counting it at
                        // once, because Destroy only takes effect at the end of the frame.
                        child.parent = null;
                        Destroy(child.gameObject);
                        break;
                    }
                }
            }
        }
        else if (!Singleton<UserManager>.Instance.IsBlockUser(data.UserId))
        {
            GameObject backgroundBox = null;
            switch (data.BoxType)
            {
                case LogUIData.UIType.My:
                    backgroundBox = Instantiate(MyMessage) as GameObject;
                    break;
                case LogUIData.UIType.Other:
                    backgroundBox = Instantiate(YourMessage) as GameObject;
                    break;
                case LogUIData.UIType.System:
                    backgroundBox = Instantiate(SystemMessage) as GameObject;
                    break;
                case LogUIData.UIType.Support:
                    backgroundBox = Instantiate(SupportMessage) as GameObject;
                    break;
            }

            if (null != backgroundBox)
            {
                // The instantiated prefab takes the container's layer, applied through the whole
                // hierarchy, so the panel's camera renders it.
                ChangeLayer(backgroundBox.transform, gameObject.layer);

                backgroundBox.name = "Box" + data.MessageId;
                _grid.AddChild(backgroundBox.transform);
                backgroundBox.transform.localScale = Vector3.one;

                // A positive id with null Text marks a row whose content has to be fetched. It
                // gets only the id now, and LogMessageInfoAsync requests the rest once the row
                // scrolls into view.
                if (0 < data.MessageId && null == data.Text)
                {
                    backgroundBox.gameObject.BroadcastMessage(MessageID.LogMsg.SetLogMessageId.ToString(), data.MessageId);
                    _asyncMessageBox.Add(data.MessageId, backgroundBox);
                }
                else
                {
                    backgroundBox.gameObject.BroadcastMessage(MessageID.LogMsg.SetLogMessageInfo.ToString(), data);
                }

                // Once the row count goes past LogManager.LimitMessageCount, the oldest row (grid
                // index 0) is removed, so the list stays at that limit.
                if (LogManager.LimitMessageCount < _grid.GetChildList().Count)
                {
                    Transform firstChild = _grid.GetChild(0);
                    _grid.RemoveChild(firstChild);

                    // Only the first key the enumeration returns is dropped, and the loop breaks
                    // right after Remove so the dictionary is never enumerated after it changes.
                    foreach (ulong key in _asyncMessageBox.Keys)
                    {
                        _asyncMessageBox.Remove(key);
                        break;
                    }

                    firstChild.parent = null;
                    Destroy(firstChild.gameObject);
                }

                ScrollBar.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Recursive, so every descendant gets the layer, not just the root.
    /// </summary>
    private void ChangeLayer(Transform node, int layer)
    {
        node.gameObject.layer = layer;
        for (int i = 0; i < node.childCount; ++i)
        {
            ChangeLayer(node.GetChild(i), layer) ;
        }
    }
}
