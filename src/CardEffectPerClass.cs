/*
 * Cross-fades two UI texture slots in a loop: one slot shows a random image, then the other slot's
 * image fades in over it. OnEnable primes both slots. Update switches between a show timer and a
 * fade timer, swapping which slot counts as visible. GetRandomTextureIndex keeps the two images
 * picked as a pair different.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardEffectPerClass : MonoBehaviour {
	#region Inspector Attribute
	
	/// <summary>
	/// 텍스쳐를 보여줄 UI 들
	/// </summary>
	public UITexture[] TextureUIList;

	/// <summary>
	/// 보여줄 텍스쳐 이미지 리스트
	/// </summary>
	public Texture[] EffectTextureList;
	
	#endregion
	
	#region Value
	
	private float _checkTime;
	private float _showDelay = 0.7f;
	private float _changeDelay = 0.7f;

	private List<int> _currentUsedTextureIndex = new List<int>();
	
	/// <summary>
	/// 현재 보여지고 있는 텍스쳐 인덱스.
	/// </summary>
	private int _visibleIndex;
	/// <summary>
	/// With the visible slot defaulting to 0, slots 0 and 1 form the pair, so TextureUIList needs
	/// at least two entries.
	/// </summary>
	private int _hideIndex = 1;

	private State _currentState;
	
	private float _alphaUpdateValue;
	
	#endregion
	
	#region Main Method
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	/// <summary>
	/// 현재 상자가 보여짐 오브젝트
	/// </summary>
	void OnEnable ()
	{
		_currentState = State.Show;

		TextureUIList[_visibleIndex].alpha = 1;
		TextureUIList[_hideIndex].alpha = 0;
		TextureUIList[_visibleIndex].mainTexture = EffectTextureList[GetRandomTextureIndex()];
		TextureUIList[_hideIndex].mainTexture = EffectTextureList[GetRandomTextureIndex()];

		// This is the alpha change per second that finishes a fade in the change delay: 1 / 0.7 ≈
		// 1.43, so after 0.7 s one slot has gone from 0 to 1 and the other from 1 to 0.
		_alphaUpdateValue = 1 / _changeDelay;
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch( _currentState )
		{
		case State.Show:
			_checkTime += Time.deltaTime;
			if( _showDelay < _checkTime )
			{
				_checkTime = 0;
				_currentState = State.Change;
				// Swap the slots first, so the image preloaded into the hidden slot is the one
				// that fades in.
				int temp = _visibleIndex;
				_visibleIndex = _hideIndex;
				_hideIndex = temp;
			}
			break;
		case State.Change:
			_checkTime += Time.deltaTime;
			if( _changeDelay < _checkTime )
			{
				// Snap the alphas to exact values, because per-frame steps rarely land on 0 and 1.
				// Then load a fresh image into the slot that just faded out.
				TextureUIList[_visibleIndex].alpha = 1;
				TextureUIList[_hideIndex].alpha = 0;
				TextureUIList[_hideIndex].mainTexture = EffectTextureList[GetRandomTextureIndex()];
				_checkTime = 0;
				_currentState = State.Show;
			}
			else
			{
				TextureUIList[_visibleIndex].alpha += (_alphaUpdateValue*Time.deltaTime);
				
				TextureUIList[_hideIndex].alpha -= (_alphaUpdateValue*Time.deltaTime);
			}
			break;
		}

	}
	
	#endregion

	private int GetRandomTextureIndex()
	{
		bool isUnique = true;
		int index = 0;
		while(true)
		{
			index = Random.Range(0, EffectTextureList.Length);
			// Only the current pair is remembered. Once two picks are stored the list is cleared,
			// so the pick made after a fade can match the image still on screen. A second pick
			// must differ from the first, which needs at least two textures.
			if(2 <= _currentUsedTextureIndex.Count)
			{
				_currentUsedTextureIndex.Clear();
			}
			
			isUnique = true;
			for(int i=0; i<_currentUsedTextureIndex.Count; i++)
			{
				if(index == _currentUsedTextureIndex[i])
				{
					isUnique = false;
					break;
				}
			}
			
			if(isUnique)
			{
				_currentUsedTextureIndex.Add(index);
				break;
			}
		}
		
		return index;
	}
	
	private enum State
	{
		Show,
		Change,
	}
}
