/*
 * Fills one part of a player profile into the object it sits on when the SetPlayerProfileInfo
 * message arrives with a PlayerProfileData. The part is chosen by InfoType, which is set in the
 * inspector. The Illustration case spawns the leader card's animated illustration as a child of
 * this object. Every other case writes text into a UILabel that must be on the same object.
 */
using UnityEngine;

public class PlayerProfileInfo : MonoBehaviour
{
    public Type InfoType = Type.None;
    public UIWidget illustRenderTarget;

    void SetPlayerProfileInfo(PlayerProfileData data)
    {
        switch(InfoType)
        {
            case Type.Illustration:
                {
                    GameObject obj = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.CardIllustration_Animation, data.LeaderCard.ToString());
                    obj.transform.parent = transform;
                    obj.transform.localPosition = Vector3.zero;
                    // The illustration is scaled to 100 on each axis relative to this parent.
                    obj.transform.localScale = Vector3.one * 100f;

                    // A RenderQueueModifier is added to the spawned illustration and aimed at the
                    // inspector-assigned illustRenderTarget widget.
                    RenderQueueModifier rendererQueue = obj.AddComponent<RenderQueueModifier>();
                    rendererQueue.Target = illustRenderTarget;
                } break;
            case Type.Name:
                {
                    gameObject.GetComponent<UILabel>().text = data.Name;
                } break;
           case Type.Level:
                {
                    gameObject.GetComponent<UILabel>().text = data.Level.ToString();
                } break;
           case Type.ChatName:
               {
                   // The label is cleared first, so it stays empty when ChatId matches no card
                   // record.
                   gameObject.GetComponent<UILabel>().text = string.Empty;
                   
                   // ChatId is used as a card key in local data, and the matching card's name is
                   // shown rather than a player name.
                   CardData cardData = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, data.ChatId);
                   if (null != cardData)
                   {
                       gameObject.GetComponent<UILabel>().text = cardData.Name;
                   }
               } break;
           case Type.GuildName:
               {
                   gameObject.GetComponent<UILabel>().text = data.GuildName;
               } break;
           case Type.Comment:
               {
                   // Only the comment passes through Util.Chat.ChangeProhibitedWords before
                   // display; the other text fields are shown as they arrive.
                   gameObject.GetComponent<UILabel>().text = Util.Chat.ChangeProhibitedWords(data.Comment);
               } break;
            case Type.LastLogin:
               {
                   gameObject.GetComponent<UILabel>().text = data.LastLoginString;
               } break;
        }
    }

    /// <summary>
    /// None is the field default, and no case handles it, so an unconfigured component leaves its
    /// object unchanged.
    /// </summary>
    public enum Type
    {
        None,
        Illustration,
        Name,
        Level,
        ChatName,
        GuildName,
        Comment,
        LastLogin,

    }

}
