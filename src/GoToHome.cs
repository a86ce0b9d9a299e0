/*
 * Loads the Lobby scene 0.1 seconds after GoHome is called, using a coroutine.
 */
using UnityEngine;
using System.Collections;

public class GoToHome : MonoBehaviour {

    public void GoHome()
    {
        StartCoroutine("waitDot1sec");
    }

    IEnumerator waitDot1sec()
    {
        yield return new WaitForSeconds(0.1f);

        Application.LoadLevel("Lobby");
    }
}
