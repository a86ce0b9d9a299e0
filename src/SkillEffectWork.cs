using UnityEngine;


/// <summary>
/// This component holds only the _skillLink field and adds no behaviour.
/// </summary>
public class SkillEffectWork : MonoBehaviour {
	int _skillLink = 1;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}	
}
