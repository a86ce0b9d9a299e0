/*
 * Contract for a Spine skeleton component that exposes three bone-update events and a LateUpdate
 * call.
 */
using UnityEngine;
using Spine;

public interface ISkeletonAnimation {
	event UpdateBonesDelegate UpdateLocal;
	event UpdateBonesDelegate UpdateWorld;
	event UpdateBonesDelegate UpdateComplete;
	void LateUpdate ();
}
