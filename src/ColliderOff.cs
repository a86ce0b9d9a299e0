/*
 * Switches the BoxCollider off and turns it back on after 0.6 seconds. Calling on() directly
 * re-enables it at once.
 */
using UnityEngine;
using System.Collections;

public class ColliderOff : MonoBehaviour
{
    public void on()
    {
        gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    public void off()
    {
        gameObject.GetComponent<BoxCollider>().enabled = false;
        StartCoroutine("wait");
    }

    private IEnumerator wait()
    {
        yield return new WaitForSeconds(0.6f);
        on();
    }
}
