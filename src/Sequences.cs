using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour {
	
	public Transform target;
	
	void Start () {
		Sequence mySequence = DOTween.Sequence();
		// Add a movement tween at the beginning
		mySequence.Append(target.DOMoveY(2, 1));
		// Add a relative horizontal movement tween as soon as the previous one is finished
		mySequence.Append(target.DOMoveX(4, mySequence.Duration()).SetRelative());
	}

}
