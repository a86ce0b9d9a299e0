/*
 * Sends AnimationDestroy to every object under the root when it starts, with no error if nothing
 * handles it.
 */
using UnityEngine;


/// <summary>
/// Log背景アニメーション抑制
/// </summary>
class LogBackgroundAnimationInactivator : MonoBehaviour {
    //
    // Overridings
    //
    void Start()
    {
        transform.root.BroadcastMessage("AnimationDestroy", SendMessageOptions.DontRequireReceiver);
    }
}
