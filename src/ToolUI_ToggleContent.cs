/*
 * Builds a vertical list of ToolUI_Toggle items inside a ToolUI_Scroll, all registered to this
 * object's ToggleGroup. It can switch one toggle on by name or index, which also announces the
 * switch and scrolls to it, and it can remove them all. The layout uses the same pitch and content
 * sizing as ToolUI_ListContent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ToolUI_ToggleContent : MonoBehaviour 
{
    public Object ToggleObject;
    public ToolUI_Scroll ScrollRect;

    private List<ToolUI_Toggle> _toggleList = new List<ToolUI_Toggle>();    

	void Start () {
	
	}
    
    void AddToggle(string name)                                 //토글 리스틀 붙임
    {
        GameObject obj = Instantiate(ToggleObject) as GameObject;
        
        ToolUI_Toggle toggle = obj.GetComponent<ToolUI_Toggle>();        
        toggle.name = name;
        toggle.SetText(name);
        toggle.SetToggleGroup(GetComponent<ToggleGroup>());
        obj.GetComponent<RectTransform>().SetParent(transform);
        obj.transform.localScale = Vector3.one;

        // The pitch is the toggle height plus 10. The nth toggle, counting from zero, is placed at
        // -n*pitch, and the content is sized to one pitch more than the count.
        float height = toggle.Height + 10;
        obj.transform.localPosition = new Vector3(0, -(height * _toggleList.Count), 0);
        _toggleList.Add(toggle);
        GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 0, height * _toggleList.Count + height);
    }

    void SetOnToggleByName(string name)                             //이름에 해당하는 토글 On.
    {
        ToolUI_Toggle findToggle = null;
        for (int i = 0; i < _toggleList.Count; ++i)
        {
            // There is no break, so when names repeat the last matching toggle wins.
            if (_toggleList[i].name == name)
            {
                findToggle = _toggleList[i];
            }
        }

        SetToggle(findToggle);
    }

    void SetOnToggleByIndex(int index)
    {
        SetToggle(_toggleList[index]);
    }

    void SetToggle(ToolUI_Toggle toggle)                            //토글에 해당하는 리스트로 이동
    {
        if (null == toggle)
        {
            // A missing name falls back to the first toggle. With an empty list this indexing
            // throws an ArgumentOutOfRangeException.
            toggle = _toggleList[0];
        }

        toggle.Toggle.isOn = true;
        // On(true) is called directly, so the OnToggle broadcast is sent even if isOn was already
        // true.
        toggle.On(true);
        ScrollRect.SetVerticalPosition(Mathf.Abs(toggle.transform.localPosition.y));
    }

    void OnToggle(string name)
    {
    }

    void RemoveAllToggle()                     //토글 다 지움
    {
        for (int i = 0; i < _toggleList.Count; ++i)
        {
            // The toggle is unregistered and detached from the group before it is destroyed, so
            // the ToggleGroup is not left holding a destroyed toggle.
            GetComponent<ToggleGroup>().UnregisterToggle(_toggleList[i].Toggle);
            _toggleList[i].SetToggleGroup(null);
            Destroy(_toggleList[i].gameObject);
        }

        _toggleList.Clear();
    }

	void Update () {
	
	}
}
