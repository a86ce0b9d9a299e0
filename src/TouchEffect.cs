using UnityEngine;
using PathologicalGames; // required for SpawnPool

/// <summary>
/// Returns itself to the pool when its animation event fires.
/// </summary>
public class TouchEffect : MonoBehaviour {
    // This is called from an animation event near the end of the animations
    // to tell the pool where we came from, and to depool me so I can Spawn again later.
    public void FinishAnimation() {
        // SpawnPool must be set by the spawner first, as TouchCamera does on every spawn.
        SpawnPool.Despawn( transform );
    }

    // This is the property that we set from the calling script to remember our origins
    public SpawnPool SpawnPool { private get; set; }
}
