/*
 * Holds inspector-assigned textures: seven job icons, plus icons, frames and full-size card
 * backgrounds for fire, water, wind, light and dark, and five numbered full-size card covers. It
 * has no behavior; callers read the fields by name.
 */
using UnityEngine;

public class ResourceContainer : MonoBehaviour {
	public Texture						JobIcon_Slash;
	public Texture						JobIcon_Assault;
	public Texture						JobIcon_Blow;
	public Texture						JobIcon_Bow;
	public Texture						JobIcon_Gun;
	public Texture						JobIcon_Magic;
	public Texture						JobIcon_Cure;
	
	public Texture						Attribute_Fire;
	public Texture						Attribute_Water;
	public Texture						Attribute_Wind;
	public Texture						Attribute_Light;
	public Texture						Attribute_Dark;
	
	public Texture						AttributeFrame_Fire;
	public Texture						AttributeFrame_Water;
	public Texture						AttributeFrame_Wind;
	public Texture						AttributeFrame_Light;
	public Texture						AttributeFrame_Dark;
	
	public Texture						FullSize_CardBG_Fire;
	public Texture						FullSize_CardBG_Water;
	public Texture						FullSize_CardBG_Wind;
	public Texture						FullSize_CardBG_Light;
	public Texture						FullSize_CardBG_Dark;
	
	/// <summary>
	/// Covers are numbered 1 to 5, unlike the attribute-keyed sets above.
	/// </summary>
	public Texture						FullSize_CardCover_1;
	public Texture						FullSize_CardCover_2;
	public Texture						FullSize_CardCover_3;
	public Texture						FullSize_CardCover_4;
	public Texture						FullSize_CardCover_5;
	
}
