using UnityEngine;

public class PlayerProfileGuildDetailPanel : MonoBehaviour
{
    /// <summary>
    /// 길드 상세보기 창
    /// </summary>
    private GameObject _detailPanel = null;
    
    /// <summary>
    /// 디테일 패널 Depth
    /// </summary>
    public int PanelDepth = 310;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
    
    /// <summary>
    /// 길드 상세 정보창 연결 요청
    /// </summary>
    /// <param name="data"></param>
    private void OpenGuildDetailInfo(GuildSearchResultData data)
    {
        // The detail panel is created once and reused; depth is set here to keep it above the
        // profile.
        if (null == _detailPanel) {
            _detailPanel = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.UI_Prefab, ResourceManager.UI_Prefab.GuildDetailInformation.ToString());
            //depth조정 호출순서가 헷갈릴 수 있기 때문에 여기에 조정코드를 넣는다.
            _detailPanel.GetComponent<UIPanel>().depth = PanelDepth;
            _detailPanel.transform.parent = this.transform;
            _detailPanel.transform.localScale = Vector3.one;
            _detailPanel.transform.localPosition = Vector3.zero;
        }
        
        _detailPanel.SetActive(true);
        _detailPanel.BroadcastMessage("SetDetailInfoPopup", data);
    }
    
    /// <summary>
    /// ActivePopupProcess에서 호출.
    /// 창을 클로즈 한다.
    /// </summary>
    private void RemovePopup(GameObject gameObject)
    {
        // Only this panel's removal reports the profile popup closed.
        if (_detailPanel == gameObject) {
            transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.ClosedProfilePopup.ToString());
        }
    }

    private void CloseProfilePopup()
    {
    	// Hides rather than destroys, so the next open reuses it.
    	if (null != _detailPanel) {
        	_detailPanel.SetActive(false);
    	}
    }    
}
