/*
 * Names the entry, then broadcasts its CardData down this object's own hierarchy. The data must be
 * a SubData, or the cast throws an InvalidCastException.
 */
using UnityEngine;

public class ToolUI_ListItem_Card : ToolUI_ListItem 
{
    public class SubData : ToolUI_ListItem.Data
    {
        public CardData CardData { get; set; }
    }

    public override void SetData(ToolUI_ListItem.Data data)
    {        
        base.SetData(data);
        BroadcastMessage(MessageID.ToolMsg.SetCardData.ToString(), ((SubData)data).CardData);
    }    
}
