/*
 * When destroyOnDisable is set, destroys its GameObject as soon as this component is disabled.
 */
using UnityEngine;

class CommonAnimationInactivator : MonoBehaviour
{
    public bool destroyOnDisable = false;

    void AnimationDestroy()
    {
        Destroy(gameObject);
    }

    void OnDisable()
    {
        if (destroyOnDisable)
            AnimationDestroy();   
    }
}
