/*
 * At start, caches the object's SpriteRenderer and BoxCollider2D, records its position, sets a
 * stored size height of 1000, and tints the sprite to half-transparent white if one exists. A
 * CharacterManager can be assigned through the property.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageColliderCheck : MonoBehaviour
{
	private SpriteRenderer _spriteRenderer;
	private BoxCollider2D _boxCollider2D;
	private CharacterManager _characterManager;

	public CharacterManager CharacterManager
	{
		get
		{
			return _characterManager;
		}
		set
		{
			_characterManager = value;
		}
	}

	private Bounds _bounds = new Bounds();
	private Vector3 _pos= new Vector3();
	private Vector3 _size= new Vector3();

	private List< BaseCharacter > _characterList = new List<BaseCharacter>();

	// Use this for initialization
	void Start()
	{
		_spriteRenderer = GetComponent<SpriteRenderer>();
		_boxCollider2D= GetComponent<BoxCollider2D>();

		_size.y = 1000;

		_pos = transform.position;

		if(null != _spriteRenderer)
		{
			_spriteRenderer.color = new Color(1, 1, 1, 0.5f);
		}
	
	}

	// Update is called once per frame
	void FixedUpdate()
	{
	}

	void UpdateAlpha(bool soft)
	{

	}
}
