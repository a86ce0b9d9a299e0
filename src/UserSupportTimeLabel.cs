/*
 * Caches its UILabel in Awake and writes the countdown as plain seconds, e.g. 90 shows "90".
 */
using UnityEngine;

public class UserSupportTimeLabel : MonoBehaviour
{
    private UILabel _label;

	void Awake ()
    {
        _label = GetComponent<UILabel>();
    }

    public void SetSupportCountdown(int sec)
    {
        _label.text = sec.ToString();
    }
}
