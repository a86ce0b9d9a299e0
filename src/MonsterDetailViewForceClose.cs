/*
 * Removes this detail view object by destroying its own GameObject.
 */
using UnityEngine;

public class MonsterDetailViewForceClose : MonoBehaviour 
{
	private void DetailViewForceClose()
	{
		Destroy(this.gameObject);
	}
}
