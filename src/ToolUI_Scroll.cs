/*
 * A ScrollRect that can scroll its content so that a given distance below the content's top sits
 * at the top of the viewport.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ToolUI_Scroll : ScrollRect 
{
    public float Width
    {
        get { return GetComponent<RectTransform>().rect.width; }
    }

    public void SetVerticalPosition(float positionY)
    {
        float contentHeight = content.rect.height;        
        float scrollHeight = GetComponent<RectTransform>().rect.height;        
        // The position is taken as a share of the scrollable overflow, and only the upper bound is
        // clamped. For example, content 400, viewport 200 and positionY 80 give 0.4, so the
        // normalized position is 0.6. Since a normalized position of 1 is the top, a larger share
        // moves the view further down.
        float value = positionY / (contentHeight - scrollHeight);
        value = (1 < value) ? 1 : value;
        verticalNormalizedPosition = 1 - value;        
    }
}
