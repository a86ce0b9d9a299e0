/*
 * Gives a list entry's GameObject the entry's name, which list lookups and click reports then use.
 */
using UnityEngine;

public class ToolUI_ListItem : MonoBehaviour 
{
    public class Data
    {
        public string Name { get; set; }
    }    

    public virtual void SetData(Data data)
    {        
        name = data.Name;
    }
}
