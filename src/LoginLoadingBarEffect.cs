/*
 * Moves an effect marker along a filled loading bar to the edge of its fill.
 */
using UnityEngine;

public class LoginLoadingBarEffect : MonoBehaviour
{
	public Transform		Effect;

	UITexture				_uiTexture;
	Vector3					_effectPos;

	void Awake()
	{
		_uiTexture = GetComponent<UITexture>();
		// The Y and Z values of the start position are kept, and only X is rewritten on each
		// update.
		_effectPos = Effect.transform.localPosition;
	}

	public void UpdateBar()
	{
		if(null != _uiTexture)
		{
			// For example, a fill of 0.5 on a 600-wide texture places the effect at x = 300.
			_effectPos.x = _uiTexture.fillAmount * _uiTexture.width;
			Effect.transform.localPosition = _effectPos;
		}
	}

}
