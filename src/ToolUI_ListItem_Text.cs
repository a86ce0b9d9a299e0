/*
 * Names the entry and, when a Text is assigned, shows the same name in that Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToolUI_ListItem_Text : ToolUI_ListItem 
{
    public Text Text;

    public override void SetData(ToolUI_ListItem.Data data)
    {        
        base.SetData(data);

        if (null != Text)
        {
            Text.text = data.Name;
        }
    }
}
