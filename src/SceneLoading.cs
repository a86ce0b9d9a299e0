/*
 * Fades a screen overlay, shown through its own camera, in and out around a loading step. Enabling
 * turns the camera on at alpha 0. StartLoading fades to 0.7 over 0.2 s and returns that time so
 * the caller can wait. EndLoading acts only after a start: it fades back, then turns off the
 * camera and this object.
 */
using UnityEngine;
using DG.Tweening;


public class SceneLoading : MonoBehaviour
{
	public UITexture ScreenTexture;
	public Camera _camera;
	
	private Texture2D _texture;
	private bool _start;
	private float _startEffectTime = 0.2f;
	private float _endEffectTime = 0.2f;
	private float _maxAlphaValue = 0.7f;
	
	
	void Awake()
	{
		_camera.gameObject.SetActive(false);
	}
	
	public void OnEnable()
	{
		_camera.gameObject.SetActive(true);
		ScreenTexture.alpha = 0.0f;
	}
	
	void OnDisable ()
	{
	}
	
	public float StartLoading()
	{
		_start = true;
		// SetUpdate(true) makes the tween run regardless of Time.timeScale.
		DOTween.To( UpdateAlpha, 0f, _maxAlphaValue, _startEffectTime ).SetUpdate(true);
		
		return _startEffectTime;
	}
	
	public void EndLoading ()
	{
		if ( _start == true )
		{
			if ( _endEffectTime > 0 )
				DOTween.To( UpdateAlpha, _maxAlphaValue, 0, _endEffectTime ).SetUpdate(true).OnComplete( FinishAction );
			else
				FinishAction();
		}
	}
	
	private void UpdateAlpha( float value )
	{
		ScreenTexture.alpha = value;
	}
	
	private void FinishAction()
	{
		_camera.gameObject.SetActive(false);
		gameObject.SetActive(false);
		_start = false;
	}
}
