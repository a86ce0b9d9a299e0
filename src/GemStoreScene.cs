/*
 * Builds the gem store listing by matching purchasable items from an Android call against locally
 * stored cash shop data, then starts purchases. The reply handler broadcasts a GemStoreData from
 * the transform root. RequestPurchaseItem hands the chosen item to PurchaseManager, with
 * PurchaseResult as the callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class GemStoreScene : MonoBehaviour
{
    private const string PointCardID = "11463";
    private const int PointCardCount = 320;

    Dictionary<string, int> _purchaseItemFlagDic = new Dictionary<string, int>();

    private void RequestGemStoreData()
    {
        AndroidCallGetPurchaseItemList request = new AndroidCallGetPurchaseItemList();

        request.ResponseDelegate = AndroidResponseGetPurchaseItemList;

        AndroidManager.Instance.Call(request);
    }

    /// <summary>
    /// Replies of any other call type are ignored. The listing keeps the order of the returned
    /// items and leaves out any item without a matching local entry.
    /// </summary>
    private void AndroidResponseGetPurchaseItemList(AndroidCallBase androidCall)
    {
        AndroidCallGetPurchaseItemList purchaseItem = androidCall as AndroidCallGetPurchaseItemList;

        if (purchaseItem != null)
        {
            var itemList = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.CashShopItem);

            GemStoreData gemStoreData = new GemStoreData();
            gemStoreData.ItemList = new List<storeItem>();

            var itemDatas = itemList.Values.GetEnumerator();
            CashShopItemData shopItemData = null;
            AndroidCallGetPurchaseItemList.PurchaseItem cashItem = null;

            for (int i = 0; i < purchaseItem.Recv.PurchaseItemList.Count; i++)
            {
                cashItem = purchaseItem.Recv.PurchaseItemList[i];

                shopItemData = null;
                // Linear search of the local table for an entry whose ItemId equals the returned
                // Id. A value that is not CashShopItemData ends the search early, so later entries
                // are not checked and the item is dropped.
                var enumerator = itemList.Values.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    shopItemData = enumerator.Current as CashShopItemData;
                    if (shopItemData == null)
                        break;

                    if (shopItemData.ItemId == cashItem.Id)
                        break;

                    // Cleared so that reaching the end of the table without a match leaves null
                    // and the item is skipped.
                    shopItemData = null;
                }

                if (shopItemData != null)
                {
                    storeItem item = new storeItem();
                    item.Id = cashItem.Id;
                    item.Image = shopItemData.IconName;
                    item.Price = cashItem.Price;
                    item.Count = System.Convert.ToInt32(cashItem.Point);
                    item.ItemType = storeItem.StoreItemType.Normal;

                    // The item with this Id is shown as a monthly card, and the fixed count
                    // replaces its Point value.
                    if (item.Id == PointCardID)
                    {
                        item.ItemType = storeItem.StoreItemType.MonthlyCard;
                        item.Count = PointCardCount;
                    }

                    // Flag 4 shows a New tag and 3 a Hot tag; any other value shows none.
                    switch (System.Convert.ToInt32(cashItem.Flag))
                    {
                        case 4:
                            item.tag = GemStoreGoodsTag.NewTag;
                            break;
                        case 3:
                            item.tag = GemStoreGoodsTag.HotTag;
                            break;
                        default:
                            item.tag = GemStoreGoodsTag.None;
                            break;
                    }

                    gemStoreData.ItemList.Add(item);
                }
            }

            transform.root.BroadcastMessage(MessageID.GemStoreMsg.SetGemStoreData.ToString(), gemStoreData);
        }
    }

    private void RequestPurchaseItem(storeItem item)
    {
        PurchaseManager.PurchaseType type = PurchaseManager.PurchaseType.Normal;
        if (item.ItemType == storeItem.StoreItemType.MonthlyCard)
            type = PurchaseManager.PurchaseType.MonthlyCard;

        PurchaseManager.Instance.Purchase(type, item.Id, PurchaseResult);
    }

    private void PurchaseResult(bool succeed)
    {
        // Only success is broadcast; a failed purchase sends no message.
        if (succeed)
        {
            transform.root.BroadcastMessage(MessageID.GemStoreMsg.GemStorePurchaseResult.ToString(), succeed);
        }
    }
}
