/*
 * Fills one widget of a player list item with one field of a fetched profile. SetPlayerListItemId
 * stores the item's user id, and SetPlayerListItemInfo ignores any profile whose UserId differs,
 * so many items can receive the same broadcast and only the matching one updates. InfoType picks
 * both the field and the component written: a sprite, a texture or a label.
 */
using UnityEngine;

public class PlayerProfilePlayerListItemInfo : MonoBehaviour 
{
	public enum Type {
			None,
			
			Illustration,
			CardFrame,
			Name,
			Level,
			LastLogin,
	};

	public Type InfoType;
	private int _userId;

	void SetPlayerListItemId( int userId ) {
		_userId = userId;
	}

	void SetPlayerListItemInfo( PlayerProfileData data ) {
		if( _userId != data.UserId )
			return;

		switch( InfoType ) {
		case Type.Illustration:
			GetComponent<UI2DSprite>().sprite2D = 
				Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.CardIllustration_Square, data.LeaderCard.ToString());
			break;
		case Type.CardFrame:
			// Local data is loaded before the card lookup. If cardData comes back null, the
			// texture is left unchanged.
			LocalDataManager.Instance.LoadLocalData(null);
			CardData cardData = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, System.Convert.ToInt32(data.LeaderCard));
			if(cardData != null) {
				// thumbnail1 is the default and is kept when Class matches none of the five cases
				// below.
				string thumbnailName = ResourceManager.UI_Texture.thumbnail1.ToString();
				switch(cardData.Class) {
				case (int)Type_CardClass.Common:	thumbnailName = ResourceManager.UI_Texture.thumbnail1.ToString();	break;
				case (int)Type_CardClass.Special:	thumbnailName = ResourceManager.UI_Texture.thumbnail2.ToString();	break;
				case (int)Type_CardClass.Rare:	thumbnailName = ResourceManager.UI_Texture.thumbnail3.ToString();	break;
				case (int)Type_CardClass.Epic:	thumbnailName = ResourceManager.UI_Texture.thumbnail4.ToString();	break;
				case (int)Type_CardClass.Mythic:	thumbnailName = ResourceManager.UI_Texture.thumbnail5.ToString();	break;
				}
				
				GetComponent<UITexture>().mainTexture = 
					Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, thumbnailName);
			}
			break;
		case Type.Level:
			GetComponent<UILabel>().text = "Level : " + data.Level;
			break;
		case Type.Name:
			GetComponent<UILabel>().text = data.Name;
			break;
		case Type.LastLogin:
			GetComponent<UILabel>().text = data.LastLoginString;
			break;
		}
	}
}
