/*
 * Shows a small square monster illustration on this object's UI2DSprite, using the index as the
 * sprite's resource name. resetIllust hides it by setting alpha to zero, without clearing the
 * sprite.
 */
using UnityEngine;

public class reportName_CardIllust : MonoBehaviour {

	public void setIllust(int illustIndex)
	{
		gameObject.GetComponent<UI2DSprite>().alpha = 1;
		gameObject.GetComponent<UI2DSprite>().sprite2D = ResourceManager.Instance.GetSprite(ResourceType.Sprite.MonsterIllustration_Square_Small, illustIndex.ToString());
	}
	public void resetIllust()
	{
		gameObject.GetComponent<UI2DSprite>().alpha = 0;
	}
}
