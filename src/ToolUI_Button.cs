/*
 * A uGUI Button that runs the normal click handling first and then reports its own GameObject name
 * through ClickEvent. List code uses it to set the button's width and vertical place. Highlighting
 * saves the Image's current colour and paints it yellow, and unselecting puts the saved colour
 * back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ToolUI_Button : Button
{
    public delegate void ClickDelegate(string name);
    public ClickDelegate ClickEvent { get; set; }
    private Color _originColor;

    public float Height
    {
        get { return GetComponent<RectTransform>().rect.height; }
    }


    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);

        if (null != ClickEvent)
        {
            ClickEvent(name);
        }
    }

    public void SetWidth(float width)
    {
        GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, width);
    }

    public void SetPositionY(float posY)
    {
        transform.localPosition = new Vector3(0, posY, 0);
    }


    public void CheckSelect()
    {
        Image image = GetComponent<Image>();
        if (null != image)
        {
            // A second CheckSelect without a CheckUnselect in between would save yellow as the
            // original colour. ToolUI_ListContent.SelectItem avoids this by always unselecting the
            // previous button first.
            _originColor = image.color;
            image.color = Color.yellow;
        }
    }

    public void CheckUnselect()
    {
        Image image = GetComponent<Image>();
        if (null != image)
        {
            image.color = _originColor;
        }
    }
}
