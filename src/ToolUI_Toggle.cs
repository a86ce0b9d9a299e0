/*
 * Wraps a uGUI Toggle with a label and a height. On announces the toggle's state to the whole
 * hierarchy under the root, sending OnToggle or OffToggle with this toggle's GameObject name.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToolUI_Toggle : MonoBehaviour 
{
    public Text Label;

    public float Height
    {
        get { return GetComponent<RectTransform>().rect.height; }
    }

    public Toggle Toggle
    {
        get { return GetComponent<Toggle>(); }
    }

    public void SetText(string text)
    {
        Label.text = text;
    }

    public void SetToggleGroup(ToggleGroup group)
    {
        GetComponent<Toggle>().group = group;
    }

    public void On(bool toggle)
    {
        if (toggle)
        {
            // Broadcasting from the root means any object in this scene hierarchy with a method of
            // that message name receives the toggle's name.
            transform.root.BroadcastMessage(MessageID.ToolMsg.OnToggle.ToString(), name);
        }
        else
        {
            transform.root.BroadcastMessage(MessageID.ToolMsg.OffToggle.ToString(), name);
        }
    }
}
