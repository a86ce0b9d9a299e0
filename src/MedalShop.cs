/*
 * Drives a medal exchange shop screen. It joins local item tables with the MedalExchangePrice
 * table to build lists of awakening books, hero cards and upgrade stones with their medal prices.
 * It sends those lists to the objects under the root with BroadcastMessage, then asks the server
 * for the current event card list. A purchase goes through RequestPurchaseItem, and the exchange
 * reply updates the user's medals and card, book or stone data, then shows a popup. The
 * card-to-exchange-index map filled while listing is read by RequestPurchaseItem, so a listing
 * must run first for a hero card purchase to carry a nonzero exchange index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MedalShop : MonoBehaviour
{
	/// <summary>
	/// Holds the result of the latest successful card exchange. NetRecvMedalExchange replaces its
	/// two lists on each success, and SetPurchaseAnimation broadcasts this same object, so the
	/// animation shows whatever the last success stored.
	/// </summary>
	private scoutResultData purchasedCardData = new scoutResultData();

    /// <summary>
    /// Maps a card index to the exchange index sent with a hero card purchase. Only the first value
    /// stored for a card is kept: cards from the local list get 1, and cards first seen in the
    /// server's event list get the server's CardExchangeIndex. Entries are never removed here, so a
    /// card listed both ways keeps 1, because the local list is processed first.
    /// </summary>
    private Dictionary<int, uint> _cardExchangeIndex = new Dictionary<int, uint>();


    // Use this for initialization
    void Start ()
	{
	
	}
	
	/// <summary>
	/// Pushes UserManager's current medal total to every object under the root.
	/// </summary>
	void RequestMedalCount()
	{
		// Send message to child
		transform.root.BroadcastMessage(MessageID.MedalShopSceneMsg.SetMedalCount.ToString(), Singleton<UserManager>.Instance.UserData.Medal);
	}

    /// <summary>
    /// The lists are broadcast before the event card request is sent, so the event cards always
    /// reach the children later, in their own message from NetRecvGetMedalExchangeCardIndexList.
    /// </summary>
    void RequestShopItemList()
    {
        MedalExchangePriceData MedalPriceItem = null;
        MedalExchangeCardListData MedalCardItem = LocalDataManager.Instance.TryGetData<MedalExchangeCardListData>(LocalDataManager.Type.MedalExchangeCardList, 1);
        MedalShopData Result = new MedalShopData();
        Result.MedalShopBookList = new List<MedalShopTomeOfAwakening>();
        Result.MedalShopCardList = new List<MedalShopCharacterCard>();
        Result.MedalShopItemList = new List<MedalShopEnhanceItem>();

        // For each awakening book, every price row with the UltimateBook category and a class
        // equal to the book's TargetCardClass adds one entry. A book matching two rows is listed
        // twice, and a book with no matching row is not listed.
        Dictionary<int, BaseData> BooksList = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.UltimateBook);
        foreach (var pair in BooksList)
        {
            UltimateBookData item = pair.Value as UltimateBookData;

            var medalItem = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.MedalExchangePrice);
            foreach (var pair1 in medalItem)
            {
                MedalPriceItem = (MedalExchangePriceData)pair1.Value;

                if (MedalPriceItem.Category == Type_MedalExchange_Category.UltimateBook && MedalPriceItem.Class == item.TargetCardClass)
                {
                    MedalShopTomeOfAwakening element = new MedalShopTomeOfAwakening();
                    element.price = MedalPriceItem.Price;
                    element.itemIndex = MedalPriceItem.Index;
                    element.bookIllustId = item.Index.ToString();
                    element.bookName = item.Name;
                    element.bookContent = item.Introduce;
                    Result.MedalShopBookList.Add(element);
                }
            }
        }

        // Row 1 of MedalExchangeCardList is the regular card list. Each index that resolves to a
        // card is recorded with exchange index 1 before any price check.
        for (int i = 0; i < MedalCardItem.CardList.Count; i++)
        {
            CardData card = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, MedalCardItem.CardList[i]);
            if (card != null)
            {
                if (!_cardExchangeIndex.ContainsKey(card.Index))
                {
                    _cardExchangeIndex.Add(card.Index, 1);
                }

                // The per-class max level row only acts as a gate here: a card whose class has no
                // such row gets no shop entry, though it is already in the exchange map.
                CardMaxLevelPerClassData itemlist = LocalDataManager.Instance.TryGetData<CardMaxLevelPerClassData>(LocalDataManager.Type.CardMaxLevelPerClass, card.Class);
                if (itemlist != null)
                {
                    var medalItem = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.MedalExchangePrice);
                    foreach (var pair1 in medalItem)
                    {
                        MedalPriceItem = (MedalExchangePriceData)pair1.Value;

                        // One entry is added per matching price row, and the stats shown are
                        // computed at the card's MaxLevel.
                        if (MedalPriceItem.Category == Type_MedalExchange_Category.Card && MedalPriceItem.Class == card.Class)
                        {
                            MedalShopCharacterCard element = new MedalShopCharacterCard();

                            element.price = MedalPriceItem.Price;
                            element.cardIllustId = card.Index.ToString();
                            element.cardName = card.Name;
                            element.attribute = card.Attribute;
                            element.MaxHp = card.GetHp(card.MaxLevel);
                            element.MaxAttack = card.GetAttack(card.MaxLevel);
                            element.growthType = card.GrowthType;

                            element.multipleAttack = card.MultipleAttackCount;

                            element.itemIndex = MedalPriceItem.Index;


                            Result.MedalShopCardList.Add(element);
                        }
                    }
                }
            }
        }

        // Stones match price rows by their class cast to int; for example, a stone whose class
        // enum value is 2 joins rows with Class 2.
        Dictionary<int, BaseData> StoneList = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.UpgradeStone);
        foreach (var pair in StoneList)
        {
            UpgradeStoneData item = pair.Value as UpgradeStoneData;

            var medalItem = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.MedalExchangePrice);
            foreach (var pair1 in medalItem)
            {
                MedalPriceItem = (MedalExchangePriceData)pair1.Value;

                if (MedalPriceItem.Category == Type_MedalExchange_Category.UpgradeStone && MedalPriceItem.Class == (int)item.Class)
                {
                    MedalShopEnhanceItem element = new MedalShopEnhanceItem();
                    element.price = MedalPriceItem.Price;
                    element.itemIllustId = item.Index.ToString();
                    element.itemName = item.Name;
                    element.itemContent = item.Introduce;
                    element.itemIndex = MedalPriceItem.Index;
                    Result.MedalShopItemList.Add(element);
                }
            }
        }

        // Send message to child
        transform.root.BroadcastMessage(MessageID.MedalShopSceneMsg.SetShopItemList.ToString(), Result);
            
        Singleton<NetworkManager>.Instance.SendPacket(new PacketGetMedalExchangeCardIndexList(), NetRecvGetMedalExchangeCardIndexList);
    }


    /// <summary>
    /// On a zero Result this broadcasts the remaining seconds, then builds the event cards with the
    /// same price join used for the regular list. Any other Result broadcasts nothing.
    /// </summary>
    void NetRecvGetMedalExchangeCardIndexList(PacketBase packet)
    {
        PacketGetMedalExchangeCardIndexList Res = (PacketGetMedalExchangeCardIndexList)packet;

        if (Res.Recv.Result == 0)
        {
			transform.root.BroadcastMessage(MessageID.MedalShopSceneMsg.SetRemainTime.ToString(), Res.Recv.RemainSeconds);

            MedalExchangePriceData MedalPriceItem = null;
            List<MedalShopCharacterCard> Cards = new List<MedalShopCharacterCard>();

            // A null index list still leads to an empty card list being broadcast below.
            if (Res.Recv.CardIndexList != null)
            {
                for (int i = 0; i < Res.Recv.CardIndexList.Count; i++)
                {
                    CardData card = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, (int)Res.Recv.CardIndexList[i]);
                    if (card != null)
                    {
                        // A card already recorded from the regular list keeps exchange index 1;
                        // only new cards take the server's CardExchangeIndex.
                        if (!_cardExchangeIndex.ContainsKey(card.Index))
                        {
                            _cardExchangeIndex.Add(card.Index, Res.Recv.CardExchangeIndex);
                        }

                        CardMaxLevelPerClassData itemlist = LocalDataManager.Instance.TryGetData<CardMaxLevelPerClassData>(LocalDataManager.Type.CardMaxLevelPerClass, card.Class);
                        if (itemlist != null)
                        {
                            var medalItem = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.MedalExchangePrice);
                            foreach (var pair1 in medalItem)
                            {
                                MedalPriceItem = (MedalExchangePriceData)pair1.Value;

                                if (MedalPriceItem.Category == Type_MedalExchange_Category.Card && MedalPriceItem.Class == card.Class)
                                {
                                    MedalShopCharacterCard element = new MedalShopCharacterCard();

                                    element.price = MedalPriceItem.Price;
                                    element.cardIllustId = card.Index.ToString();
                                    element.cardName = card.Name;
                                    element.attribute = card.Attribute;
                                    element.MaxHp = card.GetHp(card.MaxLevel);
                                    element.MaxAttack = card.GetAttack(card.MaxLevel);
                                    element.growthType = card.GrowthType;

                                    element.multipleAttack = card.MultipleAttackCount;

                                    element.itemIndex = MedalPriceItem.Index;

                                    Cards.Add(element);
                                }
                            }
                        }
                    }
                }
            }

            // Send message to child
            transform.root.BroadcastMessage(MessageID.MedalShopSceneMsg.SetEventCardList.ToString(), Cards);

        }
    }

	/// <summary>
	/// The exchange index comes from the map only for hero cards. A missing key, or any other item
	/// type, leaves it 0, which is the default out value of TryGetValue.
	/// </summary>
	void RequestPurchaseItem(SelectedItemData_forMedalShop selectedItemData_forMedalShop)
	{
        uint exchangeCardIndex=0;
		MedalShopData.ItemType itemType = selectedItemData_forMedalShop.itemType;

		switch(itemType)
		{
			case MedalShopData.ItemType.HeroCard:
                _cardExchangeIndex.TryGetValue(Convert.ToInt32(selectedItemData_forMedalShop.itemId), out exchangeCardIndex);
				break;

			case MedalShopData.ItemType.TomeOfAwakening:
			case MedalShopData.ItemType.UpgradeStone:
				break;
		}

        // The item id is looked up as an owned card for every item type. If such a card has
        // reached MaxUltimate, a toast is shown and no packet is sent.
        CardData cardData = Singleton<UserManager>.Instance.GetCardData(Convert.ToInt32(selectedItemData_forMedalShop.itemId));
        
        if (cardData != null && cardData.UltimateCount >= cardData.MaxUltimate)
        {
            Singleton<PopupManager>.Instance.ShowMessage("This card is the maximum ultimate.", PopupTitle.None, PopupType.Toast);
            return;
        }

		// The request carries the price row index, the item id as an int and the card exchange
		// index; NetRecvMedalExchange handles the reply.
		PacketMedalExchange packet = new PacketMedalExchange();
		packet.Send.MedalExchangeIndex = selectedItemData_forMedalShop.itemIndex;
		packet.Send.Index = Convert.ToInt32(selectedItemData_forMedalShop.itemId);
        packet.Send.CardExchangeIndex = exchangeCardIndex;
        Singleton<NetworkManager>.Instance.SendPacket(packet, NetRecvMedalExchange);
	}


    /// <summary>
    /// A nonzero Result changes no data and shows no popup. On success the stored result is reset
    /// before the reply's card, book and stone parts are applied.
    /// </summary>
    void NetRecvMedalExchange(PacketBase packet)
    {
        PacketMedalExchange res = (PacketMedalExchange)packet;

        if (res.Recv.Result == 0)
        {
            purchasedCardData.resultAnimation = new List<ScoutAnimData>();
            purchasedCardData.resultCard = new List<ResultScoutCard>();

            Singleton<UserManager>.Instance.UserData.Medal = res.Recv.UserMedal;

            string itemName = string.Empty;

            int preSummonTimes = 0;


            // CardInfo is read as three values: [0] is the card index, [1] is the new ultimate
            // count, applied only when above 0, and [2] is a flag where 1 creates a new card and
            // any other value reuses the owned one.
            if (res.Recv.CardInfo != null)
            {
                int index = res.Recv.CardInfo[0];
                preSummonTimes = 0;

                ResultScoutCard card = new ResultScoutCard();
                card.isUpgradedCard = false;

                CardData cardData = null;

                if (res.Recv.CardInfo[2] == 1)
                {
                    cardData = Singleton<UserManager>.Instance.CreateNewCard(index);
                }
                else
                {
                    cardData = Singleton<UserManager>.Instance.GetCardData(index);
                }

                if (cardData != null)
                {
                    itemName = cardData.Name;

                    // The count is captured before the server's count overwrites it, so the past
                    // values can be derived. For example, an owned card at count 2 with CardInfo
                    // [index, 3, 0] gets pastAwakenLevel 2 and currentAwakenLevel 3.
                    preSummonTimes = cardData.UltimateCount;

                    if (0 < res.Recv.CardInfo[1])
                    {
                        cardData.UltimateCount = res.Recv.CardInfo[1];

                        // Only an owned card whose count was raised is marked as upgraded; a newly
                        // created card is shown as a fresh card.
                        if (res.Recv.CardInfo[2] == 0)
                        {
                            card.isUpgradedCard = true;
                        }
                    }

					card.cardIllustId = cardData.Index.ToString();
                    card.uniqueCardId = cardData.Index.ToString();
                    card.cardName = cardData.Name;
                    card.cardAttribute = cardData.Attribute;
                    card.currentMaxLevel = cardData.MaxLevel;
                    card.currentRuneSlot = cardData.MaxRuneSlot;
                    card.currentAwakenLevel = cardData.UltimateCount;
                    card.mpBonus = cardData.BonusMp;
                    card.grade = cardData.Class;

                    // Past max level, rune slot and MP bonus are recomputed by FormulaManager from
                    // the class and the pre-exchange count, while the current values come from the
                    // updated card.
                    if (card.isUpgradedCard)
                    {
                        card.currentAwakenLevel = cardData.UltimateCount;
                        card.currentMaxLevel = cardData.MaxLevel;
                        card.currentRuneSlot = cardData.MaxRuneSlot;
                        card.isUpgradedCard = true;
                        card.pastAwakenLevel = preSummonTimes;
                        card.pastMpBonus = FormulaManager.GetCardBonusMp(cardData.Class, preSummonTimes);
                        card.pastMaxLevel = FormulaManager.GetCardMaxLevel(cardData.Class, preSummonTimes);
                        card.pastRuneSlot = FormulaManager.GetCardMaxRuneSlot(cardData.Class, preSummonTimes);
                    }

                    ScoutAnimData purchasedCard = new ScoutAnimData
                    {
                        attribute = card.cardAttribute,
                        grade = card.grade,
                        illustId = card.cardIllustId,
                        isUpgradedCard = card.isUpgradedCard
                    };

                    purchasedCardData.resultAnimation.Add(purchasedCard);

                    purchasedCardData.resultCard.Add(card);
                }

            }

            
            // Book and stone replies pass their first value as the item index and their second to
            // UserManager. Each later match overwrites itemName, so a stone name wins over a book
            // name, which in turn wins over a card name.
            if (res.Recv.UltimateBookInfo != null && 0 < res.Recv.UltimateBookInfo.Count)
            {
                Singleton<UserManager>.Instance.SetUltimateBook(res.Recv.UltimateBookInfo[0], res.Recv.UltimateBookInfo[1]);

                UltimateBookData item = LocalDataManager.Instance.TryGetData<UltimateBookData>(LocalDataManager.Type.UltimateBook, res.Recv.UltimateBookInfo[0]);
                if(item != null) itemName = item.Name;
                
            }

            if (res.Recv.UpgradeStoneInfo != null && 0 < res.Recv.UpgradeStoneInfo.Count)
            {
                Singleton<UserManager>.Instance.SetUpgradeStone(res.Recv.UpgradeStoneInfo[0], res.Recv.UpgradeStoneInfo[1]);

                UpgradeStoneData item = LocalDataManager.Instance.TryGetData<UpgradeStoneData>(LocalDataManager.Type.UpgradeStone, res.Recv.UpgradeStoneInfo[0]);
                if (item != null ) itemName = item.Name;
            }


            // Only card results get an OK popup whose close runs SetPurchaseAnimation; books and
            // stones get a toast and no animation.
            if (purchasedCardData.resultCard.Count > 0)
            {
                Singleton<PopupManager>.Instance.ShowMessage("Purchased item.", PopupTitle.None, PopupType.OK, SetPurchaseAnimation);
            }
            else
            {
                Singleton<PopupManager>.Instance.ShowMessage("Purchased item.", PopupTitle.None, PopupType.Toast);
            }

			// The log records itemName, which stays empty when nothing in the reply resolved to a
			// name.
			transform.root.BroadcastMessage(MessageID.MedalShopSceneMsg.SetMedalCount.ToString(), Singleton<UserManager>.Instance.UserData.Medal);

            SendMedalExchangeLog(itemName);
        }
    }


	/// <summary>
	/// The popup's bool is ignored, so the stored purchase result is broadcast for the animation
	/// either way.
	/// </summary>
	void SetPurchaseAnimation(bool yes)
	{
		transform.root.BroadcastMessage(
                        MessageID.MedalShopSceneMsg.SetPurchasedCardAnimation.ToString(),
			                            purchasedCardData);
	}


    /// <summary>
    /// Adds a local log entry for the medal change, tagged with the purchased item's name.
    /// </summary>
    void SendMedalExchangeLog(string itemName)
    {
        LogManager.Instance.AddLocalMsg(LogText.My_Medal_Change, itemName);
    }
}
