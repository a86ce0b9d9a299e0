/*
 * Throttles the scroll sound: after one plays, later calls are ignored until a coroutine has added
 * up more than 0.4 seconds of frame time.
 */
using UnityEngine;
using System.Collections;

public class CardScrollSound : MonoBehaviour {

    public void PlayCardScrollSount()
    {
        if(_sountTrigger == true)
        {
            Debug.Log("scroll sound played");
            Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Scroll);
            _sountTrigger = false;
            StartCoroutine(soundTrigger());
        }
        
    }

    bool _sountTrigger = true;
    float time = 0.0f;

    IEnumerator soundTrigger()
    {
        while (_sountTrigger == false)
        {
            time += Time.deltaTime;
            yield return null;

            // The check runs after the yield, so the trigger reopens on the first frame where the
            // summed time exceeds 0.4 s, and time is reset once the loop exits.
            if(time > 0.4f)
            {
                _sountTrigger = true;
            }
        }
        time = 0.0f;
    }
}
