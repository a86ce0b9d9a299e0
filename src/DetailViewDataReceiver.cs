/*
 * Passes a selected card's detail data between the card list and the detail view using root-wide
 * broadcasts. SetDetailInformationData_card stores the data, closes the list panel and removes any
 * existing HeroDetailView. It then either pushes the data at once when CardDetailRoot exists, or
 * loads the view scene additively.
 */
using UnityEngine;

public class DetailViewDataReceiver : MonoBehaviour
{
    private CardDetailInformation cardDetailInformation;

    //다른 씬에서 카드 상세 정보를 체크하기 위한 함수
    public void SetDetailInformationData_card(CardDetailInformation IData)
    {
        cardDetailInformation = IData;
        transform.root.BroadcastMessage("CloseCardListPanel");
        GameObject gObj = GameObject.Find("CardDetailRoot");
        GameObject tempObj = GameObject.Find("SceneRoot/HeroListManagement/HeroDetailView");
        if (tempObj != null)
        {
            Destroy(tempObj);
        }
        if (gObj != null)
        {
            GetCardInform();
        }
        else
        {
            // The loaded view's DetailViewManagement.OnEnable broadcasts GetCardInform, which
            // reads the data stored above.
            Application.LoadLevelAdditive("HeroDetailView");
        }

    }

    //카드 리스트로 돌아갔다가 다시 상세 정보 체크하는 함수
    private void SetDetailInformationDataOnly(CardDetailInformation data)
    {
        cardDetailInformation = data;

        transform.root.BroadcastMessage("DetailInformationIs", cardDetailInformation);
    }

    public void GetCardInform()
    {
        transform.root.BroadcastMessage("DetailInformationIs", cardDetailInformation);
    }

    public void CloseDetailViewPanel()
    {
        transform.root.BroadcastMessage(MessageID.HeroManagement.RequestHeroListData.ToString());
    }

    public void SetLeaderConfirm()
    {
        transform.root.BroadcastMessage("SetLeader_Ok");
    }
}
