/*
 * Fills one part of a log row, chosen by InfoType, from the LogUIData it receives. The name, date
 * and text parts are set at once in SetLogMessageInfo. The illustration and card-frame images wait
 * for Update, which loads them only after data has arrived and the row's world y position is below
 * 2. Each image loads once, because the cached sprite or texture stops any later load.
 */
using UnityEngine;

public class LogMessageInfo : MonoBehaviour
{
    public enum Type
    {
        Illustration,
        CardFrame,
        Name,
        Date,
        Text,
        None = 100,
    }

    public Type InfoType = Type.None;

    private Sprite _sprite;
    private Texture _uiTexture;
    private LogUIData _logUIData;

    void Update()
    {
        if (null == _logUIData)
        {
            return;
        }

        if (InfoType == Type.Illustration && null == _sprite)
        {
            if ( 2f > transform.position.y)
            {
                _sprite = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.CardIllustration_Square,
                    _logUIData.IllustrationId);

                GetComponent<UI2DSprite>().sprite2D = _sprite;
            }
        }

        if (InfoType == Type.CardFrame && null == _uiTexture)
        {
            if (2f > transform.position.y)
            {
                // IllustrationId is converted to an int and used as the card id. If no card is
                // found, nothing is loaded and the lookup repeats on every later frame while the
                // row stays below y 2.
                CardData findData = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card,
                    System.Convert.ToInt32(_logUIData.IllustrationId)) as CardData;

                if (null != findData)
                {
                    // Card class 1 to 5 picks thumbnail1 to thumbnail5, and any other class keeps
                    // the thumbnail1 default. For example, class 3 gives thumbnail3 and class 0
                    // gives thumbnail1.
                    string thumbnail = ResourceManager.UI_Texture.thumbnail1.ToString();

                    switch (findData.Class)
                    {
                        case 1: thumbnail = ResourceManager.UI_Texture.thumbnail1.ToString(); break;
                        case 2: thumbnail = ResourceManager.UI_Texture.thumbnail2.ToString(); break;
                        case 3: thumbnail = ResourceManager.UI_Texture.thumbnail3.ToString(); break;
                        case 4: thumbnail = ResourceManager.UI_Texture.thumbnail4.ToString(); break;
                        case 5: thumbnail = ResourceManager.UI_Texture.thumbnail5.ToString(); break;
                        default: break;
                    }

                    _uiTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, thumbnail);

                    GetComponent<UITexture>().mainTexture = _uiTexture;
                }
            }
        }
    }

    public void SetLogMessageInfo(LogUIData data)
    {
        _logUIData = data;

        // The Illustration, CardFrame and None types set no label here.
        switch (InfoType)
        {
            case Type.Name: GetComponent<UILabel>().text = data.Name; break;
            case Type.Date: GetComponent<UILabel>().text = data.Date; break;
            case Type.Text: GetComponent<UILabel>().text = data.Text; break;
        }
    }
}
