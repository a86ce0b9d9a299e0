/*
 * Clamps the main camera's x to between 0 and 13 each frame, and moves the Near, Ground, Far and
 * Sky child layers to that x times a per-layer rate, for parallax.
 */
using UnityEngine;

public class StageCamera : MonoBehaviour
{
	private Transform near;
	private Transform ground;
	private Transform far;
	private Transform sky;

	public float NearRate = -2.0f;
	public float GroundRate = 0.0f;
	public float FarRate = 0.8f;
	public float SkyRate = 0.9f;


	Vector2 cameraStart;
	Vector2 cameraEnd;

	Vector3 cameraPos;
	Vector3 backPos;
	

	Camera mainCamera;


	void Awake()
	{
	}
	
	void Update()
	{
		// The camera and child layers are looked up lazily here and retried while no main camera
		// exists.
		if(null == mainCamera)
		{
			mainCamera = Camera.main;

			near = transform.Find("Near");
			ground = transform.Find("Ground");
			far = transform.Find("Far");
			sky = transform.Find("Sky");

			cameraStart.x = 0;
			cameraEnd.x = 13;
		}

		if( null != mainCamera)
		{
			cameraPos = mainCamera.transform.position;
			cameraPos.x = Mathf.Clamp(mainCamera.transform.position.x, cameraStart.x, cameraEnd.x);

			backPos = near.localPosition;
			// Example: camera x 10 places Near at -20, Ground at 0, Far at 8 and Sky at 9.
			backPos.x = cameraPos.x * NearRate;
			near.localPosition = backPos;
			
			backPos = ground.localPosition;
			backPos.x = cameraPos.x * GroundRate ;
			ground.localPosition = backPos;
			
			backPos = far.localPosition;
			backPos.x = cameraPos.x * FarRate;
			far.localPosition = backPos;
			
			backPos = sky.localPosition;
			backPos.x = cameraPos.x * SkyRate;
			sky.localPosition = backPos;

			mainCamera.transform.position = cameraPos;
		}
	}
}
