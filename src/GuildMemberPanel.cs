/*
 * Lists guild members in a fixed set of slot objects and opens the management popup for a chosen
 * member. GuildMemberDataIs closes any open popup, hides every slot and then fills one slot per
 * member. A successful member transaction broadcasts SetGuildMemberData so the list is requested
 * again.
 */
using UnityEngine;
using JsonFx.Json;
using System.Collections.Generic;


public class GuildMemberPanel : MonoBehaviour
{
    public GameObject[] GuildMembers;

    public GameObject executePopup;

    void EscapeSubScene()
    {
        transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestGuildMainData.ToString());
    }

    public void GuildMemberDataIs(List<GuildMember> data)
    {        
        // Close Previous Popup.
        if(executePopup.activeInHierarchy)
            executePopup.SetActive(false);
        
        for(int i = 0; i < GuildMembers.Length; i++)
        {
            if(GuildMembers[i].activeInHierarchy)
            {
                GuildMembers[i].SetActive(false);
            }
        }

        // Slots follow list order, and data must not have more members than GuildMembers has
        // slots. With 3 members, slots 0 to 2 show and the rest stay hidden.
        for(int i = 0; i < data.Count; i++)
        {
            GuildMembers[i].SetActive(true);
            GuildMembers[i].SendMessage("PrintLabel", data[i]);
        }       
    }
    
    public void Touched_BackButton()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestGuildMainData.ToString());
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Hands this panel's object to the sender through SetParent.
    /// </summary>
    void SearchGuildMain(GameObject obj)
    {
        obj.SendMessage("SetParent", gameObject);
    }

    public void OpenPopup(GuildMember.OrderType type, GuildMember data)
    {
        executePopup.SetActive(true);
        executePopup.GetComponent<GuildMemberManagementPopup>().SetPopupData(type, data);
    }

    void SuccessGuildMemberTransaction(bool success)
    {
        if (success)
        {
            transform.root.BroadcastMessage(MessageID.GuildUIMsg.SetGuildMemberData.ToString());
        }
    }
}
