/*
 * Keeps this object on the CharacterPositon transform every frame, and snaps it there once when
 * ResetCardCharacterPosition is called.
 */
using UnityEngine;

public class MonsterPosition : MonoBehaviour 
{
    public Transform CharacterPositon;

	void Start () 
	{
	
	}
	
	void Update () 
    {
        transform.position = CharacterPositon.transform.position;
	}

    void ResetCardCharacterPosition(bool basePos)
    {
        transform.position = CharacterPositon.transform.position;
    }
}
