/*
 * Blocks input with a collider during network waits and shows the loading indicator once a delay
 * has run out.
 */
using UnityEngine;

public class NetLoadingPanel : MonoBehaviour 
{
	public GameObject Loading;
	public GameObject Collider;
	
	float _checkTime;
	float _delayTime = 5;
	
	
	void Awake()
	{
		Loading.SetActive(false);
	}
	
	void OnEanble()
	{
		Collider.SetActive(true);
	}
	
	void OnDisable()
	{
		Loading.SetActive(false);
	}
	
	public void OffCollider()
	{
		Collider.SetActive(false);
	}
	
	public void StartLoadingCheck(float delayTime = 0)
	{
		if(Loading.activeSelf)
		{
			return;
		}
		Collider.SetActive(true);
		
		// A delay of 0 uses the default 5 seconds, a negative delay shows loading at once, and a
		// positive one is used as given.
		if(0 == delayTime)
		{
			_checkTime = _delayTime;
			Loading.SetActive(false);
		}
		else if(0 > delayTime)
		{
			Loading.SetActive(true);
		}
		else
		{
			_checkTime = delayTime;
			Loading.SetActive(false);
		}
		
	}
	
	void Update()
	{
		if(0 < _checkTime)
		{
			// Unscaled time keeps the countdown running even when the time scale is zero.
			_checkTime -= Time.unscaledDeltaTime;
			if(0 >= _checkTime)
			{
				Loading.SetActive(true);
			}
		}
	}
}
