/*
 * Draws one album card and turns touches on it into messages. SetData takes the card index from
 * the parent HeroAlbumCardContainer and marks that list entry as printed. The print call then
 * fills in the name, the illustration, the job and attribute icons, the grade stars, the grade
 * background and the status tag, and it runs only once. OnClick, OnPress and OnRelease share a
 * named PressTimer coroutine, so a tap sends a touch message and a hold of over two seconds sends
 * a detail request. Both go out as BroadcastMessage from the hierarchy root.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeroAlbumCardPrefab : MonoBehaviour {

    int cardIndex;

    HeroAlbumData Data;

    private bool printed = false;

    public GameObject bg;
    public GameObject cardIllust;
    public GameObject jobIcon;
    public GameObject attributeIcon;
    public GameObject cardName;
    public GameObject[] gradeStar;
    public GameObject _tag;

    public Texture cantFindCardTexture;
    // Icon
    public Texture fireTexture;
    public Texture waterTexture;
    public Texture windTexture;
    public Texture lightTexture;
    public Texture darkTexture;
    public Texture slashTexture;
    public Texture blowTexture;
    public Texture assaultTexture;
    public Texture bowTexture;
    public Texture cureTexture;
    public Texture gunTexture;
    public Texture magicTexture;
    public Texture useTag;
    public Texture storedTag;
    public Texture leaderTag;

    // BG
    public Texture grade1BgTexture;
    public Texture grade2BgTexture;
    public Texture grade3BgTexture;
    public Texture grade4BgTexture;
    public Texture grade5BgTexture;
    // Card Illust
    public Sprite illustTexture;

    private int cardCountPerPage = 12;

    /// <summary>
    /// This stays false after the first handled click so repeated click events are ignored, and it
    /// is reset only in OnDisable.
    /// </summary>
    bool colliderActive = true;

    /** カードのデータをセットして、イラストロード */
    public void SetData(HeroAlbumData data)
    {
        this.Data = data;
        // This only works when the object is a child of a HeroAlbumCardContainer whose cardIndex
        // is already computed.
        cardIndex = transform.parent.GetComponent<HeroAlbumCardContainer>().cardIndex;

        // This writes back into the shared card list, so the flag can be seen by anyone holding
        // the same HeroAlbumData.
        Data.cardList[cardIndex].isPrinted = true;
    }


    /** カードの情報をセットする処理を実行 */
    public void HeroAlbumCardPrefabPrint()
    {
        // The guard makes repeat calls do nothing, so changing the data afterwards does not redraw
        // the card.
        if (printed) { return; }
        printed = true;

        // 名前情報を与える
        cardName.GetComponent<UILabel>().text = Data.cardList[cardIndex].cardName;
        if (null == illustTexture)
        {
            // The sprite is looked up by the card's index number as a string, and only when no
            // illustration was assigned beforehand.
            illustTexture = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.CardIllustration_Square, Data.cardList[cardIndex].index.ToString());
        }
        this.cardIllust.GetComponent<UI2DSprite>().sprite2D = this.illustTexture;

        // タイプのInt値にしたがって適切なテクスチャをセットする
        switch (Data.cardList[cardIndex].job)
        {
            case Type_Job.Pierce:
                jobIcon.GetComponent<UITexture>().mainTexture = assaultTexture;
                break;
            case Type_Job.Impact:
                jobIcon.GetComponent<UITexture>().mainTexture = blowTexture;
                break;
            case Type_Job.Bow:
                jobIcon.GetComponent<UITexture>().mainTexture = bowTexture;
                break;
            case Type_Job.Healer:
                jobIcon.GetComponent<UITexture>().mainTexture = cureTexture;
                break;
            case Type_Job.Magic:
                jobIcon.GetComponent<UITexture>().mainTexture = magicTexture;
                break;
            case Type_Job.Gun:
                jobIcon.GetComponent<UITexture>().mainTexture = gunTexture;
                break;
            case Type_Job.Slash:
                jobIcon.GetComponent<UITexture>().mainTexture = slashTexture;
                break;
        }
        switch (Data.cardList[cardIndex].attribute)
        {
            case Type_Attribute.Fire:
                attributeIcon.GetComponent<UITexture>().mainTexture = fireTexture;
                break;
            case Type_Attribute.Water:
                attributeIcon.GetComponent<UITexture>().mainTexture = waterTexture;
                break;
            case Type_Attribute.Wind:
                attributeIcon.GetComponent<UITexture>().mainTexture = windTexture;
                break;
            case Type_Attribute.Light:
                attributeIcon.GetComponent<UITexture>().mainTexture = lightTexture;
                break;
            case Type_Attribute.Dark:
                attributeIcon.GetComponent<UITexture>().mainTexture = darkTexture;
                break;
        }

        // 星の数(grade = 難易度のこと 1～5)
        switch (Data.cardList[cardIndex].grade)
        {
            case 5:
                gradeStar[4].SetActive(true);
                goto case 4;
            case 4:
                gradeStar[3].SetActive(true);
                goto case 3;
            case 3:
                gradeStar[2].SetActive(true);
                goto case 2;
            case 2:
                gradeStar[1].SetActive(true);
                goto case 1;
            case 1:
                gradeStar[0].SetActive(true);
                break;
        }

        // 難易度に対応したテクスチャを使用
        switch (Data.cardList[cardIndex].grade)
        {
            case 1:
                bg.GetComponent<UITexture>().mainTexture = grade1BgTexture;
                break;
            case 2:
                bg.GetComponent<UITexture>().mainTexture = grade2BgTexture;
                break;
            case 3:
                bg.GetComponent<UITexture>().mainTexture = grade3BgTexture;
                break;
            case 4:
                bg.GetComponent<UITexture>().mainTexture = grade4BgTexture;
                break;
            case 5:
                bg.GetComponent<UITexture>().mainTexture = grade5BgTexture;
                break;
        }
        // Tagのアクティブ、テクスチャを指定
        switch (Data.currentSortType)
        {
            case AlbumPrintType.All:
                switch (Data.cardList[cardIndex].printType)
                {
                    case AlbumPrintType.Leader:
                        _tag.SetActive(true);
                        _tag.GetComponent<UITexture>().mainTexture = leaderTag;
                        // MakePixelPerfect sizes the widget to the texture, and the 0.5 scale
                        // after it shows the tag at half that size.
                        _tag.GetComponent<UITexture>().MakePixelPerfect();
                        _tag.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
                        break;
                    case AlbumPrintType.Use:
                        _tag.SetActive(true);
                        _tag.GetComponent<UITexture>().mainTexture = useTag;
                        _tag.GetComponent<UITexture>().MakePixelPerfect();
                        _tag.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
                        break;
                    case AlbumPrintType.UseAndStored:
                    case AlbumPrintType.Stored:
                        _tag.SetActive(true);
                        _tag.GetComponent<UITexture>().mainTexture = storedTag;
                        _tag.GetComponent<UITexture>().MakePixelPerfect();
                        _tag.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
                        break;
                    case AlbumPrintType.Founded:
                        // Founded cards have their tag hidden, so they show no status.
                        if (_tag.activeInHierarchy) _tag.SetActive(false);
                        break;
                }
                break;
            case AlbumPrintType.Use:
                _tag.SetActive(true);
                _tag.GetComponent<UITexture>().mainTexture = useTag;
                _tag.GetComponent<UITexture>().MakePixelPerfect();
                _tag.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
                break;
            case AlbumPrintType.Stored:
                _tag.SetActive(true);
                _tag.GetComponent<UITexture>().mainTexture = storedTag;
                _tag.GetComponent<UITexture>().MakePixelPerfect();
                _tag.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
                break;
        }
    }

    void OnClick()
    {
        // Colliderがアクティブだったらクリックの処理をさせる
        // フレームあたりの遅延で三回以上クリックの処理が呼ばれてしまうので、
        // もしColliderがアクティブだった場合は使用を通知
        if (this.colliderActive)
        {
            // この状態でクリックが入った場合、サブ処理の長押しを止める
            StopCoroutine("PressTimer");

            this.colliderActive = false;

            // クリック、リリースのタイミングが同じになるとおかしくなる
            Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
            // The type is broadcast before the touch, so a receiver such as HeroAlbumDataReceiver
            // already holds the card's type when AlbumCardTouch arrives with the card index.
            this.transform.root.BroadcastMessage("SaveCurrentAlbumType", Data.cardList[cardIndex].printType);
            this.transform.root.BroadcastMessage("AlbumCardTouch", Data.cardList[cardIndex].index);
        }
    }

    void OnPress()
    {
        // Each press starts a new timer, and only a release or a click stops timers by name.
        StartCoroutine("PressTimer");
    }

    void OnRelease()
    {
        StopCoroutine("PressTimer");
    }

    IEnumerator PressTimer()
    {
        // Time adds up from frame deltas. Example: at 60 fps about 121 frames pass the 2.0 second
        // mark.
        float stackedTime = 0;

        while (true)
        {
            yield return null;    // 毎フレーム

            stackedTime += Time.deltaTime;  // 経過時間を足す
            if (stackedTime > 2.0f)
            {
                // 設定した時間以上になったら通知して、ストップ
                this.transform.root.BroadcastMessage("ForceCallDetailData", Data.cardList[cardIndex].index);
                // After the detail request, the coroutine stops itself by name.
                StopCoroutine("PressTimer");
            }
        }

    }

    void OnDisable()
    {
        // Disabling the object makes the card clickable again the next time it is shown.
        this.colliderActive = true;
    }
}
