using UnityEngine;

/// <summary>
/// This component is empty and adds no behaviour to its object.
/// </summary>
public class _GuildBattleTest : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
