/*
 * Builds and maintains the hero album's per-card state and passes it to the album UI by
 * BroadcastMessage on the root transform. On the first build it creates one HeroCard_album entry
 * for every row of the local card table, all marked CantFind. It then pages through the server's
 * card-book index list and fetches card-book details in batches, filling each entry from the owned
 * card, the local table or the stored values sent back. Store and restore requests go to the
 * server, and their replies rewrite an entry's live and stored level and ultimate count before the
 * list is redrawn. AlbumData is the state every handler reads and writes, and most handlers expect
 * RequestAlbumList to have built it already.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 영웅도감 컨트롤러. 씬 진입시 서버로부터 필요한 데이터를 받아 오고 영웅도감 UI에 보냄.
/// 도감에서 영웅 보관, 재사용 시 서버와 통신한 후 레벨 데이터를 UI에 보냄.
/// </summary>
public class HeroAlbumScene : MonoBehaviour
{
    /// <summary>
    /// Shared album state. It stays null until RequestAlbumList builds it, and that null check is
    /// how RequestAlbumList and RequestLocalAlbumData tell a first build from a redraw.
    /// </summary>
    HeroAlbumData AlbumData;
    /// <summary>
    /// Album UI component found by the object name albumPanel. RequestSortData repeats the lookup
    /// if it is still unset.
    /// </summary>
    HeroAlbumManager AlbumPanel;

    /// <summary>
    /// totalCardCount is the size of the local card table. CardBookDataGetter sends a request only
    /// while it exceeds dataReceivedCardCount, which RequestAlbumList resets to zero, so an empty
    /// table means no request is sent at all.
    /// </summary>
    private int totalCardCount;
    private int dataReceivedCardCount;

    /// <summary>
    /// Index of the leader card as last seen in the album data. A value of 0 means no leader entry
    /// has been seen yet, and OnEnable then skips its leader check.
    /// </summary>
    private int leaderIndex;
    /// <summary>
    /// Set after the first successful detail batch, so RefreshAlbumList is broadcast only once
    /// while loading.
    /// </summary>
    private bool dataThrowed;

    /// <summary>
    /// Card index carried from RequestStoreCard to SendStorePacket across the optional confirmation
    /// popup. A value of 0 means nothing is pending.
    /// </summary>
    private int tempStoreCardIndex = 0;

    void Start()
    {
        Singleton<SceneManager>.Instance.StartTutorial(TutorialManager.Index.Tutorial_Sub_4_6);

        AlbumPanel = GameObject.Find("albumPanel").GetComponent<HeroAlbumManager>();

        // AlbumData is still null on the first Start, so this builds the album from scratch.
        RequestAlbumList();
    }

    /// <summary>
    /// Unity calls this before Start on the first enable, when leaderIndex is still 0, so the check
    /// acts only on re-enables after loading has found a leader. If the user's leader has changed
    /// in the meantime, the Leader mark is moved and the list is redrawn. If the new leader has no
    /// album entry, the old mark is still demoted but leaderIndex keeps its old value.
    /// </summary>
    void OnEnable()
    {
        if (leaderIndex != 0 && Singleton<UserManager>.Instance.UserData.LeaderCard != leaderIndex)
        {
            if (ChangeLeader(Singleton<UserManager>.Instance.UserData.LeaderCard) == true)
            {
                leaderIndex = Singleton<UserManager>.Instance.UserData.LeaderCard;
                RequestLocalAlbumData();
            }
        }
    }

    /// <summary>
    /// 도감 생성시 서버에 보유 카드 이력 목록을 요청함.
    /// 카드종류마다 1개의 데이터를 생성하고 리스트에 저장함.
    /// 정보는 초기화 시켜둠.
    /// 생성이 끝나면 보유 중인 카드목록을 받아옴.
    /// </summary>
    void RequestAlbumList()
    {
        // On a second call the existing data is kept and the UI is only asked to redraw, with no
        // server request.
        if (AlbumData != null)
        {
            transform.root.BroadcastMessage("RefreshAlbumList");
            return;
        }

        // The local card table defines the album's slots: one entry per row, in table order, each
        // starting as CantFind and unprinted until server data fills it.
        List<CardData> Test = LocalDataManager.Instance.TryGetList<CardData>(LocalDataManager.Type.Card);
        dataReceivedCardCount = 0;
        totalCardCount = Test.Count;

        AlbumData = new HeroAlbumData();
        AlbumData.cardList = new List<HeroCard_album>();

        for (int i = 0; i < Test.Count; i++)
        {
            AlbumData.cardList.Add(new HeroCard_album());
            AlbumData.cardList[i].index = Test[i].Index;
            AlbumData.cardList[i].printType = AlbumPrintType.CantFind;
            AlbumData.cardList[i].isPrinted = false;
        }

        // The UI receives the list before any server data arrives. Later replies fill the entries
        // and broadcast RefreshAlbumList.
        transform.root.BroadcastMessage(MessageID.HeroAlbumMsg.SetHeroAlbumList.ToString(), AlbumData);

        // 0 is the starting cursor for the paged index request.
        CardBookDataGetter(0);
    }

    /// <summary>
    /// Requests one page of card-book indexes after the cursor lastReceivedCard. The reply goes to
    /// RecvCardBookIndexData, which calls back here with the last index of a full page.
    /// </summary>
    void CardBookDataGetter(int lastReceivedCard)
    {
        if (totalCardCount > dataReceivedCardCount)
        {
            PacketCardBookIndexList request = new PacketCardBookIndexList();

            request.Send.LastCardBookIndex = lastReceivedCard;

            Singleton<NetworkManager>.Instance.SendPacket(request, RecvCardBookIndexData, false);
        }
    }

    /// <summary>
    /// Handles one page of indexes: it splits the page into detail requests, then either asks for
    /// the next page or marks loading complete. A non-zero Result ends paging without setting
    /// dataInputComplete.
    /// </summary>
    void RecvCardBookIndexData(PacketBase packet)
    {
        PacketCardBookIndexList indexData = packet as PacketCardBookIndexList;

        if (indexData.Recv.Result == 0)
        {
            // Batch size for detail requests. Indexes are flushed every 19 entries and at the last
            // entry, so 45 indexes give three requests of 19, 19 and 7, and an empty page sends
            // none.
            int packetCount = 19;
            int packetDataCount = 0;

            PacketCardBookInfoList cardData = new PacketCardBookInfoList();
            cardData.Send.CardBookIndexList = new List<uint>();

            for (int i = 0; i < indexData.Recv.CardBookIndexList.Count; i++)
            {
                cardData.Send.CardBookIndexList.Add((uint)indexData.Recv.CardBookIndexList[i]);
                packetDataCount++;

                if (packetDataCount >= packetCount ||
                    i == indexData.Recv.CardBookIndexList.Count - 1)
                {
                    // Each batch is a separate request whose reply goes to RecvCardBookInfoData. A
                    // fresh packet is created afterwards, so later indexes are not added to the
                    // list of the packet already handed to SendPacket.
                    Singleton<NetworkManager>.Instance.SendPacket(cardData, RecvCardBookInfoData, false);

                    cardData = new PacketCardBookInfoList();
                    cardData.Send.CardBookIndexList = new List<uint>();
                    packetDataCount = 0;
                }
            }

            // A full page, where the count equals CountPerPage, means more may follow, so its last
            // index becomes the next cursor. A shorter page ends paging. If the final page is
            // exactly full, one more request goes out, and only a shorter reply sets
            // dataInputComplete.
            if (indexData.Recv.CountPerPage == indexData.Recv.CardBookIndexList.Count)
            {
                CardBookDataGetter(indexData.Recv.CardBookIndexList[indexData.Recv.CardBookIndexList.Count-1]);
            }
            else
            {
                AlbumData.dataInputComplete = true;
                return;
            }
        }
    }

    /// <summary>
    /// Applies one batch of card-book details. Each row is read as [0] card index, [1] stored level
    /// and [2] stored ultimate count. A stored level of 0 means nothing is stored for that card.
    /// </summary>
    void RecvCardBookInfoData(PacketBase packet)
    {
        PacketCardBookInfoList cardData = packet as PacketCardBookInfoList;

        if (cardData.Recv.Result == 0)
        {
            int listOrder = -1;

            for (int i = 0; i < cardData.Recv.CardBookInfoList.Length; i++)
            {
                // Linear search for the album slot with this card index. Rows with no matching
                // slot are skipped.
                for (int j = 0; j < AlbumData.cardList.Count; j++)
                {
                    if (AlbumData.cardList[j].index == cardData.Recv.CardBookInfoList[i][0])
                    {
                        listOrder = j;
                        break;
                    }
                }

                if (listOrder == -1)
                {
                    continue;
                }
                else
                {
                    // Nothing stored. An owned card shows its live values as Leader or Use;
                    // otherwise the table values are shown as Founded with level 0.
                    if (cardData.Recv.CardBookInfoList[i][1] == 0)
                    {
                        CardData recvCard = Singleton<UserManager>.Instance.GetCardData(AlbumData.cardList[listOrder].index);
                        if (recvCard != null)
                        {
                            AlbumData.cardList[listOrder].grade = recvCard.Class;
                            AlbumData.cardList[listOrder].cardName = recvCard.Name;
                            AlbumData.cardList[listOrder].attribute = recvCard.Attribute;
                            AlbumData.cardList[listOrder].job = recvCard.AttackType;
                            AlbumData.cardList[listOrder].serial = recvCard.Index;
                            AlbumData.cardList[listOrder].level = recvCard.Level;
                            AlbumData.cardList[listOrder].ultimateCount = recvCard.UltimateCount;

                            // Recording leaderIndex here is what later lets OnEnable detect a
                            // leader change.
                            if (Singleton<UserManager>.Instance.UserData.LeaderCard == AlbumData.cardList[listOrder].index)
                            {
                                leaderIndex = AlbumData.cardList[listOrder].index;
                                AlbumData.cardList[listOrder].printType = AlbumPrintType.Leader;
                            }
                            else
                            {
                                AlbumData.cardList[listOrder].printType = AlbumPrintType.Use;
                            }
                        }
                        else
                        {
                            recvCard = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, AlbumData.cardList[listOrder].index);
                            AlbumData.cardList[listOrder].grade = recvCard.Class;
                            AlbumData.cardList[listOrder].cardName = recvCard.Name;
                            AlbumData.cardList[listOrder].level = 0;
                            AlbumData.cardList[listOrder].attribute = recvCard.Attribute;
                            AlbumData.cardList[listOrder].job = recvCard.AttackType;
                            AlbumData.cardList[listOrder].serial = recvCard.Index;
                            AlbumData.cardList[listOrder].printType = AlbumPrintType.Founded;
                        }
                    }
                    else
                    {
                        // Stored card. The live level is shown as 0 and the server's stored values
                        // are kept in separate fields. Grade, name, attribute, job and serial come
                        // from the local table row.
                        CardData recvCard = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, AlbumData.cardList[listOrder].index).Copy();
                        recvCard.Level = cardData.Recv.CardBookInfoList[i][1];
                        recvCard.UltimateCount = cardData.Recv.CardBookInfoList[i][2];

                        AlbumData.cardList[listOrder].level = 0;
                        AlbumData.cardList[listOrder].storedLevel = cardData.Recv.CardBookInfoList[i][1];
                        AlbumData.cardList[listOrder].storedUltimateCount = cardData.Recv.CardBookInfoList[i][2];
                        AlbumData.cardList[listOrder].grade = recvCard.Class;
                        AlbumData.cardList[listOrder].attribute = recvCard.Attribute;
                        AlbumData.cardList[listOrder].cardName = recvCard.Name;
                        AlbumData.cardList[listOrder].job = recvCard.AttackType;
                        AlbumData.cardList[listOrder].serial = recvCard.Index;

                        if (Singleton<UserManager>.Instance.UserData.LeaderCard == AlbumData.cardList[listOrder].index)
                        {
                            leaderIndex = AlbumData.cardList[listOrder].index;
                            AlbumData.cardList[listOrder].printType = AlbumPrintType.Leader;
                        }
                        else
                        {
                            AlbumData.cardList[listOrder].printType = AlbumPrintType.Stored;
                        }

                        // If the card is also owned, the live level and ultimate count come from
                        // the owned card and a non-leader slot becomes UseAndStored. For example,
                        // a row with stored level 5 for an owned non-leader card ends as
                        // UseAndStored, showing the owned card's level.
                        CardData getCard = Singleton<UserManager>.Instance.GetCardData(AlbumData.cardList[listOrder].index);
                        if (getCard != null)
                        {
                            if (AlbumData.cardList[listOrder].printType != AlbumPrintType.Leader)
                            {
                                AlbumData.cardList[listOrder].printType = AlbumPrintType.UseAndStored;
                            }

                            AlbumData.cardList[listOrder].level = getCard.Level;
                            AlbumData.cardList[listOrder].ultimateCount = getCard.UltimateCount;
                        }
                    }
                }

                // Reset so the next row starts unmatched. Without it, a row with no slot would
                // overwrite the previous row's slot.
                listOrder = -1;
            }

            // Only the first successful batch triggers a full list redraw. Later batches only
            // change entries and the count text.
            if (dataThrowed != true)
            {
                transform.root.BroadcastMessage("RefreshAlbumList");
                dataThrowed = true;
            }

            // Recounts the whole list on every batch, so the count reflects all batches applied so
            // far. Any printType other than CantFind counts, including Founded.
            int foundedCard = 0;
            for (int loop = 0; loop < AlbumData.cardList.Count; loop++)
            {
                if (AlbumData.cardList[loop].printType != AlbumPrintType.CantFind)
                {
                    foundedCard++;
                    continue;
                }
            }
            transform.root.BroadcastMessage("AddCountText", foundedCard);
        }
    }

    /// <summary>
    /// Moves the Leader mark. The first Leader entry falls back to UseAndStored when its stored
    /// level is above 0, otherwise to Use. The entry matching newLeaderIndex then becomes Leader
    /// and true is returned. Returns false when no entry matches, with the old leader already
    /// demoted.
    /// </summary>
    bool ChangeLeader(int newLeaderIndex)
    {
        for (int i = 0; i < AlbumData.cardList.Count; i++)
        {
            if (AlbumData.cardList[i].printType == AlbumPrintType.Leader)
            {
                if (AlbumData.cardList[i].storedLevel > 0)
                {
                    AlbumData.cardList[i].printType = AlbumPrintType.UseAndStored;
                }
                else
                {
                    AlbumData.cardList[i].printType = AlbumPrintType.Use;
                }
                break;
            }
        }

        for (int i = 0; i < AlbumData.cardList.Count; i++)
        {
            if (newLeaderIndex == AlbumData.cardList[i].index)
            {
                AlbumData.cardList[i].printType = AlbumPrintType.Leader;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Redraws from the existing data, or builds the album when it does not exist yet.
    /// </summary>
    void RequestLocalAlbumData()
    {
        if (AlbumData != null)
        {
            transform.root.BroadcastMessage(MessageID.HeroAlbumMsg.RefreshAlbumList.ToString());
        }
        else
        {
            RequestAlbumList();
        }
    }

    /// <summary>
    /// Reorders AlbumData.cardList in place and hands it to the panel. Each non-default sort first
    /// sorts by index, then by the chosen key: grade descending through the negated comparison,
    /// attribute and job ascending. A sort type not listed changes nothing.
    /// </summary>
    void RequestSortData(AlbumSortType type)
    {
        // Repeats the lookup from Start while AlbumPanel is still unset.
        if (AlbumPanel == null)  
        {
            AlbumPanel = GameObject.Find("albumPanel").GetComponent<HeroAlbumManager>();
        }

        if (AlbumPanel != null)
        {
            switch (type)
            {
                case AlbumSortType.Default:
                    AlbumData.cardList.Sort((HeroCard_album card1, HeroCard_album card2) => { return card1.index.CompareTo(card2.index); });
                    AlbumPanel.AlbumDataIs(AlbumData, null);
                    break;

                case AlbumSortType.Class:
                    AlbumData.cardList.Sort((HeroCard_album card1, HeroCard_album card2) => { return card1.index.CompareTo(card2.index); });
                    AlbumData.cardList.Sort((HeroCard_album card1, HeroCard_album card2) => { return -1 * card1.grade.CompareTo(card2.grade); });
                    AlbumPanel.AlbumDataIs(AlbumData, null);
                    break;

                case AlbumSortType.Attribute:
                    AlbumData.cardList.Sort((HeroCard_album card1, HeroCard_album card2) => { return card1.index.CompareTo(card2.index); });
                    AlbumData.cardList.Sort((HeroCard_album card1, HeroCard_album card2) => { return card1.attribute.CompareTo(card2.attribute); });
                    AlbumPanel.AlbumDataIs(AlbumData, null);
                    break;

                case AlbumSortType.Job:
                    AlbumData.cardList.Sort((HeroCard_album card1, HeroCard_album card2) => { return card1.index.CompareTo(card2.index); });
                    AlbumData.cardList.Sort((HeroCard_album card1, HeroCard_album card2) => { return card1.job.CompareTo(card2.job); });
                    AlbumPanel.AlbumDataIs(AlbumData, null);
                    break;
            }
        }
    }

    /// <summary>
    /// Starts storing an owned card. It adds the live ultimate count, the stored ultimate count and
    /// 1 more when something is already stored, and compares the total with 10. Above 10, the user
    /// must confirm in a Yes/No popup whose answer reaches SendStorePacket. Example: live 6, stored
    /// 4 and stored level 3 give 6 + 4 + 1 = 11, so the popup appears. Live 9 with nothing stored
    /// gives 9 and sends at once. An index with no album entry does nothing.
    /// </summary>
    void RequestStoreCard(int cardIndex)
    {
        for (int i = 0; i < AlbumData.cardList.Count; i++)
        {
            if (AlbumData.cardList[i].index == cardIndex)
            {
                tempStoreCardIndex = cardIndex;

                int leaderPlus = 0;
                if (0 < AlbumData.cardList[i].storedLevel)
                {
                    leaderPlus = 1;
                }

                if (AlbumData.cardList[i].ultimateCount + AlbumData.cardList[i].storedUltimateCount + leaderPlus > 10)
                {
                    Singleton<PopupManager>.Instance.ShowMessage("If this awakening of the Hero exceed 10 Active awakening is forced to adjust to 10.", PopupTitle.None, PopupType.YesOrNo, SendStorePacket);
                }
                else
                {
                    SendStorePacket(true);
                }

                break;
            }
        }
    }

    /// <summary>
    /// Serves both the popup callback and the direct path. On yes, the pending index is sent if it
    /// is set, then cleared. A no answer sends nothing and leaves tempStoreCardIndex until the next
    /// RequestStoreCard overwrites it.
    /// </summary>
    void SendStorePacket(bool yes)
    {
        if (yes)
        {
            if (tempStoreCardIndex != 0)
            {
                PacketStoreCard packet = new PacketStoreCard();
                packet.Send.CardIndex = tempStoreCardIndex;
                Singleton<NetworkManager>.Instance.SendPacket(packet, RecvStorePacket, false);
            }
            tempStoreCardIndex = 0;
        }
    }

    /// <summary>
    /// On success, moves the owned card into storage. Its live values become stored values, the
    /// card leaves the user's list, gold is taken from the reply, and the slot is shown as Stored.
    /// </summary>
    void RecvStorePacket(PacketBase packet)
    {
        PacketStoreCard dataPacket = packet as PacketStoreCard;

        if (dataPacket.Recv.Result == 0)
        {
            // Level and ultimate count are read before RemoveCard, so they come from the owned
            // card before it is removed.
            int tempLevel = Singleton<UserManager>.Instance.GetCardData(dataPacket.Send.CardIndex).Level;
            int tempUlt = Singleton<UserManager>.Instance.GetCardData(dataPacket.Send.CardIndex).UltimateCount;
            Singleton<UserManager>.Instance.RemoveCard(dataPacket.Send.CardIndex);
            Singleton<UserManager>.Instance.UserData.Gold = dataPacket.Recv.UserGold;
            for (int i = 0; i < AlbumData.cardList.Count; i++)
            {
                if (AlbumData.cardList[i].index == dataPacket.Send.CardIndex)
                {
                    // Merges into an existing stored record. The ultimate counts add up with 1
                    // extra and are capped at 10, and the higher of the two levels is kept.
                    // Example: stored 3 plus 5 gives 3 + 5 + 1 = 9, while stored 4 plus 6 gives
                    // 11, which becomes 10.
                    if (AlbumData.cardList[i].printType == AlbumPrintType.UseAndStored ||
                        (AlbumData.cardList[i].printType == AlbumPrintType.Leader && AlbumData.cardList[i].storedLevel > 0))
                    {
                        int leaderPlus = 0;
                        if (0 < AlbumData.cardList[i].storedLevel)
                        {
                            leaderPlus = 1;
                        }

                        if (AlbumData.cardList[i].storedUltimateCount + tempUlt + leaderPlus > 10)
                        {
                            AlbumData.cardList[i].storedUltimateCount = 10;
                        }
                        else
                        {
                            AlbumData.cardList[i].storedUltimateCount = AlbumData.cardList[i].storedUltimateCount + tempUlt + 1;
                        }

                        if (AlbumData.cardList[i].storedLevel < tempLevel)
                        {
                            AlbumData.cardList[i].storedLevel = tempLevel;
                        }
                    }
                    else
                    {
                        // First store. The live ultimate count, capped at 10, and the live level
                        // are taken as they are.
                        if (tempUlt > 10)
                        {
                            AlbumData.cardList[i].storedUltimateCount = 10;
                        }
                        else
                        {
                            AlbumData.cardList[i].storedUltimateCount = tempUlt;
                        }

                        AlbumData.cardList[i].storedLevel = tempLevel;
                    }

                    // The slot becomes Stored even when it was Leader, and its live values are
                    // zeroed below.
                    AlbumData.cardList[i].printType = AlbumPrintType.Stored;

                    // Stored values are then clamped to the table row's MaxLevel and MaxUltimate,
                    // which may be lower than the cap of 10.
                    CardData storedCard = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, AlbumData.cardList[i].index).Copy();
                    if (AlbumData.cardList[i].storedLevel > storedCard.MaxLevel)
                    {
                        AlbumData.cardList[i].storedLevel = storedCard.MaxLevel;
                    }
                    if (AlbumData.cardList[i].storedUltimateCount > storedCard.MaxUltimate)
                    {
                        AlbumData.cardList[i].storedUltimateCount = storedCard.MaxUltimate;
                    }

                    AlbumData.cardList[i].level = 0;
                    AlbumData.cardList[i].ultimateCount = 0;

                    // DontRequireReceiver keeps these broadcasts from logging errors when no
                    // object handles them.
                    transform.root.BroadcastMessage("storeFunctionCalculate", AlbumPrintType.Stored, SendMessageOptions.DontRequireReceiver);
                    transform.root.BroadcastMessage("SetReserveButton", AlbumPrintType.Stored, SendMessageOptions.DontRequireReceiver);
                }
            }
            // The popup and the redraw follow the loop, so they happen even if no slot matched the
            // stored index.
            Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Album_Reserves, null);
            RequestLocalAlbumData();
        }
    }

    /// <summary>
    /// Takes a stored card back into use. If the user does not already own the card and holds 100
    /// or more cards, a full-list message is shown and no request is sent. An owned card skips this
    /// check, since the reply handler adds no card for it.
    /// </summary>
    void RequestRestoreCard(int index)
    {
        CardData card = Singleton<UserManager>.Instance.GetCardData(index);

        if (card == null && Singleton<UserManager>.Instance.GetCardList().Count >= 100)
        {
            Singleton<PopupManager>.Instance.ShowMessage("Card list is full.", PopupTitle.None, PopupType.OK, null);
            return;
        }

        PacketRestoreCard packet = new PacketRestoreCard();
        packet.Send.CardIndex = index;
        Singleton<NetworkManager>.Instance.SendPacket(packet, RecvRestorePacket, false);
    }

    /// <summary>
    /// On success, sets the slot's live level and ultimate count from the reply, adds the card to
    /// the user's list if it is not owned yet, and clears the stored values. A Leader slot stays
    /// Leader and any other slot becomes Use, and the reserve button is told which.
    /// </summary>
    void RecvRestorePacket(PacketBase packet)
    {
        PacketRestoreCard dataPacket = packet as PacketRestoreCard;

        if (dataPacket.Recv.Result == 0)
        {
            for (int i = 0; i < AlbumData.cardList.Count; i++)
            {
                if (AlbumData.cardList[i].index == dataPacket.Recv.CardIndex)
                {
                    CardData card = Singleton<UserManager>.Instance.GetCardData(dataPacket.Recv.CardIndex);

                    AlbumData.cardList[i].ultimateCount = dataPacket.Recv.UltimateCount;
                    AlbumData.cardList[i].level = dataPacket.Recv.CardLevel;

                    if (card == null)
                    {
                        Singleton<UserManager>.Instance.AddCardData(dataPacket.Recv.CardIndex, dataPacket.Recv.CardLevel, dataPacket.Recv.UltimateCount, 0, null);
                    }

                    AlbumData.cardList[i].storedLevel = 0;
                    AlbumData.cardList[i].storedUltimateCount = 0;

                    transform.root.BroadcastMessage("storeFunctionCalculate", AlbumPrintType.Use, SendMessageOptions.DontRequireReceiver);

                    if (AlbumData.cardList[i].printType != AlbumPrintType.Leader)
                    {
                        AlbumData.cardList[i].printType = AlbumPrintType.Use;
                        transform.root.BroadcastMessage("SetReserveButton", AlbumPrintType.Use, SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        transform.root.BroadcastMessage("SetReserveButton", AlbumPrintType.Leader, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }

            // Gold and the popup are updated after the loop, whether or not a slot matched.
            Singleton<UserManager>.Instance.UserData.Gold = dataPacket.Recv.UserGold;
            Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Album_Active, null);

            RequestLocalAlbumData();
        }
    }

    /// <summary>
    /// Builds the detail view data for one card and broadcasts SetDetailInformationData. cardId is
    /// parsed with Convert.ToInt32, so a non-numeric string throws FormatException. Owned cards use
    /// the user's card data; other cards use the local table row and the slot's recorded values.
    /// </summary>
    void RequestDetailViewInformation(string cardId)
    {
        if (Singleton<UserManager>.Instance.GetCardData(System.Convert.ToInt32(cardId)) != null)
        {
            CardData userCard = Singleton<UserManager>.Instance.GetCardData(System.Convert.ToInt32(cardId));
            HeroAlbumDetailView.AlbumDetailInformation detailData = new HeroAlbumDetailView.AlbumDetailInformation();

            detailData.uniqueId = cardId;
            detailData.locked = userCard.Lock;
            detailData.Name = userCard.Name;
            detailData.IllustId = userCard.Index.ToString();
            detailData.Grade = userCard.Class;
            detailData.Attribute = userCard.Attribute;

            // Stored values are copied for Stored, UseAndStored and Leader slots, and live values
            // for Use, UseAndStored and Leader slots.
            for (int i = 0; i < AlbumData.cardList.Count; i++)
            {
                if (AlbumData.cardList[i].index == System.Convert.ToInt32(cardId))
                {
                    if (AlbumData.cardList[i].printType == AlbumPrintType.Stored || AlbumData.cardList[i].printType == AlbumPrintType.UseAndStored || AlbumData.cardList[i].printType == AlbumPrintType.Leader)
                    {
                        detailData.StoredLevel = AlbumData.cardList[i].storedLevel;
                        detailData.StoredUltimateCount = AlbumData.cardList[i].storedUltimateCount;
                    }
                    if (AlbumData.cardList[i].printType == AlbumPrintType.Use || AlbumData.cardList[i].printType == AlbumPrintType.UseAndStored || AlbumData.cardList[i].printType == AlbumPrintType.Leader)
                    {
                        detailData.Level = AlbumData.cardList[i].level;
                        detailData.ultimateEvoCount = AlbumData.cardList[i].ultimateCount;
                    }
                }
            }

            detailData.MaxLevel = userCard.MaxLevel;
            detailData.Growth = userCard.GrowthType;
            detailData.BonusMP = userCard.BonusMp;
            detailData.Weapon = userCard.Weapon;
            detailData.Job = userCard.AttackType;
            detailData.MultipleAttack = userCard.MultipleAttackCount;
            detailData.HP = userCard.Hp;
            detailData.Attack = userCard.Attack;
            detailData.AttackRate = userCard.AttackSpeed;
            // Move speed and range are scaled by 100 and truncated to int, so 1.25 becomes 125 and
            // 0.333 becomes 33.
            detailData.MoveSpeed = (int)(userCard.MoveSpeed * 100);
            detailData.AttackReach = (int)(userCard.AttackRange * 100);
            detailData.Toughness = userCard.Toughness;
            // AttributeCorrection is read at positions 1 to 5; position 0 is not used here.
            detailData.VersusFire = userCard.AttributeCorrection[1];
            detailData.VersusWater = userCard.AttributeCorrection[2];
            detailData.VersusWind = userCard.AttributeCorrection[3];
            detailData.VersusLight = userCard.AttributeCorrection[4];
            detailData.VersusDark = userCard.AttributeCorrection[5];

            // Upper bounds for the stat bars come from the StatusMaxValue row with key 0.
            StatusMaxValueData maxValue = LocalDataManager.Instance.TryGetData<StatusMaxValueData>(LocalDataManager.Type.StatusMaxValue, 0);
            detailData.MaxHP = maxValue.Hp;
            detailData.MaxAttack = maxValue.Attack;
            detailData.MaxAttackRate = maxValue.Rate;
            detailData.MaxMoveSpeed = maxValue.Speed;
            detailData.MaxAttackReach = maxValue.Range;
            detailData.MaxToughness = maxValue.Toughness;
            detailData.MaxVsFire = maxValue.Fire;
            detailData.MaxVsWater = maxValue.Water;
            detailData.MaxVsWind = maxValue.Wind;
            detailData.MaxVsLight = maxValue.Light;
            detailData.MaxVsDark = maxValue.Dark;

            // Pet fields are filled only when PetId is above 0 and the user has that pet.
            // Otherwise MonsterName_Equipped stays null.
            PetData userPet = null;

            if (0 < userCard.PetId)
            {
                userPet = Singleton<UserManager>.Instance.GetPetData(userCard.PetId);
            }

            detailData.MonsterName_Equipped = null;
            if (null != userPet)
            {
                detailData.MonsterName_Equipped = userPet.Name;
                detailData.MonsterIconId = userPet.Index.ToString();
                detailData.MonsterUniqueId = userPet.Index.ToString();
                detailData.MonsterCardAttribute = userPet.Attribute;
                detailData.MonsterGrade = userPet.Class;
                detailData.MonsterSize = userPet.SizeType;
            }

            // One entry per slot in RuneList, with null where the rune is not found, so entry
            // positions match slot positions.
            List<string> runeIdEquip = new List<string>();
            for (int i = 0; i < userCard.RuneList.Count; i++)
            {
                RuneData userRune = Singleton<UserManager>.Instance.GetRuneData(userCard.RuneList[i]);
                if (null != userRune)
                {
                    runeIdEquip.Add(userRune.Index.ToString());
                }
                else
                {
                    runeIdEquip.Add(null);
                }
            }
            detailData.RuneId_Equipped = runeIdEquip;

            detailData.MaxRuneSlot = userCard.MaxRuneSlot;
            detailData.Profile = userCard.Introduce;
            detailData.Gender = userCard.Gender;
            detailData.Age = userCard.Age;
            detailData.Hobby = userCard.Hobby;
            detailData.Personality = userCard.Personality;
            detailData.origin = userCard.Origin;
            detailData.SdCharacterPrefabId = userCard.Index.ToString();

            // True while the owned card is below its MaxLevel.
            detailData.upgradePossible = userCard.Level < userCard.MaxLevel;

            for (int i = 0; i < AlbumData.cardList.Count; i++)
            {
                if (AlbumData.cardList[i].index == System.Convert.ToInt32(cardId))
                {
                    if (AlbumData.cardList[i].printType == AlbumPrintType.UseAndStored)
                    {
                        detailData.StoredLevel = AlbumData.cardList[i].storedLevel;
                        detailData.StoredUltimateCount = AlbumData.cardList[i].storedUltimateCount;
                    }
                    break;
                }
            }

            transform.root.BroadcastMessage(MessageID.HeroAlbumMsg.SetDetailInformationData.ToString(), detailData);
        }
        else
        {
            // Card not owned. The matching slot and the local table row supply the data: a Stored
            // slot shows its stored values, and any other slot shows its live ones. If no slot
            // matches, nothing is broadcast.
            for (int i = 0; i < AlbumData.cardList.Count; i++)
            {
                HeroAlbumDetailView.AlbumDetailInformation detailData = new HeroAlbumDetailView.AlbumDetailInformation();
                CardData card = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, System.Convert.ToInt32(cardId));

                if (AlbumData.cardList[i].index == System.Convert.ToInt32(cardId))
                {
                    if (AlbumData.cardList[i].printType == AlbumPrintType.Stored)
                    {
                        detailData.StoredLevel = AlbumData.cardList[i].storedLevel;
                        detailData.StoredUltimateCount = AlbumData.cardList[i].storedUltimateCount;
                    }
                    else
                    {
                        detailData.Level = AlbumData.cardList[i].level;
                        detailData.ultimateEvoCount = AlbumData.cardList[i].ultimateCount;
                    }

                    detailData.uniqueId = cardId;
                    // Lock, pet and runes are read here from the local table row, not from a user
                    // card.
                    detailData.locked = card.Lock;
                    detailData.Name = card.Name;
                    detailData.IllustId = card.Index.ToString();
                    detailData.Grade = card.Class;
                    detailData.Attribute = card.Attribute;
                    detailData.MaxLevel = card.MaxLevel;
                    detailData.Growth = card.GrowthType;
                    detailData.BonusMP = card.BonusMp;
                    detailData.Weapon = card.Weapon;
                    detailData.Job = card.AttackType;
                    detailData.MultipleAttack = card.MultipleAttackCount;
                    detailData.HP = card.Hp;
                    detailData.Attack = card.Attack;
                    detailData.AttackRate = card.AttackSpeed;
                    detailData.MoveSpeed = (int)(card.MoveSpeed * 100);
                    detailData.AttackReach = (int)(card.AttackRange * 100);
                    detailData.Toughness = card.Toughness;
                    detailData.VersusFire = card.AttributeCorrection[1];
                    detailData.VersusWater = card.AttributeCorrection[2];
                    detailData.VersusWind = card.AttributeCorrection[3];
                    detailData.VersusLight = card.AttributeCorrection[4];
                    detailData.VersusDark = card.AttributeCorrection[5];

                    StatusMaxValueData maxValue = LocalDataManager.Instance.TryGetData<StatusMaxValueData>(LocalDataManager.Type.StatusMaxValue, 0);
                    detailData.MaxHP = maxValue.Hp;
                    detailData.MaxAttack = maxValue.Attack;
                    detailData.MaxAttackRate = maxValue.Rate;
                    detailData.MaxMoveSpeed = maxValue.Speed;
                    detailData.MaxAttackReach = maxValue.Range;
                    detailData.MaxToughness = maxValue.Toughness;
                    detailData.MaxVsFire = maxValue.Fire;
                    detailData.MaxVsWater = maxValue.Water;
                    detailData.MaxVsWind = maxValue.Wind;
                    detailData.MaxVsLight = maxValue.Light;
                    detailData.MaxVsDark = maxValue.Dark;

                    PetData userPet = null;

                    if (0 < card.PetId)
                    {
                        userPet = Singleton<UserManager>.Instance.GetPetData(card.PetId);
                    }

                    detailData.MonsterName_Equipped = null;
                    if (null != userPet)
                    {
                        detailData.MonsterName_Equipped = userPet.Name;
                        detailData.MonsterIconId = userPet.Index.ToString();
                        detailData.MonsterUniqueId = userPet.Index.ToString();
                        detailData.MonsterCardAttribute = userPet.Attribute;
                        detailData.MonsterGrade = userPet.Class;
                        detailData.MonsterSize = userPet.SizeType;
                    }

                    List<string> runeIdEquip = new List<string>();
                    for (int j = 0; j < card.RuneList.Count; j++)
                    {
                        RuneData userRune = Singleton<UserManager>.Instance.GetRuneData(card.RuneList[j]);
                        if (null != userRune)
                        {
                            runeIdEquip.Add(userRune.Index.ToString());
                        }
                        else
                        {
                            runeIdEquip.Add(null);
                        }
                    }
                    detailData.RuneId_Equipped = runeIdEquip;

                    detailData.MaxRuneSlot = card.MaxRuneSlot;
                    detailData.Profile = card.Introduce;
                    detailData.Gender = card.Gender;
                    detailData.Age = card.Age;
                    detailData.Hobby = card.Hobby;
                    detailData.Personality = card.Personality;
                    detailData.origin = card.Origin;
                    detailData.SdCharacterPrefabId = card.Index.ToString();

                    detailData.upgradePossible = card.Level < card.MaxLevel;

                    transform.root.BroadcastMessage(MessageID.HeroAlbumMsg.SetDetailInformationData.ToString(), detailData);
                    break;
                }
            }
        }
    }
}
