/*
 * Relays each centered child of the grid to every object under the root as a GridOnCenterObjectIs
 * message.
 */
using UnityEngine;

public class GridCenteredOnObject : MonoBehaviour {

	void Start () {
        GetComponent<UICenterOnChild>().onCenter = CenteredOnObjectIs;
	}

    void CenteredOnObjectIs(GameObject obj)
    {
        transform.root.BroadcastMessage("GridOnCenterObjectIs", obj);
    }
}
