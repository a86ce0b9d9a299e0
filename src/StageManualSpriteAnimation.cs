/*
 * Cycles a SpriteRenderer through the inspector-set SpriteList. It advances one frame each time
 * more than Delay seconds pass and wraps to the first frame; an empty list changes nothing.
 */
using UnityEngine;

public class StageManualSpriteAnimation : MonoBehaviour
{
	public Sprite[] SpriteList;

	public float Delay = 0.3f;

	private int _currentNumber = 0;
	private float _checkDelay = 0.0f;
	private SpriteRenderer _spriteRenderer;

	void Start()
	{
		_spriteRenderer = GetComponent<SpriteRenderer>();
	}

	void Update()
	{
		if(0 >= SpriteList.Length )
			return;

		_checkDelay += Time.deltaTime;

		if(Delay <_checkDelay )
		{
			_currentNumber++;
			if( SpriteList.Length <= _currentNumber)
			{
				_currentNumber = 0;
			}
			
			_checkDelay = 0;
			_spriteRenderer.sprite = SpriteList[_currentNumber];
		}
	}
}
