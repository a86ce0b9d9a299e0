/*
 * Shows a supporter's name on a UILabel and colours it, together with the attached support time
 * label, by supporter type. User_Guild and Event get their own colours, and any other type falls
 * back to TeamNameColor. The countdown is passed through to UserSupportTimeLabel.
 */
using UnityEngine;

public class UserNameLabel : MonoBehaviour
{
    public enum ObjectName
    {
        UserNameLabel = 0
    }

    public enum ObjectPoolName
    {
        UserNameLabel = 0
    }

    public Color UserAndGuildNameColor;
    public Color TeamNameColor;
    public Color EventNameColor;

    public UserSupportTimeLabel SupportTimeLabel;

    public void SetColor(SupportCharacter.SupportCharacterType type)
    {
        // This default applies to every type the switch does not list.
        Color newColor = TeamNameColor;
        switch (type)
        {
            case SupportCharacter.SupportCharacterType.User_Guild:
                newColor = UserAndGuildNameColor;
                break;
            case SupportCharacter.SupportCharacterType.Event:
                newColor = EventNameColor;
                break;
        }

        GetComponent<UILabel>().color = newColor;
        // Both labels share the colour, so the name and the countdown always match.
        SupportTimeLabel.gameObject.GetComponent<UILabel>().color = newColor;
    }

    public void SetName(string name)
    {
        GetComponent<UILabel>().text = name;
    }

    public void SetSupportCountdown(int sec)
    {
        SupportTimeLabel.SetSupportCountdown(sec);
    }
}
