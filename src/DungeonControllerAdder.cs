/*
 * Adds a DungeonController to this GameObject when this component starts.
 */
using UnityEngine;

public class DungeonControllerAdder : MonoBehaviour {

    private DungeonController _dungeonController            = null;

    private void Start() {
        _dungeonController = gameObject.AddComponent<DungeonController>();
    }
}
