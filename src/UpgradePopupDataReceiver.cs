/*
 * Stores the UpgradeData, records which panel the upgrade was opened from and creates the upgrade
 * popup from Resources, registering it through an AddPopup broadcast. It later answers
 * UpgradeManager's GetUpgradeData and returnCurrentBGpanelName broadcasts with the stored data and
 * panel name.
 */
using UnityEngine;

public class UpgradePopupDataReceiver : MonoBehaviour {

    public GameObject CardListPanel;

    private GameObject currentBackgroundPanel;
    private UpgradeData Data;

    public void SetUpgradeData(UpgradeData data) {

        Data = data;

        GameObject DetailViewPanel;

        // An active HeroDetailView wins; otherwise an active CardListPanel is used, and if neither
        // is found the previous value is kept.
        DetailViewPanel = GameObject.Find("HeroDetailView");

        // 현재 활성되있는 창이 무엇인지 찾는다 (DetailViewpanel인지 CardListPanel인지)
        if(DetailViewPanel != null) {
            currentBackgroundPanel = DetailViewPanel;
        }
        else if(CardListPanel != null) {
            if(CardListPanel.activeInHierarchy) {
                currentBackgroundPanel = CardListPanel;
            }
        }

        GameObject popup = Instantiate(Resources.Load<GameObject>("UI/Prefab/UpgradePopupRoot_hero")) as GameObject;
        base.transform.root.BroadcastMessage("AddPopup", popup);
    }

    void GetUpgradeData(GameObject obj) {
        obj.BroadcastMessage("UpgradeInformationIs", Data);
    }

    // 업그레이드 요청이 성공하면 보냈던 현재 활성화된 패널로 다시 돌아가서 그 패널을 갱신하기 위한 부분
    public void returnCurrentBGpanelName() {
        base.transform.root.BroadcastMessage("SetBgPanelName", currentBackgroundPanel.name);
    }


}
