/*
 * Flashes a Spine character grey after a hit by tinting every renderer material with the
 * Spine/SkeletonColor shader. Play starts the flash, and Update raises the tint to _maxValue and
 * then lowers it. OnWillRenderObject pushes the current colour to the materials only while a flash
 * runs. Stop ends it early.
 */
using UnityEngine;

[RequireComponent(typeof(SkeletonAnimation))]
public class CharacterBlink : MonoBehaviour
{
	Shader _shader = null;
	bool _changeColor = false;
	bool _invers = false;

	float _startDuration = 0.0f;
	float _endDuration = 0.4f;

	float _startUpdateValue = 0.0f;
	float _endUpdateValue = 0.0f;

	float _maxValue = 0.7f;

	Color _color = new Color(0f, 0f, 0f, 0f);

	public void Start()
	{
		_shader = Shader.Find("Spine/SkeletonColor");

		// A zero duration becomes a rate of 1000 per second, which passes 0.7 in any normal frame,
		// so the tint jumps to its peak at once.
		if (_startDuration == 0.0f)
			_startUpdateValue = 1000.0f;
		else
			_startUpdateValue = _maxValue / _startDuration;

		if (_endDuration == 0.0f)
			_endUpdateValue = 1000.0f;
		else
			_endUpdateValue = _maxValue / _endDuration;
	}

	public void Play()
	{
		_color.r = 0.0f;
		_color.g = 0.0f;
		_color.b = 0.0f;
		_color.a = 0;

		_changeColor = true;
		_invers = false;
	}

	public void Stop()
	{
		if (_changeColor && null != _shader)
		{
			// Clear the tint so a flash stopped partway does not leave the character grey.
			_color.r = 0.0f;
			_color.g = 0.0f;
			_color.b = 0.0f;
			for( int i = 0; i < renderer.materials.Length; ++i )
				renderer.materials[i].color = _color;
		}
		_changeColor = false;
		_invers = false;
	}

	void Update()
	{
		if (_changeColor && null != _shader)
		{
			if (_invers == false)
			{
				_color.r += _startUpdateValue * Time.deltaTime;
				_color.g = _color.r;
				_color.b = _color.r;

				if (_color.r > _maxValue)
				{
					_color.r = _maxValue;
					_color.g = _maxValue;
					_color.b = _maxValue;
					_invers  = true;
				}
			}
			else
			{
				_color.r -= _endUpdateValue * Time.deltaTime;
				_color.g = _color.r;
				_color.b = _color.r;

				// The flash ends on the frame the value goes negative, and nothing is pushed after
				// that frame.
				if (_color.r < 0)
				{
					_invers = false;
					_changeColor = false;
				}
			}
		}
	}

	void OnWillRenderObject()
	{
		if (_changeColor && null != _shader)
		{
			for( int i = 0; i < renderer.materials.Length; ++i )
			{
				renderer.materials[i].shader = _shader;
				renderer.materials[i].color  = _color;
			}
		}
	}
}
