using UnityEngine;

public class testScript_animationEnlargement : MonoBehaviour {

	ParticleSystem eff;

	// Use this for initialization
	void Start () {
		eff = gameObject.GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		// Grows start size by one unit per second with no upper limit.
		eff.startSize += Time.deltaTime;

	}
}
