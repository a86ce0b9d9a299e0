/*
 * Plays a frame animation on a SpriteRenderer by loading numbered frames named after its current
 * sprite and swapping them on a timer. Start builds the frame list from the name prefix,
 * AnimationCount and StageTime, then shows the first frame. Update steps forward through the
 * frames; with Pingpong it bounces back, otherwise it wraps to the start.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageAutoSpriteAnimation : MonoBehaviour
{
	public Type_StageTime StageTime;

	public int AnimationCount;
	public int StartPos;

	public float Delay = 0.2f;
	public bool Pingpong = true;
	public bool IsRandom = true;
	
	private SpriteRenderer _spriteRenderer;

	private int _currentNumber = 0;
	bool _IsForward = true;

	private float _checkDelay = 0.0f;

	private List< Sprite > _spriteList = new List<Sprite>();

	void Start()
	{
		_spriteRenderer = GetComponent<SpriteRenderer>();
		
		string name = _spriteRenderer.sprite.name;
		// Expects the sprite name to contain "ani". For example, "tree_ani01" gives the prefix
		// "tree_ani", and with AnimationCount 3 the frames tree_ani01 to tree_ani03 are loaded.
		string prefix = name.Substring( 0, name.IndexOf("ani"));
		

		prefix += "ani";
		for(int i = 1; i < AnimationCount + 1; ++i)
		{
			string path = ResourcePathManager.Instance.GetPath(prefix + i.ToString("D2"), StageTime);
			if(null != path)
			{
				Sprite sprite = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.StageImage, path);

				if( null != sprite)
					_spriteList.Add(sprite);
				else
					Debug.LogWarning("None:" + path);
			}
			else
				Debug.LogWarning("None:" + prefix + i.ToString("D2"));
		}

		// Ping-pong needs at least two frames, since the bounce jumps to Count - 2 and to 1.
		if( 2 > _spriteList.Count)
			Pingpong = false;

		_currentNumber = StartPos;
		if(true == IsRandom)
		{
			_currentNumber = Random.Range(0, AnimationCount);
			
			// Delay is randomized only when it is exactly 0.
			if(0 == Delay)
				Delay = Random.Range(0.1f, 0.3f);
		}

		if(_spriteList.Count > _currentNumber)
			_spriteRenderer.sprite = _spriteList[_currentNumber];
	}

	void Update()
	{
		if(0 >= _spriteList.Count)
			return;

		_checkDelay += Time.deltaTime;

		if(Delay < _checkDelay )
		{
			if(_IsForward)
			{
				_currentNumber++;
				if( _spriteList.Count <= _currentNumber)
				{
					if(Pingpong)
					{
						_IsForward = false;
						// With 4 frames the order is 0,1,2,3,2,1,0,1, so the end frames show once
						// per bounce.
						_currentNumber = _spriteList.Count - 2;
					}
					else
						_currentNumber = 0;
				}

			}
			else
			{
				_currentNumber--;
				if( 0 > _currentNumber)
				{
					if(Pingpong)
					{
						_IsForward = true;
						_currentNumber = 1;
					}
					else
						_currentNumber = _spriteList.Count - 1;
				}
			}

			_checkDelay = 0;
			_spriteRenderer.sprite = _spriteList[_currentNumber];
		}
	}
}
