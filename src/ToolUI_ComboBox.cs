/*
 * A drop-down made of a button showing the current text, a Box holding a ToolUI_ListContent of
 * items, and an OutButton shown only while the box is open. Clicks from list items come back
 * through ListContent's ClickEvent into ClickButton, which sets the text, closes the box and
 * forwards the name to ItemClickEvent. Items are matched by GameObject name, which
 * ToolUI_ListItem.SetData sets from the item data.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToolUI_ComboBox : MonoBehaviour 
{
    public delegate void ButtonClickDelegate();
    public delegate void ItemClickDelegate(string name);
    public ButtonClickDelegate ButtonClickEvent { get; set; }
    public ItemClickDelegate ItemClickEvent { get; set; }

    public Object ButtonObject;
    public GameObject Box;
    public GameObject OutButton;

    public Text ComboButtonText;
    public ToolUI_ListContent ListContent;
           
    public Transform ClickMoveTransform;    
    
    
    void Awake()
    {
        // The box starts closed, and OutButton always mirrors the box's open state.
        Box.SetActive(false);
        OutButton.SetActive(false);
        ListContent.ButtonObject = ButtonObject;
        ListContent.ClickEvent = ClickButton;
        // This defaults to the combo itself. ToolUI_MonsterInfoCombo.Start runs after this and
        // points it at its own row instead.
        ClickMoveTransform = transform;
    }

    public string SelectedName
    {
        get { return ComboButtonText.text; }
        set { ComboButtonText.text = value; }
    }

    public void ClickComboButton()
    {
        if (null != ButtonClickEvent)
        {
            ButtonClickEvent();
        }

        // Toggles the box open or shut. ButtonClickEvent fires before the toggle on both opening
        // and closing.
        Box.SetActive(!Box.activeSelf);
        OutButton.SetActive(Box.activeSelf);
        
        if (Box.activeSelf)
        {
            ListContent.SelectItem(ComboButtonText.text);            
            // uGUI draws the last sibling on top, so the opened list is drawn above neighbouring
            // rows.
            ClickMoveTransform.SetAsLastSibling();
        }
    }
    
    public void ClickButton(string name)
    {
        ComboButtonText.text = name;
        Box.SetActive(false);        
        OutButton.SetActive(false);

        if (null != ItemClickEvent)
        {
            ItemClickEvent(name);
        }
    }        

    public void AddItem(ToolUI_ListItem.Data data)
    {
        ListContent.AddItem(data);
    }

    public void SelectItem(string name)
    {
        // An empty name leaves both the text and the highlight as they were.
        // ToolUI_MonsterInfoCombo depends on this for the Origin fields, which pass an empty
        // value.
        if (string.Empty != name)
        {
            ComboButtonText.text = name;
            ListContent.SelectItem(name);
        }
    }

    public void RemoveAllItems()
    {
        ComboButtonText.text = string.Empty;
        ListContent.RemoveAllButton();
    }
}
