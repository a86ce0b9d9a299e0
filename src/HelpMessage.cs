/*
 * Shows a given help string by setting the assigned label's text.
 */
using UnityEngine;

public class HelpMessage : MonoBehaviour
{
    public UILabel helpLabel;

    public void SetHelpMessage(string helpText)
    {
        helpLabel.text = helpText;
    }
}
