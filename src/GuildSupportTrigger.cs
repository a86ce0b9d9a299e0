/*
 * Spawns the pray or support animation as a child at unit scale and zero local position.
 * SupportAnimClosed destroys the instance spawned last.
 */
using UnityEngine;

public class GuildSupportTrigger : MonoBehaviour
{
    public GameObject prayAnim;
    public GameObject supportAnim;
    GameObject temp = null;

    void PrayAnimOn()
    {
        temp = Instantiate(prayAnim) as GameObject;
        temp.transform.parent = gameObject.transform;
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = Vector3.zero;
    }

    void SupportAnimOn()
    {
        temp = Instantiate(supportAnim) as GameObject;
        temp.transform.parent = gameObject.transform;
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Clearing temp makes a repeated close message do nothing.
    /// </summary>
    void SupportAnimClosed()
    {
        if (temp != null)
        {
            Destroy(temp);
            temp = null;
        }
    }
}
