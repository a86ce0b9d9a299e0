/*
 * Fills one album card slot. From the slot's object name and its parent page's number, it works
 * out which entry of the shared card list this slot shows. An undiscovered card (CantFind) gets
 * the "?" cover, which is made opaque and clickable. Any other card gets a card prefab, which is
 * created once as a child, given the data and printed; then the cover's collider is turned off and
 * the cover animates away one frame later. SetCardData has to supply data first, because
 * RefreshAlbumList only runs the same logic again on the stored data.
 */
using UnityEngine;
using System.Collections;

public class HeroAlbumCardContainer : MonoBehaviour {

    public GameObject BlankTexture;
    public int cardIndex;

    HeroAlbumData Data;

    private bool printed = false;

    GameObject CardObject;
    private int cardCountPerPage = 12;

    public void SetCardData(HeroAlbumData data)
    {
        this.Data = data;
        printCard();
    }

    public void RefreshAlbumList()
    {
        printCard();
    }

    void printCard()
    {
        // 現在のページで必要になる、カードリストのインデックスを取り出す
        cardIndex = System.Convert.ToInt32(gameObject.name) - 1 + transform.parent.GetComponent<HeroAlbumPage>().pageNumber * cardCountPerPage;
        if (null == Data)
        {
            return;
        }

        if (Data.cardList[cardIndex].printType == AlbumPrintType.CantFind)
        {
            //"?"を表示して、クリックできなくする
            BlankTexture.SetActive( true );

            BlankTexture.GetComponent<UIWidget>().alpha = 1;
            BlankTexture.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            //すでにプリントされていたら、なにもしない
            if (printed)
            {
                return;
            }

            // カードオブジェクトを空のGameObjectの子にする
            if (CardObject == null)
            {
                // Setting the flag before anything is created means later refreshes of a found
                // card leave the existing instance alone.
                printed = true;

                GameObject CardPrefab = Resources.Load<GameObject>("UI/Prefab/albumCard");

                CardObject = Instantiate(CardPrefab) as GameObject;

                CardObject.transform.parent = this.transform;
                CardObject.transform.localPosition = Vector3.zero;
                CardObject.transform.localScale = Vector3.one;

                // カードの情報をセットした後、Prefab内で表示の通知
                CardObject.GetComponent<HeroAlbumCardPrefab>().SetData(Data);
                CardObject.GetComponent<HeroAlbumCardPrefab>().HeroAlbumCardPrefabPrint();

                BlankTexture.GetComponent<BoxCollider>().enabled = false;

                // The coroutine yields one frame before it starts the cover's backward animation.
                StartCoroutine(CoverAnimationBackward());
            }
        }
    }

    IEnumerator CoverAnimationBackward()
    {
        yield return null;
        BlankTexture.GetComponent<WidgetEnableAnimation>().BackwardAnimation(true);
    }
}
