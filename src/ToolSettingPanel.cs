/*
 * Holds references to a result text and an input field, with no behavior.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToolSettingPanel : MonoBehaviour
{
    public Text ResultText;
    public InputField InputField;
}
