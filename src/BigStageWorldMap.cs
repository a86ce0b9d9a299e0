/// <summary>
/// Shows one large world-map stage node. SetStageDataIs is sent by ProvinceDataReceiver; it stores
/// the WorldMapData, shows the marker, road and effect or lights stars, and schedules
/// printProgressLabel. That label gives the cleared stars of this node and of every StageWorldMap
/// in smallStage as a percentage. Touched_Stage passes the stored indices to the whole hierarchy.
/// </summary>
public class BigStageWorldMap : UnityEngine.MonoBehaviour
{
    private WorldMapData Data;

    public UnityEngine.GameObject image;
    public UnityEngine.GameObject marker;
    public UnityEngine.GameObject effect;
    public UnityEngine.GameObject Road;
    public UnityEngine.GameObject starContainer;
    public UnityEngine.GameObject[] stars;

    public UILabel percentage;
    public UnityEngine.GameObject[] smallStage;

    private void SetStageDataIs(WorldMapData data)
    {
        Data = data;
        image.GetComponent<UITexture>().shader = UnityEngine.Shader.Find("Unlit/Transparent Colored");
        starContainer.SetActive(true);

        // Zero means nothing is cleared yet, so the node shows its marker, road and effect instead
        // of stars. Otherwise bits 2, 4 and 8 each light one star.
        if(data.clearProgress == 0)
        {
            marker.SetActive(true);
            if (Road != null)
            {
                Road.SetActive(true);
            }
            effect.SetActive(true);
        }
        else
        {
            if ((data.clearProgress & 2) == 2) { stars[0].SetActive(true); }
            if ((data.clearProgress & 4) == 4) { stars[1].SetActive(true); }
            if ((data.clearProgress & 8) == 8) { stars[2].SetActive(true); }			
        }

        // The delay means the label reads the small stages' Data as it stands when the invoke
        // fires, not as it is now.
        Invoke("printProgressLabel", 0.01f);
    }

    private void printProgressLabel()
    {
        // With no clear progress on this node the label is left unchanged, even if small stages
        // have stars.
        if (Data.clearProgress <= 0)
        {
            return;
        }

        int maxNum = stars.Length;      //자신의 스테이지도 클리어가 가능하기때문에 이렇게 초기화해줌
        int count = 0;                   //스테이지 클리어를 하였는지 확인하는 체크

        if ((Data.clearProgress & 2) == 2) { count++; }
        if ((Data.clearProgress & 4) == 4) { count++; }
        if ((Data.clearProgress & 8) == 8) { count++; }

        for (int i = 0; i < smallStage.Length; i++)
        {
            maxNum += smallStage[i].gameObject.GetComponent<StageWorldMap>().stars.Length;
            if (smallStage[i].gameObject.GetComponent<StageWorldMap>().Data != null)
            {
                if ((smallStage[i].gameObject.GetComponent<StageWorldMap>().Data.clearProgress & 2) == 2) { count++; }
                if ((smallStage[i].gameObject.GetComponent<StageWorldMap>().Data.clearProgress & 4) == 4) { count++; }
                if ((smallStage[i].gameObject.GetComponent<StageWorldMap>().Data.clearProgress & 8) == 8) { count++; }
            }
        }

        // For example, this node has 3 stars at progress 6 (two bits). Two small stages have 3
        // stars each: one at 14 (three bits) and one with null Data. That gives 5 of 9, which the
        // "0%" format scales and rounds to "56%".
        percentage.text = ((float)count / (float)maxNum).ToString("0%");
    }

    public void Touched_Stage()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        if (Data != null)
        {
            // BroadcastMessage runs synchronously, so all three indices are set everywhere before
            // RequestStageInfo is broadcast.
            transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetLocalIndex.ToString(), Data.LocalIndex);
            transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetAreaIndex.ToString(), Data.AreaIndex);
            transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetStageIndex.ToString(), Data.StageIndex);
            transform.root.BroadcastMessage(MessageID.WorldmapMsg.RequestStageInfo.ToString());
        }
    }

    public void ForceRoadOn()
    {
        if(Road != null)
        {
            Road.SetActive(true);
        }
    }
}
