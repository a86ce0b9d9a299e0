/*
 * Destroys its own game object when DestroyEffectObj is called or when the object is disabled.
 */
using UnityEngine;

public class GuildFacilityDonateEffectDestroyCS : MonoBehaviour
{
    public void DestroyEffectObj()
    {
        Destroy(gameObject);
    }

    void OnDisable()
    {
        Destroy(gameObject);
    }
}
