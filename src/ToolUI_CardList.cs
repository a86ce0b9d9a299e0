/*
 * Fills a list with one item per row of the card table when Start runs. Each item is named by its
 * card Index, so the click handler can turn the name back into an id with Convert.ToInt32.
 * ButtonObject is passed to the list before any item is added.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToolUI_CardList : MonoBehaviour
{
    public Object ButtonObject;
    public ToolUI_ListContent ListContent;
    
	// Use this for initialization
	void Start ()
    {
        ListContent.ButtonObject = ButtonObject;

        ToolUI_ListItem_Card.SubData listSubData = null;
        Dictionary<int, BaseData> uiTable = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.Card);

        CardData data = null;
        foreach (KeyValuePair<int, BaseData> pair in uiTable)
        {
            data = pair.Value as CardData;

            listSubData = new ToolUI_ListItem_Card.SubData();
            listSubData.Name = data.Index.ToString();
            listSubData.CardData = data;

            ListContent.AddItem(listSubData);
        }

        ListContent.SetVerticalPosition(1.0f);
	}
}
