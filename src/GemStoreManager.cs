/*
 * Builds the gem store grid and handles the first-purchase bonus popup. Each GetStoreDataIs
 * destroys the previous cards and instantiates one ItemPrefab per item under the scroll view,
 * wiring each card back to this manager. A card's purchase callback is held while the bonus popup
 * is open and runs only from Touched_Purchase. EscapeScene closes that popup if it is open, and
 * otherwise shows the quit popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class GemStoreManager : MonoBehaviour
{
	public GameObject FirstBonusPopup;

	GemStoreData Data;				//スクロールに入れる商品リスト
	List<GameObject> itemList = new List<GameObject>();

	public GameObject ItemPrefab;

	public GameObject ScrollView;

	float cardToCardDistance = 300; //商品間の横のスペース
	float cardToCardVerticalDistance = -230; //商品間の縦のスペース

	public GameObject forUiDesign;	//UIデザインのために取り出した表示パネル．
	FirstBonusClickDelegate _firstBonusClickDelegate;

	void Start ()
	{
		if (forUiDesign != null && forUiDesign.activeInHierarchy)
			forUiDesign.SetActive(false);
	}

	void ResetItemList()
	{
		for (int i = 0; i < itemList.Count; i++)
		{
			// Unity's overloaded null check also skips cards that were already destroyed.
			if (itemList[i] != null)
				Destroy(itemList[i]);
		}

		itemList.Clear();
	}

	void GetStoreDataIs(GemStoreData data)
	{
		Data = data;

		ResetItemList();

		//商品リストを出すプレハブ数．
		for (var n = 0; n < Data.ItemList.Count; n++)
		{
			itemList.Add(Instantiate(ItemPrefab) as GameObject);
			itemList[n].transform.parent = ScrollView.transform;
			itemList[n].transform.localScale = Vector3.one;
			// Cards fill two rows column by column: n/2 picks the column and n%2 the row, so item
			// 3 lands at x 300, y -230.
			itemList[n].transform.localPosition = new Vector3(n/2 * cardToCardDistance , n%2 * cardToCardVerticalDistance, 0);
			
			itemList[n].GetComponent<GemStoreItemPrefab>().GemStoreManager = this;
			itemList[n].GetComponent<GemStoreItemPrefab>().PrintLabel(Data.ItemList[n]);
		}
	}

	public void ShowFirstBonusPopup(FirstBonusClickDelegate firstBonusClickDelegate)
	{
		// Only the latest callback is kept; a second call replaces the first.
		_firstBonusClickDelegate = firstBonusClickDelegate;

		FirstBonusPopup.SetActive(true);

	}

	//ポップアップ表示 キャンセルボタン
	public void Touched_FirstBonusPopupClose()
	{
		FirstBonusPopup.SendMessage("ClosePopup");
	}

    //ポップアップ表示時の購入ボタン
    public void Touched_Purchase()
    {
        FirstBonusPopup.SendMessage("ClosePopup");

        // Closing with the cancel button never runs the callback, so no purchase happens.
        if (_firstBonusClickDelegate != null)
        {
            _firstBonusClickDelegate();
        }
    }

	//ライブチャットボタン
	public void Touched_LiveChatButton()
	{
		Singleton<SoundManager>.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01);


		Debug.Log("Live chat button touch");//動作確認用

		Application.OpenURL(PlayerSettingManager.Instance.WebAddress_SendATicket);
	}

	void EscapeScene()
	{
		if(FirstBonusPopup.activeSelf)
		{
            Touched_FirstBonusPopupClose();
        }
        else
		{
			Singleton<PopupManager>.Instance.ShowPopupApplicationQuit();
        }

    }

    public delegate void FirstBonusClickDelegate();//購入ボタンを押せた時のデリゲート
}
