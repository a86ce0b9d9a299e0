/*
 * Fades a SpriteRenderer's alpha back and forth between two values. PlayAnimation sets the start
 * alpha and a per-second rate, and Update accumulates the alpha until it reaches the target.
 * FinishAlpha then stops updating, and a coroutine waits a random 0–2 seconds, swaps the endpoints
 * and plays again.
 */
using UnityEngine;
using System.Collections;

public class StageBlinkAnimation : MonoBehaviour
{
	private SpriteRenderer _sprite;
	private Color _color;

	public float AlphaFrom;
	public float AlphaTo = 1.0f;
	public float Duration = 0.5f;
	public float Delay;
	public bool IsRandom = true;

	private bool _update;
	private bool _isIncrease = true;

	private float _accValue = 0.0f;
	private float _increaseValue = 0.0f;

	private void Start()
	{
		_sprite = GetComponent<SpriteRenderer>();
		_color = _sprite.color;
		
		if(null != _sprite)
		{
			if(IsRandom)
			{
				AlphaFrom = Random.Range(0.0f, 0.1f);
				AlphaTo = Random.Range(0.9f, 1.0f);
				Duration = Random.Range(1.0f, 3.0f);
			}
			
			PlayAnimation();
		}
	}

	private void Update()
	{
		if(_update)
		{
			_accValue += _increaseValue * Time.deltaTime;
			UpdateAlpha(_accValue);

			if(_isIncrease)
			{
				if(AlphaTo <= _accValue)
					FinishAlpha();
			}
			else
			{
				// The falling phase ends once the value drops to AlphaTo; the last frame's step
				// can pass slightly beyond it.
				if(AlphaTo >= _accValue)
					FinishAlpha();
			}
		}
	}
	
	private void PlayAnimation()
	{
		UpdateAlpha(AlphaFrom);

		_accValue = AlphaFrom;
		
		// 업데이트 시작
		_update = true;
		float alphaDiff = AlphaTo - AlphaFrom;
		// Example: going from 0.05 to 0.95 over 2 seconds gives 0.45 per second; the swapped phase
		// uses -0.45.
		_increaseValue = alphaDiff / Duration;

		_isIncrease = AlphaTo > AlphaFrom;
	}
	
	private void UpdateAlpha(float value)
	{
		_color.a = value;
		_sprite.color = _color;
	}
	
	private void FinishAlpha()
	{
		// 업데이트 중지
		_update = false;
		
		
		StartCoroutine(NextAnimation());
	}

	IEnumerator NextAnimation()
	{
		Delay = Random.Range(0.0f, 2.0f);
		yield return new WaitForSeconds(Delay);

		float temp = AlphaFrom;
		AlphaFrom = AlphaTo;
		AlphaTo = temp;
		
		PlayAnimation();

		yield return null;
	}
}
