/*
 * Turns a card icon into a drag handle. A press records the pointer and turns off the collider. A
 * pull far enough downward switches to a small square illustration on a higher panel. Release
 * restores the large illustration, position, size and collider, and if no drag began it passes the
 * tap to the parent HeroCard's Touched_Card.
 */
using UnityEngine;

/// <summary>
/// 영웅 카드 아이콘 script
/// </summary>
public class HeroCardIcon : MonoBehaviour
{
	/// <summary>
	/// 카드의 index.
	/// </summary>
	public string illustId;
	/// <summary>
	/// 카드의 능력치 요약..
	/// </summary>
	public int grade;
	public Type_Attribute attribute;
	public Type_Job job;
	public string serial;
	public int mp;

	/// <summary>
	/// 카드의 image.
	/// </summary>
	public UI2DSprite illust;
	private Vector3 _startPressPos;
	private bool _startPress = false;
	private bool _startCardDrag = false;
	private bool menuTrigger = false;

	private void OnPress(bool pressed)
	{
		// The collider is off while pressed and on again at release.
		gameObject.GetComponent<BoxCollider> ().enabled = !pressed;
		if (pressed)
		{
			_startPressPos = Input.mousePosition;				
			_startPress = true;
			menuTrigger = true;
		}
		else 
		{
			_startPress = false;
			_startCardDrag = false;
			
			illust.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.CardIllustration_Rectangle, illustId);

		    gameObject.transform.localPosition = new Vector3(0, 50, 0);
			illust.height = 288;
			illust.width = 220;
			GetComponent<UIPanel>().depth = 5;
		    gameObject.SetActive(false);
		    gameObject.SetActive(true);
			GetComponent<BoxCollider> ().size = new Vector3 (140, 300, 1);
			GetComponent<BoxCollider> ().center =new Vector3 (0, -60, 0);
		    
			// StartCardDrag clears menuTrigger, so releasing after a drag does not open the menu.
			if (menuTrigger)
			{
				transform.parent.GetComponent<HeroCard>().Touched_Card();
			}
		}
	}
	
	void Update()
	{
		if (_startPress && !_startCardDrag)
		{
			float distance = Vector3.Distance(_startPressPos , Input.mousePosition);
			// Screen y grows upward, so a positive dot with down means downward motion. From
			// (0,200) to (0,90), distance and dot are both 110, which passes 80 and 100 and starts
			// the drag.
			float dotValue = Vector3.Dot(Input.mousePosition - _startPressPos , Vector3.down);

			if (80 < distance && 100 < dotValue)
			{
				StartCardDrag();
			}
		}	
	}
	
	void StartCardDrag()
	{
		illust.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.CardIllustration_Square_Small, illustId);
		illust.height = 100;
		illust.width = 100;
		GetComponent<UIPanel>().depth = 80;
		menuTrigger = false;
		GetComponent<BoxCollider> ().size = new Vector3 (100, 100, 1);
		GetComponent<BoxCollider> ().center =new Vector3 (0, 0, 0);
	}
	
	void StopCardDrag()
	{

	}

	/// <summary>
	/// Puts the icon back at its rest position of (0,50,0), the same position used on release.
	/// </summary>
	public void ThrowRuneSlot()
	{
		gameObject.transform.localPosition = new Vector3(0,50,0);
	}

}
