/*
 * Shakes this transform with DOTween for ShakeTime seconds, 30 units along x or y, with vibrato
 * 70.
 */
using UnityEngine;
using DG.Tweening;

public class iTweenReceiver : MonoBehaviour {
	
	public float ShakePos;
	public float ShakeTime;
	public float shakeAmount;
	
	public void ShakeHorizontal () {
		transform.DOShakePosition(ShakeTime, new Vector3(30,0,0), 70);
	}
	
	public void ShakeVertical () {
		transform.DOShakePosition(ShakeTime, new Vector3(0,30,0), 70);

	}

}
