/*
 * At Start, finds the spawned animation panel; when triggered, it asks the panel's
 * ScoutResultAnimationManager to start the character step.
 */
using UnityEngine;

public class characterAnimStarter : MonoBehaviour {

	GameObject animationRoot;
	// Use this for initialization
	void Start () {
		animationRoot = GameObject.Find("ScoutAnimPanel(Clone)");
	}
	
	public void StartCharacterIllustTrigger () {
		animationRoot.GetComponent<ScoutResultAnimationManager>().StartCharacterAnimation();
	}
	
	public void StartAuraAnimationTrigger(){
	}
}
