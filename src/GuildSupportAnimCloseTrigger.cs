/*
 * Broadcasts SupportAnimClosed from the root on each disable after the first; the first disable
 * only sets SecondRun.
 */
using UnityEngine;

public class GuildSupportAnimCloseTrigger : MonoBehaviour
{

    bool SecondRun = false;

    void OnDisable()
    {
        if (SecondRun)
        {
            transform.root.BroadcastMessage("SupportAnimClosed");
        }
        else
        {
            SecondRun = true;
        }
    }
}
