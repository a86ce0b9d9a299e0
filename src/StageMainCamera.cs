/*
 * Moves the object to the world origin when ResetStagePosition is called.
 */
using UnityEngine;

public class StageMainCamera : MonoBehaviour 
{
    void ResetStagePosition()
    {
        transform.position = Vector3.zero;
    }
}
