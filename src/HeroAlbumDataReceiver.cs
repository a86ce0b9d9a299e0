/*
 * Receives messages sent by method name over the album UI hierarchy, which is why most methods
 * here are private. It remembers the album type of the last touched card and hands it to the
 * detail view, either directly or by broadcast. It also forwards list data to the album panel's
 * HeroAlbumManager and stores detail information for a later broadcast. Awake finds the scene
 * controller by the object name "HeroAlbumScene".
 */
using UnityEngine;

public class HeroAlbumDataReceiver : MonoBehaviour {

    HeroAlbumScene scriptObj;

    public GameObject albumPanel;

    // 渡された情報ハコ
    HeroAlbumDetailView.AlbumDetailInformation cardDetailInformation;

    public GameObject UIRoot;

    public AlbumPrintType currentDetailViewAlbumType;

    void Awake()
    {
        scriptObj = GameObject.Find("HeroAlbumScene").GetComponent<HeroAlbumScene>();
    }

    void OnEnable()
    {
        if (!albumPanel.activeInHierarchy)
        {
            albumPanel.SetActive(true);
        }
    }

    void SetHeroAlbumList(HeroAlbumData data)
    {
        // List data is passed on only while the panel is active, so an update that arrives while
        // it is hidden is dropped.
        if (albumPanel.activeInHierarchy)
        {
            // 画面リフレッシュを行う
            albumPanel.GetComponent<HeroAlbumManager>().AlbumDataIs(data, scriptObj);
        }
    }

    void HeroAlbumActive()
    {
        albumPanel.SetActive(true);
    }

    void SaveCurrentAlbumType(AlbumPrintType type)
    {
        currentDetailViewAlbumType = type;
    }

    void LoadCurrentAlbumType(GameObject obj)
    {
        obj.GetComponent<HeroAlbumDetailView>().SetReserveButton(currentDetailViewAlbumType);
    }

    void loadCurrentAlbumType()
    {
        this.transform.root.BroadcastMessage("currentAlbumTypeIs", currentDetailViewAlbumType);
    }
    /// <summary>
    /// AlbumSceneのカード情報を受け取る
    /// AlbumSceneは呼ぶだけ。受け取ると無効になる
    /// 呼び出したのはAlbumSceneなのでOnの呼び出しだと壊れる
    /// </summary>
    /// <param name="IData"></param>
    public void SetDetailInformationData(HeroAlbumDetailView.AlbumDetailInformation IData)
    {
        // This is kept so GetCardInform can broadcast it later, after the detail view exists.
        cardDetailInformation = IData;

        if (this.albumPanel.activeInHierarchy)
        {
            // Albumのボタンをもう一度押したときに判別できるようにフラグを変更
            // 前に使用を促したときには反応しないように無効にもする
            albumPanel.SetActive(false);
        }

        // Descriptionを親に持ってるオブジェクトを探す
        GameObject cardDetailRoot = GameObject.Find("CardDetailRoot");

        // The path lookup only matches when the detail view sits at exactly this place in the
        // hierarchy.
        GameObject cardDetailObj = GameObject.Find("SceneRoot/HeroAlbum/HeroAlbumDetailView");

        // If a detail view already exists it is destroyed. Otherwise the detail scene is loaded
        // additively, so each call switches between those two outcomes.
        if (cardDetailObj != null)
        {
            Destroy(cardDetailObj);
        }
        else
        {
            Application.LoadLevelAdditive("HeroAlbumDetailView");
        }
    }
    void GetCardInform()
    {
        this.transform.root.BroadcastMessage("DetailInformationIs", cardDetailInformation); 
    }
}
