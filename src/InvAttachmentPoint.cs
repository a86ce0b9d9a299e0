using UnityEngine;

/// <summary>
/// This script is meant to be put on an empty GameObject that serves as a positional
/// and rotational reference point for adding items. For example a transform that defines
/// where to put the hat, where the weapon is, etc. You won't need a lot of these.
/// </summary>
///
[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the prefab to the child game object.
	/// </summary>
	public GameObject Attach (GameObject prefab)
	{
		// Passing the same prefab again returns the existing child without creating a new one.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;
			// The old child is destroyed first, so passing null just clears this point.
			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;
				Transform ct = mChild.transform;
				// Parenting keeps world values, so the local values are reset to place the child
				// exactly on this point at unit scale.
				ct.parent = t;
				ct.localPosition = Vector3.zero;
				ct.localRotation = Quaternion.identity;
				ct.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
