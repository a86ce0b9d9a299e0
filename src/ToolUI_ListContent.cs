/*
 * Builds a vertical stack of ToolUI_Button items from a prefab inside a ToolUI_Scroll, tracks
 * which one is highlighted, and passes button clicks up through ClickEvent. Each item is
 * identified by the GameObject name given by its ToolUI_ListItem, so SelectItem matches on that
 * name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ToolUI_ListContent : MonoBehaviour
{
    public delegate void  ClickDelegate(string name);

    public ClickDelegate ClickEvent { get; set; }
    public Object ButtonObject { get; set; }
    public ToolUI_Scroll ScrollRect;

    private ToolUI_Button _selectedButton;
    private List<ToolUI_Button> _buttonList = new List<ToolUI_Button>();


    public void AddItem(ToolUI_ListItem.Data data)
    {        
        // ButtonObject must be a GameObject prefab carrying both ToolUI_Button and
        // ToolUI_ListItem. Otherwise the cast or the GetComponent results are null.
        GameObject buttonObject = Instantiate(ButtonObject) as GameObject;
        buttonObject.transform.SetParent(transform);
        buttonObject.transform.localScale = Vector3.one;
        ToolUI_Button button = buttonObject.GetComponent<ToolUI_Button>();
        button.ClickEvent = ClickButton;
        // The row pitch is the button height plus 10 units of spacing. For example, a 30-unit
        // button gives a 40-unit pitch.
        float height = button.Height + 10;
        button.SetWidth(ScrollRect.Width);
        // The offset is taken before adding to the list, so row i sits at -i*pitch. With a 40-unit
        // pitch the third button lands at -80.
        button.SetPositionY(-(height * _buttonList.Count));
        buttonObject.GetComponent<ToolUI_ListItem>().SetData(data);
        _buttonList.Add(button);
        // Content is sized to one row more than the count. For example, three 40-unit rows give a
        // content height of 160.
        GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 0, height * _buttonList.Count + height);
    }

    public void SelectItem(string name)
    {
        if (null != _selectedButton)
        {
            _selectedButton.CheckUnselect();
        }

        ToolUI_Button findButton = null;
        for (int i = 0; i < _buttonList.Count; ++i)
        {
            // The first button with a matching name wins, and a later duplicate name is never
            // selected.
            if (_buttonList[i].name == name)
            {
                findButton = _buttonList[i];
                break;
            }
        }        

        if (null != findButton)
        {
            ScrollRect.SetVerticalPosition(Mathf.Abs(findButton.transform.localPosition.y));            
        }
        else
        {
            // No match scrolls to the top, because ToolUI_Scroll turns a position of 1 into a
            // normalized value close to 1.
            ScrollRect.SetVerticalPosition(1);
        }

        _selectedButton = findButton;
        if (null != _selectedButton)
        {
            _selectedButton.CheckSelect();
        }
    }

    public void ClickButton(string name)
    {
        if (null != ClickEvent)
        {
            ClickEvent(name);
        }
    }

    public void RemoveAllButton()
    {
        for (int i = 0; i < _buttonList.Count; ++i)
        {
            Destroy(_buttonList[i].gameObject);
        }

        _buttonList.Clear();
    }  

    public void SetVerticalPosition(float value)
    {
        ScrollRect.SetVerticalPosition(value);
    }
}
