using UnityEngine;

public class CameraFollow : MonoBehaviour 
{
	private float xMargin = 5.3f;		// Distance in the x axis the player can move before the camera follows.
	private float xSmooth = 3f;			// How smoothly the camera catches up with it's target movement in the x axis.
	private float maxX = 13;				// The maximum x coordinate the camera can have.
	private float minX;					// The minimum x coordinate the camera can have.
	private Vector3 _cameraPos;
	
	public float XMargin
	{
		set{ xMargin = value; }
	}


	public Transform Target
	{
        get;
		set;
	}
	
	
	/// <summary>
	/// Only x is changed afterwards; y and z stay at the starting values.
	/// </summary>
	void Awake ()
	{
		// Get the initial position of the camera
		_cameraPos = transform.position;
	}
	
	
	bool CheckXMargin ()
	{
		if ( null == Target )
            return false;

        return Mathf.Abs(transform.position.x - Target.position.x) < xMargin;
	}
	
	
	void Update () 
	{
		TrackTarget();
	}
	
	
	void TrackTarget ()
	{
        if ( null == Target )
            return;

        // The camera sits xMargin ahead of the target, clamped to minX (default 0) and maxX. A
        // target at 10 gives 15.3, which is clamped to 13.
        _cameraPos.x = Target.position.x + xMargin;
		// Limit those values to the maximum to be shown on Camera.
        if (maxX < _cameraPos.x)
        {
            _cameraPos.x = maxX;
        }
        else if (minX > _cameraPos.x)
        {
            _cameraPos.x = minX;
        }
		transform.position = _cameraPos;
	}
}
