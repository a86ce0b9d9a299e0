/*
 * Fills one field of a chat row from PlayerProfileChatData the first time the SetMessageInfo
 * message reaches it. The field is chosen by InfoType. Illustration loads a square card sprite
 * from the leader card. CardFrame looks up the leader card in local data and picks a thumbnail
 * frame texture by the card's class. The remaining cases write text into a UILabel on the same
 * object.
 */
using UnityEngine;

public class PlayerProfileMessageInfo : MonoBehaviour
{
    public Type InfoType = Type.Illustration;
    bool _init = false;

    void SetMessageInfo(PlayerProfileChatData data)
    {
        // _init makes this run only once, so later broadcasts leave the values already shown as
        // they are.
        if (_init)
            return ;

        _init = true;

        switch (InfoType)
        {
            case Type.Illustration:
                {
                    gameObject.GetComponent<UI2DSprite>().sprite2D = Singleton<ResourceManager>.Instance.
                        GetSprite(ResourceType.Sprite.CardIllustration_Square, data.LeaderCard);
                    
                } break;
            case Type.CardFrame:
                {
                    LocalDataManager.Instance.LoadLocalData(null);
                    // LeaderCard is converted to an int key for the card lookup; if no card is
                    // found, the texture stays unchanged.
                    CardData cardData = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, System.Convert.ToInt32(data.LeaderCard));

                    if (null != cardData)
                    {
                        // thumbnail1 is the fallback, so a class outside 1 to 5, such as 0 or 7,
                        // shows the class 1 frame.
                        string imageName = ResourceManager.UI_Texture.thumbnail1.ToString();
                        switch (cardData.Class)
                        {
                            case 1:
                                imageName = ResourceManager.UI_Texture.thumbnail1.ToString();
                                break;
                            case 2:
                                imageName = ResourceManager.UI_Texture.thumbnail2.ToString();
                                break;
                            case 3:
                                imageName = ResourceManager.UI_Texture.thumbnail3.ToString();
                                break;
                            case 4:
                                imageName = ResourceManager.UI_Texture.thumbnail4.ToString();
                                break;
                            case 5:
                                imageName = ResourceManager.UI_Texture.thumbnail5.ToString();
                                break;
                        }
                        
                        gameObject.GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.
                            GetTexture(ResourceType.Texture.UI_Image, imageName);
                    }
                } break;
            case Type.Name:
                {
                    gameObject.GetComponent<UILabel>().text = data.Name;
                } break;
            case Type.Date:
                {
                    gameObject.GetComponent<UILabel>().text = data.Date;
                } break;
            case Type.Text:
                {
                    gameObject.GetComponent<UILabel>().text = data.Text;
                } break;
        }
    }

    /// <summary>
    /// Illustration is the first member and also the field default, so an unconfigured component
    /// shows the sprite.
    /// </summary>
    public enum Type
    {
        Illustration,
        CardFrame,
        Name,
        Date,
        Text,

    }

}
