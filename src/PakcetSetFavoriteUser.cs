using UnityEngine;

/// <summary>
/// Derives from MonoBehaviour, not PacketBase, so it has no packet id or send data.
/// </summary>
public class PakcetSetFavoriteUser : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	
	}

	// Update is called once per frame
	void Update()
	{
	
	}
}
