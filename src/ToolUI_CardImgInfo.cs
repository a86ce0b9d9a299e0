/*
 * Shows a card's square illustration in this object's Image when FieldType is Illustration. Any
 * other field type gets a null sprite.
 */
using UnityEngine;

using UnityEngine.UI;

public class ToolUI_CardImgInfo : MonoBehaviour
{
	public enum	Field
	{
		None = 0,

		Illustration,
		Attribute,
		Job,
	};

	public	Field		FieldType;
	
	protected virtual void SetCardData(CardData card)
	{
		Image image = GetComponent<Image>();
		// If this object has no Image component, nothing changes.
		if (null != image)
		{
			Sprite sprite = null;
			
			switch (FieldType)
			{
			case Field.Illustration:
				sprite = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.CardIllustration_Square, card.Index.ToString());
				break;
			}

			image.sprite = sprite;
			image.color = Color.white;
		}
	}
	
	protected virtual void ResetCardData()
	{
		Image image = GetComponent<Image>();
		if (null != image)
		{
			image.sprite = null;
			image.color = Color.white;
		}
	}
}
