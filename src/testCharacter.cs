using UnityEngine;

public class euler : MonoBehaviour {
	public float xPos;
	public float yPos;
	public float zPos;

	public float LxPos;
	public float LyPos;
	public float LzPos;

	// Use this for initialization
	void Start () {
		gameObject.transform.rotation = Quaternion.Euler(new Vector3(xPos,yPos,zPos));

		// Translate works in local space after the rotation, so the offsets move along the rotated
		// axes.
		transform.Translate(LxPos,LyPos,LzPos);
	}
	
	// Update is called once per frame
	void Update () {
	}
}

public class testCharacter : MonoBehaviour {

	public SkeletonAnimation character;
	public float AnimationMix = 0.2f;
	// Use this for initialization
	void Start () {
		
		// The mix is set on the data asset rather than on this instance, so it affects every
		// character using that asset.
		character.skeletonDataAsset.defaultMix = AnimationMix;
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Each state loops on track 0 and uses the enum name as the animation name, so the names must
	/// match the skeleton's animations.
	/// </summary>
	public void Wait(){
		character.skeletonDataAsset.GetAnimationStateData().DefaultMix = AnimationMix;
		character.state.SetAnimation(0, BaseCharacter.State.Wait.ToString(), true);
	}
	public void Run(){
		character.skeletonDataAsset.GetAnimationStateData().DefaultMix = AnimationMix;
		character.state.SetAnimation(0, BaseCharacter.State.Run.ToString(), true);
	}
	public void Attack(){
		character.skeletonDataAsset.GetAnimationStateData().DefaultMix = AnimationMix;
		character.state.SetAnimation(0, BaseCharacter.State.Attack.ToString(), true);
	}
	public void Hit(){
		character.skeletonDataAsset.GetAnimationStateData().DefaultMix = AnimationMix;
		character.state.SetAnimation(0, BaseCharacter.State.Hit.ToString(), true);
	}
}
