/*
 * Keeps a BP gauge and a remaining-charge timer current while the object is enabled. Enabling
 * refreshes the user's BP charge, shows Exp, and starts a coroutine that recalculates once per
 * second. The info panel is visible only while pressed, and the countdown text is rebuilt only
 * then. BP charge is refreshed again on disable and destroy, if the user manager still exists.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class CheckBpCharge : MonoBehaviour
{
    public GameObject Info;
    public UILabel Exp;
    public UILabel ApRemainSecons;

    private StringBuilder _apRemainSeconsString = new StringBuilder();

    void Start()
    {
        Info.SetActive(false);
    }

    void OnEnable()
    {
        // The charge is refreshed before Exp is read, so the first values shown are current.
        Singleton<UserManager>.Instance.UserData.UpdateChargeBp();
        Exp.text = Singleton<UserManager>.Instance.UserData.Exp.ToString();
        StartCoroutine(bpChecker());
    }

    void OnDestroy()
    {
        if (null != Singleton<UserManager>.Instance)
        {
            Singleton<UserManager>.Instance.UserData.UpdateChargeBp();
        }
    }

	void OnDisable()
	{
        if (null != Singleton<UserManager>.Instance)
        {
            Singleton<UserManager>.Instance.UserData.UpdateChargeBp();
        }
	}

    public void PressInfo()
    {
        Info.SetActive(true);
    }
    public void ReleaseInfo()
    {
        Info.SetActive(false);
    }

    /// <summary>
    /// The loop never ends by itself; it stops when the component is disabled, because Unity halts
    /// coroutines then.
    /// </summary>
    IEnumerator bpChecker()
    {
        while (true)
        {
            SetGauge();
            yield return new WaitForSeconds(1f);
        }
    }
    void SetGauge()
    {
        float remainSeconds = Singleton<UserManager>.Instance.UserData.ChargeBp;
        if (Info.activeSelf)
        {
            // Example: 125 seconds formats as "2m 5s". The builder is emptied after each use, so
            // the text never piles up.
            _apRemainSeconsString.AppendFormat("{0}m {1}s", (int)(remainSeconds / 60f), (int)(remainSeconds % 60f));
            ApRemainSecons.text = _apRemainSeconsString.ToString();
            _apRemainSeconsString.Remove(0, _apRemainSeconsString.ToString().Length);
        }

        // Requires a LobbyManagement component on this same object; the gauge gets the current and
        // maximum BP.
        transform.GetComponent<LobbyManagement>().SetBpGauge(Singleton<UserManager>.Instance.UserData.Bp, Singleton<UserManager>.Instance.UserData.MaxBp);
    }
}
