using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour {
	
	public Transform cubeA;
	public Transform cubeB;
	
	void Start () {
		// Init DOTween (this step is actually optional, but it's a good habit).
		// Only errors are logged.
		DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
		
		// Shortcuts
		
		// animate cubeA's position using a relative endValue and yoyo loops
		cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
		
		// Target any other property by using DOTween.To
		// Also set some options directly on the tweener
		DOTween.To(()=> cubeB.position, x=> cubeB.position = x, new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
		// Same as writing "cubeB.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo)"
	}

}
