using UnityEngine;
using System.Collections.Generic;



/// <summary>
/// Sell button that collects selected card ids and is clickable only while at least one is held.
/// </summary>
public class CardExecutioner : MonoBehaviour
{
    public UITexture OkLabel; //오케이 라벨(텍스처)
    public Texture OkbuttonGray; //비활성화일때 버튼
    public Texture okbutton; //활성화일때 버튼

    List<string> TargetIdList = new List<string>();

    public void AddSellArray(string uniqueId)
    {
        // Duplicates are not checked, so one id added twice counts twice.
        TargetIdList.Add(uniqueId);
        ChangeButtonState();
    }

    public void RemoveSellArray(string uniqueId)
    {
        if (TargetIdList.Count > 0)
        {
            // Remove drops only the first matching id.
            TargetIdList.Remove(uniqueId);
            ChangeButtonState();
        }
    }

    public void ResetSellCardsArray()
    {
        TargetIdList.Clear();
        ChangeButtonState();
    }

    public void ExecuteSellOrder()
    {
        // The list itself is sent, not a copy, and stays filled after the request.
        transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestCardsPrice.ToString(), TargetIdList);
        ChangeButtonState();
    }



    public void ReportListCount()
    {
        transform.root.BroadcastMessage("SellListCountIs", TargetIdList);
    }



    public void ChangeButtonState()
    {
        Debug.Log("Sell order list count is " + TargetIdList.Count);
        if (TargetIdList.Count <= 0)//어레이 카운트가 0일때 버튼 비활성화
        {
            GetComponent<UITexture>().mainTexture = OkbuttonGray;//UI 텍스처의 메인텍스처(비활성화 텍스처)
            // Disabling the collider is what makes the NGUI button unclickable, besides the grey
            // texture.
            GetComponent<BoxCollider>().enabled = false;//UI 버튼의 콜라이더의 enabled를 false
        }
        else
        {
            GetComponent<UITexture>().mainTexture = okbutton;//UI 텍스처의 메인텍스처(활성화 텍스처)
            GetComponent<BoxCollider>().enabled = true;//UI 버튼의 콜라이더의 enabled를 true
        }
    }
}
