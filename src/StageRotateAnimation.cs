using UnityEngine;

/// <summary>
/// Spins the object by RotationValue degrees per second around each axis.
/// </summary>
public class StageRotateAnimation : MonoBehaviour
{
    public Vector3 RotationValue;
    private Vector3 resultValue = Vector3.zero;


	// Use this for initialization
	void Start ()
    {
        resultValue = this.transform.localRotation.eulerAngles;

	}
	
	// Update is called once per frame
	void Update ()
    {
        // Scaling by deltaTime keeps the speed frame-rate independent; a value of (0, 0, 90) turns
        // a quarter turn each second.
        resultValue += RotationValue * Time.deltaTime;
        this.transform.localRotation = Quaternion.Euler(resultValue); 
	}
}
