using UnityEngine;
using PathologicalGames; // required for the SpawnPool

public class TouchCamera : MonoBehaviour {

    // Reference the SpawnPool instance that has the explosion prefabs
    private SpawnPool _spawnPool;
    /// <summary>
    /// Static, so one flag turns touch effects off for every instance.
    /// </summary>
    public static bool Enable = true;

    /// <summary>
    /// Needs a SpawnPool on this same GameObject that can spawn "TouchEffect".
    /// </summary>
    void Awake() {
        // Get the SpawnPool we need
        _spawnPool = GetComponent<SpawnPool>();
        // Kept across scene loads together with its pool and the effects it spawns.
        DontDestroyOnLoad( gameObject );
    }

    void Update() {
        // If you click with the mouse...
        if ( Enable && Input.GetMouseButtonDown( 0 ) ) {
            // prepare the cached effect
            Transform effT = _spawnPool.Spawn( "TouchEffect" );

            // position the effect at the position of the click
            effT.position = GetComponent<Camera>().ScreenToWorldPoint( Input.mousePosition );

            // tell the effect what its parent pool is so it can despawn itself later
            effT.GetComponent<TouchEffect>().SpawnPool = _spawnPool;

            // tell the animator to play the effect
            effT.GetComponent<Animator>().SetTrigger( "Play" );
        }
    }
}
