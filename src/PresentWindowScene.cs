/*
 * Runs the gift box: it pages gift ids from the server into the user's gift dictionary, fetches
 * each gift's details in batches of ten, and claims gifts either one at a time or all at once.
 * Gift ids arrive through RefreshGiftList and RecvGiftPacket, after which RequestPresentData
 * broadcasts the list; details arrive through RequestPresent and receiveGiftData. ReceiveAll needs
 * every gift's details first, so when some are missing it sets ReceiveAllProcessing and fetches
 * them, and receiveGiftData calls it again once the last one lands. Claim-all packets leave a
 * queue every 0.1 s, and replies are summed into rData until the reply count reaches the send
 * count.
 */
using UnityEngine;
public class PresentWindowScene : MonoBehaviour {

	/// <summary>
	/// Send and reply counts for one claim-all run; ReceiveAll resets both, and the run ends when
	/// replies catch up with sends.
	/// </summary>
	int _sendPacketCount;
	int _recvPacketCount;
	/// <summary>
	/// False while a claim-all run is in progress, including while gift details are still being
	/// fetched for it; set back to true when the last reply is handled or when nothing can be
	/// claimed.
	/// </summary>
	public static bool takeAllComplete = true;
	
	TakeAllData _takeData;

	/// <summary>
	/// Gift list shown in the window, created by RequestPresentData; receiveGiftData and
	/// ReturnGiftReceivePacket dereference it, so that call has to run first.
	/// </summary>
	PresentData pData;
	/// <summary>
	/// Summary of one claim-all run, rebuilt by each ReceiveAll and broadcast when the run ends.
	/// </summary>
	ReceivedGiftData rData;
	
	/// <summary>
	/// Running total of gift ids across pages; only Awake sets it to zero.
	/// </summary>
	int giftCount;
	/// <summary>
	/// Set when ReceiveAll had to wait for gift details; receiveGiftData checks it to resume the
	/// claim.
	/// </summary>
	bool ReceiveAllProcessing;
	
	Coroutine GiftReceiveCo;
	/// <summary>
	/// Gift ids waiting for ReceiveGiftCoroutine; created once and reused across runs.
	/// </summary>
	System.Collections.Queue giftPacketQueue;
	/// <summary>
	/// Environment.TickCount in milliseconds at the start of ReceiveAll, used only for the
	/// elapsed-time log.
	/// </summary>
	float startTime;

	private void Awake() {
		giftCount = 0;
		// RecvGiftPacket adds to GiftDic without a null check, so the dictionary has to exist
		// before the first page arrives.
		if(Singleton<UserManager>.Instance.GiftDic == null) {
			Singleton<UserManager>.Instance.GiftDic = new System.Collections.Generic.Dictionary<int, Present>();
		}
	}
	
	/// <summary>
	/// Asks for the page of gift ids after lastGiftId; RecvGiftPacket calls this again with the
	/// last id of each full page.
	/// </summary>
	public void RefreshGiftList(int lastGiftId) {
		PacketGetGiftIdList packet = new PacketGetGiftIdList();
		packet.Send.LastGiftId = lastGiftId;

		Singleton<NetworkManager>.Instance.SendPacket(packet, RecvGiftPacket);
	}
	
	private void RecvGiftPacket(PacketBase packet) {
		PacketGetGiftIdList recvPacket = (PacketGetGiftIdList)packet;
		// A nonzero result is ignored: no toast, no next page and no broadcast.
		if(recvPacket.Recv.Result == 0) {
			giftCount += recvPacket.Recv.GiftIdList.Count;
			// Because giftCount adds across pages, the empty toast shows only when nothing has
			// been counted since Awake.
			if(giftCount == 0) {
				Singleton<PopupManager>.Instance.ShowToast("Giftbox is empty.");
				return;
			}

			// GiftIdList and ItemTypeList are parallel, so entry i of each describes the same
			// gift. Ids already in GiftDic are left untouched, so a repeat refresh keeps their
			// loaded details.
			for(int i = 0; i < recvPacket.Recv.GiftIdList.Count; i++) {
				if(!Singleton<UserManager>.Instance.GiftDic.ContainsKey(recvPacket.Recv.GiftIdList[i])) {
					Singleton<UserManager>.Instance.GiftDic.Add(recvPacket.Recv.GiftIdList[i], new Present(recvPacket.Recv.GiftIdList[i], 1));
					Singleton<UserManager>.Instance.GiftDic[recvPacket.Recv.GiftIdList[i]].ItemType = (Type_ItemType)recvPacket.Recv.ItemTypeList[i];
				}
			}
			// A full page means more may follow. With CountPerPage 20, a page of 20 asks again
			// after its last id, while a page of 7 ends paging and broadcasts the list.
			if(recvPacket.Recv.GiftIdList.Count >= recvPacket.Recv.CountPerPage) {
				RefreshGiftList((int)recvPacket.Recv.GiftIdList[recvPacket.Recv.GiftIdList.Count - 1]);
			} else {
				RequestPresentData();
			}
		}
	}
	
	void RequestPresentData() {
		// pData is built once per window; each refresh rereads GiftDic into its list before the
		// broadcast.
		if(pData == null) {
			pData = new PresentData();
		}
		pData.Present = Singleton<UserManager>.Instance.GetGiftList();
		// The message name is the enum value's string, so every component under the root with a
		// matching method receives pData.
		transform.root.BroadcastMessage(MessageID.PresentMsg.SetPresentData.ToString(), pData);
	}
	
	/// <summary>
	/// Sends one batch of gift ids; GetAllPresentData splits the ids into batches of ten.
	/// </summary>
	public void RequestPresent(System.Collections.Generic.List<uint> presentIdList) {
		PacketGetGiftInfoList packet = new PacketGetGiftInfoList();
		packet.Send.GiftIdList = presentIdList;
		Singleton<NetworkManager>.Instance.SendPacket(packet, receiveGiftData);
	}

	private void receiveGiftData(PacketBase packet) {
		PacketGetGiftInfoList recvPacket = (PacketGetGiftInfoList)packet;
		
		if(recvPacket.Recv.Result == 0) {
			// Each reply row is a number array: column 0 is the gift id, and columns 1 to 5 are
			// the gift type, item code, item value, item count and creation time.
			for(int i = 0; i < pData.Present.Count; i++) {
				for(int j = 0; j < recvPacket.Recv.GiftInfoList.Count; j++) {
					if(pData.Present[i].GiftId == recvPacket.Recv.GiftInfoList[j][0]) {
						// A present whose details are already filled is not overwritten.
						if(pData.Present[i].DataInputComplete) {
							continue;
						}
						pData.Present[i].GiftType = (Type_GiftType)recvPacket.Recv.GiftInfoList[j][1];
						pData.Present[i].ItemCode = recvPacket.Recv.GiftInfoList[j][2];
						pData.Present[i].ItemValue = recvPacket.Recv.GiftInfoList[j][3];
						pData.Present[i].ItemCount = recvPacket.Recv.GiftInfoList[j][4];
						pData.Present[i].Created = recvPacket.Recv.GiftInfoList[j][5];
						
						pData.Present[i].DataInputComplete = true;
						break;
					}
				}
			}

			// Any present still lacking details keeps the claim waiting for a later reply.
			for(int i = 0; i < pData.Present.Count; i++) {
				if(!pData.Present[i].DataInputComplete) {
					return;
				}
			}

			// The assignment clears the flag and passes its new value, false, so a deferred claim
			// resumes once, and ReceiveAll stores that false again.
			if(ReceiveAllProcessing) {
				ReceiveAll(ReceiveAllProcessing = false);
			}
		}
	}

	/// <summary>
	/// Claims one gift by id. Cards, pets and runes are refused at 100 entries before any packet is
	/// sent; a card whose code is already owned passes, since it needs no new slot.
	/// </summary>
	void ReceiveGift(int PresentSerial) {
		Singleton<LoadingAnimationManager>.Instance.Show();
		
		switch(Singleton<UserManager>.Instance.GetGift(PresentSerial).ItemType) {
			case Type_ItemType.Card:
				CardData cData = Singleton<UserManager>.Instance.GetCardData(Singleton<UserManager>.Instance.GetGift(PresentSerial).ItemCode);
				System.Collections.Generic.List<CardData> cardList = Singleton<UserManager>.Instance.GetCardList();
				if(cData == null && cardList.Count >= 100) {
					Singleton<PopupManager>.Instance.ShowMessage("Card list is full.", PopupTitle.None, PopupType.OK);
					// Each refusal hides the loading view itself, because ReturnGiftReceivePacket,
					// which hides it otherwise, will not run.
					Singleton<LoadingAnimationManager>.Instance.Hide();
					return;
				}
				break;

			case Type_ItemType.Monster:
				System.Collections.Generic.List<PetData> petList = Singleton<UserManager>.Instance.GetPetList();
				if(petList.Count >= 100) {
					Singleton<PopupManager>.Instance.ShowMessage("Pet list is full.", PopupTitle.None, PopupType.OK);
					Singleton<LoadingAnimationManager>.Instance.Hide();
					return;
				}
				break;

			case Type_ItemType.Rune:
				System.Collections.Generic.List<RuneData> runeList = Singleton<UserManager>.Instance.GetRuneList();
				if(runeList.Count >= 100) {
					Singleton<PopupManager>.Instance.ShowMessage("Rune list is full.", PopupTitle.None, PopupType.OK);
					Singleton<LoadingAnimationManager>.Instance.Hide();
					return;
				}
				break;
		}

		PacketReceiveGift packet = new PacketReceiveGift();
		packet.Send.GiftId = PresentSerial;
		Singleton<NetworkManager>.Instance.SendPacket(packet, ReturnGiftReceivePacket, true);
	}
	
	/// <summary>
	/// Applies one claimed gift. The server sends new totals rather than amounts, so each toast
	/// shows the total minus the local value before that value is stored: local gold 500 with
	/// UserGold 800 shows Gold x300 and stores 800. A total of zero is read as not part of the
	/// gift.
	/// </summary>
	void ReturnGiftReceivePacket(PacketBase packet) {
		PacketReceiveGift recvPacket = (PacketReceiveGift)packet;
		if(recvPacket.Recv.Result == 0) {
			Singleton<UserManager>.Instance.RemoveGift(recvPacket.Send.GiftId);
			Present present = null;
			for(int i = 0; i < pData.Present.Count; i++) {
				if(pData.Present[i].GiftId == recvPacket.Send.GiftId) {
					present = pData.Present[i];
					break;
				}
			}
			if (present != null) {
				// The gift leaves both GiftDic and the window's list; an id missing from pData is
				// skipped.
				pData.Present.Remove(present);
			}
			
			if(recvPacket.Recv.UserDiamond != 0) {
				Singleton<PopupManager>.Instance.ShowMessage("Gift received : Gem x" + (recvPacket.Recv.UserDiamond - Singleton<UserManager>.Instance.UserData.Diamond).ToString(), PopupTitle.None, PopupType.Toast);
				Singleton<UserManager>.Instance.UserData.Diamond = recvPacket.Recv.UserDiamond;
			}
			
			if(recvPacket.Recv.UserGold != 0) {
				Singleton<PopupManager>.Instance.ShowMessage("Gift received : Gold x" + (recvPacket.Recv.UserGold - Singleton<UserManager>.Instance.UserData.Gold).ToString(), PopupTitle.None, PopupType.Toast);
				Singleton<UserManager>.Instance.UserData.Gold = recvPacket.Recv.UserGold;
			}
			
			if(recvPacket.Recv.UserMedal != 0) {
				Singleton<PopupManager>.Instance.ShowMessage("Gift received : Medal x" + (recvPacket.Recv.UserMedal - Singleton<UserManager>.Instance.UserData.Medal).ToString(), PopupTitle.None, PopupType.Toast);
				Singleton<UserManager>.Instance.UserData.Medal = recvPacket.Recv.UserMedal;
			}
			
			if(recvPacket.Recv.UserGuildStuff != 0) {
				Singleton<PopupManager>.Instance.ShowMessage("Gift received : Guild material x" + (recvPacket.Recv.UserGuildStuff - Singleton<UserManager>.Instance.UserData.GuildStuff).ToString(), PopupTitle.None, PopupType.Toast);
				Singleton<UserManager>.Instance.UserData.GuildStuff = recvPacket.Recv.UserGuildStuff;
			}

			if(recvPacket.Recv.Card != null) {
				CardData card = Singleton<UserManager>.Instance.GetCardData(recvPacket.Recv.Card.Index);
				// A card code not yet owned is added at the server's level and ultimate count,
				// with the master data copy used only for the toast name; an owned card is updated
				// in place.
				if(card == null) {
					card = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, recvPacket.Recv.Card.Index).Copy();
					Singleton<UserManager>.Instance.AddCardData(recvPacket.Recv.Card.Index, recvPacket.Recv.Card.Level, recvPacket.Recv.Card.UltimateCount);
				} else {
					card = Singleton<UserManager>.Instance.GetCardData(recvPacket.Recv.Card.Index);
					card.Level = recvPacket.Recv.Card.Level;
					card.UltimateCount = recvPacket.Recv.Card.UltimateCount;
				}

				Singleton<PopupManager>.Instance.ShowMessage("Gift received : " + card.Name, PopupTitle.None, PopupType.Toast);
			}

			if(recvPacket.Recv.MonsterList != null) {
				for(int i = 0; i < recvPacket.Recv.MonsterList.Count; i++) {
					PetData petdata = LocalDataManager.Instance.TryGetData<PetData>(LocalDataManager.Type.Pet, recvPacket.Recv.MonsterList[i].Index).Copy();
					Singleton<PopupManager>.Instance.ShowMessage("Gift received : " + petdata.Name, PopupTitle.None, PopupType.Toast);
					
					Singleton<UserManager>.Instance.AddPetData(recvPacket.Recv.MonsterList[i].MonsterId, recvPacket.Recv.MonsterList[i].Index, recvPacket.Recv.MonsterList[i].Size);
				}
			}
			
			if(recvPacket.Recv.RuneList != null) {
				for(int i = 0; i < recvPacket.Recv.RuneList.Count; i++) {
					RuneData runeData = LocalDataManager.Instance.TryGetData<RuneData>(LocalDataManager.Type.Rune, recvPacket.Recv.RuneList[i].Index).Copy();
					Singleton<PopupManager>.Instance.ShowMessage("Gift received : " + runeData.Name, PopupTitle.None, PopupType.Toast);
					
					Singleton<UserManager>.Instance.AddRuneData(recvPacket.Recv.RuneList[i].RuneId, recvPacket.Recv.RuneList[i].Index, recvPacket.Recv.RuneList[i].Power);
				}
			}
			
			if(recvPacket.Recv.UpgradeStone != null) {
				UpgradeStoneData stoneData = LocalDataManager.Instance.TryGetData<UpgradeStoneData>(LocalDataManager.Type.UpgradeStone, recvPacket.Recv.UpgradeStone.Index);
				Singleton<PopupManager>.Instance.ShowMessage("Gift received : " + stoneData.Name, PopupTitle.None, PopupType.Toast);

				Singleton<UserManager>.Instance.SetUpgradeStone(recvPacket.Recv.UpgradeStone.Index, recvPacket.Recv.UpgradeStone.Count);
			}
			
			if(recvPacket.Recv.UltimateBook != null) {
				UltimateBookData bookData = LocalDataManager.Instance.TryGetData<UltimateBookData>(LocalDataManager.Type.UltimateBook, recvPacket.Recv.UltimateBook.Index);
				Singleton<PopupManager>.Instance.ShowMessage("Gift received : " + bookData.Name, PopupTitle.None, PopupType.Toast);
				Singleton<UserManager>.Instance.AddUltimateBook(recvPacket.Recv.UltimateBook.Index, recvPacket.Recv.UltimateBook.Count);
			}

			// Both messages go to every component under the root, whatever the gift type was.
			transform.root.BroadcastMessage("ChangeMaxListLength");
			transform.root.BroadcastMessage("ForcePresentRefresh");
		} else if(recvPacket.Recv.Result == 36) {
			Singleton<PopupManager>.Instance.ShowMessage("Max awakened", PopupTitle.None, PopupType.Toast);
		}
		Singleton<LoadingAnimationManager>.Instance.Hide();
	}
	
	/// <summary>
	/// Claims every gift it can. buttonTouched is true from a button and false when receiveGiftData
	/// resumes a deferred claim. Counters and rData are reset before the detail check, so a resumed
	/// run starts clean.
	/// </summary>
	void ReceiveAll(bool buttonTouched = true) {
		takeAllComplete = false;
		ReceiveAllProcessing = buttonTouched;
		System.Collections.Generic.List<Present> presentList = Singleton<UserManager>.Instance.GetGiftList();
		rData = new ReceivedGiftData();
		_sendPacketCount = 0;
		_recvPacketCount = 0;
		startTime = System.Environment.TickCount;
		// Without full details the item codes used below are unknown, so the details are fetched,
		// and ReceiveAllProcessing stays set to bring control back here.
		if(PresentDataInputCheck()) {
			ReceiveAllProcessing = false;
			// 0 is none, 1 cards, 2 pets and 3 runes; the last full category found decides the
			// single toast.
			int fullInventoryType = 0;
			// These local counts simulate the inventory as gifts are picked, so a list of 98 cards
			// accepts two more new card gifts and marks later ones as inventory full.
			int cardCount = Singleton<UserManager>.Instance.GetCardList().Count;
			int petCount = Singleton<UserManager>.Instance.GetPetList().Count;
			int runeCount = Singleton<UserManager>.Instance.GetRuneList().Count;
			System.Collections.Generic.List<int> giftId = new System.Collections.Generic.List<int>();
			System.Collections.Generic.Dictionary<int, int> cardCountPerCode = new System.Collections.Generic.Dictionary<int, int>();
			for(int i = 0; i < presentList.Count; ++i) {
				switch(presentList[i].ItemType) {
					case Type_ItemType.Card:
						// Skipped gifts still go into rData as master data copies with a name
						// suffix, so the summary can list them; they are never sent.
						if(cardCount >= 100) {
							fullInventoryType = 1;
							
							CardData bCard = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, presentList[i].ItemCode).Copy();
							bCard.Name += "_InventoryFull";
							rData.card.Add(bCard);
							
							continue;
						} else {
							CardData card = Singleton<UserManager>.Instance.GetCardData(presentList[i].ItemCode);
							if(card != null) {
								// Ultimate is called on the owned card object itself, so later
								// gifts of the same code in this run are checked against its state
								// after that call.
								if(!card.IsMaxUltimate()) {
									card.Ultimate();
								} else {
									CardData temp = card.Copy();
									temp.Name += "_MaxAwaken";
									rData.card.Add(temp);
									continue;
								}
							} else {
								// For codes not owned, the first gift counts as the new card and
								// each later one as an awakening, up to MaxUltimate: with
								// MaxUltimate 3, five gifts of one code send four and mark the
								// fifth as max awakened.
								if(!cardCountPerCode.ContainsKey(presentList[i].ItemCode)) {
									cardCountPerCode.Add(presentList[i].ItemCode, 0);
								} else {
									CardData temp = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, presentList[i].ItemCode).Copy();
									if(cardCountPerCode[presentList[i].ItemCode] < temp.MaxUltimate) {
										cardCountPerCode[presentList[i].ItemCode]++;
									} else {
										temp.Name += "_MaxAwaken";
										rData.card.Add(temp);
										continue;
									}
								}
								// Reached for the first gift of a code and for each counted
								// awakening, so each of them adds one to cardCount.
								cardCount++;
							}
						}
						break;
				
					case Type_ItemType.Monster:
						if(petCount >= 100) {
							PetData pet = LocalDataManager.Instance.TryGetData<PetData>(LocalDataManager.Type.Pet, presentList[i].ItemCode);
							if(pet != null) {
								PetData bPet = pet.Copy();
								bPet.Name += "_InventoryFull";
								rData.pet.Add(bPet);
								fullInventoryType = 2;
							}
							continue;
						} else {
							petCount++;
						}
						break;
					
					case Type_ItemType.Rune:
						if(runeCount >= 100) {
							RuneData rune = LocalDataManager.Instance.TryGetData<RuneData>(LocalDataManager.Type.Rune, presentList[i].ItemCode);
							if(rune != null) {
								RuneData bRune = rune.Copy();
								bRune.Name += "_InventoryFull";
								rData.rune.Add(bRune);
								fullInventoryType = 3;
							}
							continue;
						} else {
							runeCount++;
						}
						break;
				}
				// Accepted cards, pets and runes, and every gift of another item type, reach this
				// list.
				giftId.Add((int)presentList[i].GiftId);
			}
			switch(fullInventoryType) {
				case 1:
					Singleton<PopupManager>.Instance.ShowMessage("Hero card list is full.", PopupTitle.None, PopupType.Toast);
					break;
				case 2:
					Singleton<PopupManager>.Instance.ShowMessage("Pet card list is full.", PopupTitle.None, PopupType.Toast);
					break;
				case 3:
					Singleton<PopupManager>.Instance.ShowMessage("Rune list is full.", PopupTitle.None, PopupType.Toast);
					break;
				default:
					break;
			}
			
			if(0 < giftId.Count) {
				_sendPacketCount = giftId.Count;
				
				transform.root.BroadcastMessage("CreatePresentProgressBar", giftId.Count);
				if(giftPacketQueue == null) {
					giftPacketQueue = new System.Collections.Queue();
				}
				// The coroutine is started once and keeps polling; it runs to its first yield
				// before the ids are queued, so the first packet goes out about 0.1 s later.
				if(GiftReceiveCo == null) {
					GiftReceiveCo = StartCoroutine("ReceiveGiftCoroutine");
				}
				for(int i = 0; i < giftId.Count; i++) {
					giftPacketQueue.Enqueue(giftId[i]);
				}
			} else {
				Singleton<PopupManager>.Instance.ShowMessage("There is no gift that you can receive.", PopupTitle.None, PopupType.Toast);
				// With nothing to send, no reply can end the run, so completion is set here.
				takeAllComplete = true;
			}
		} else {
			GetAllPresentData();
		}
	}
	
	/// <summary>
	/// Sends at most one claim every 0.1 s, so 20 queued gifts take about two seconds; an empty
	/// queue is polled without sending.
	/// </summary>
	System.Collections.IEnumerator ReceiveGiftCoroutine() {
		while(true) {
			if(giftPacketQueue.Count > 0) {
				PacketReceiveGift packet = new PacketReceiveGift();
				packet.Send.GiftId = (int)giftPacketQueue.Dequeue();
				Singleton<NetworkManager>.Instance.SendPacket(packet, ReturnGiftReceiveAllPacket, true);
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
	/// <summary>
	/// Handles each claim-all reply. Failures are counted too, so the run ends once replies equal
	/// sends even if some claims fail.
	/// </summary>
	void ReturnGiftReceiveAllPacket(PacketBase packet) {
		PacketReceiveGift recvPacket = (PacketReceiveGift)packet;
		
		_recvPacketCount++;

		if(recvPacket.Recv.Result == 0) {
			Singleton<UserManager>.Instance.RemoveGift(recvPacket.Send.GiftId);
			// Sent to this object and its children only, not to the whole root.
			transform.BroadcastMessage("SetReceivedGiftIndex", _recvPacketCount);
			
			if(recvPacket.Recv.UserGold != 0) {
				// Amounts are the server total minus the local value, summed across replies as the
				// local value is updated: gold 500, then replies of 600 and 750, add 100 and 150
				// for 250.
				rData.gold += (int)(recvPacket.Recv.UserGold - Singleton<UserManager>.Instance.UserData.Gold);
				Singleton<UserManager>.Instance.UserData.Gold = recvPacket.Recv.UserGold;
			}
			if(recvPacket.Recv.UserDiamond != 0) {
				rData.diamond += (recvPacket.Recv.UserDiamond - Singleton<UserManager>.Instance.UserData.Diamond);
				Singleton<UserManager>.Instance.UserData.Diamond = recvPacket.Recv.UserDiamond;
			}
			if(recvPacket.Recv.UserMedal != 0) {
				rData.medal += (recvPacket.Recv.UserMedal - Singleton<UserManager>.Instance.UserData.Medal);
				Singleton<UserManager>.Instance.UserData.Medal = recvPacket.Recv.UserMedal;
			}
			if(recvPacket.Recv.UserGuildStuff != 0) {
				rData.guildStuff += (recvPacket.Recv.UserGuildStuff - Singleton<UserManager>.Instance.UserData.GuildStuff);
				Singleton<UserManager>.Instance.UserData.GuildStuff = recvPacket.Recv.UserGuildStuff;
			}
			if(recvPacket.Recv.Card != null) {
				CardData card = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, recvPacket.Recv.Card.Index);
				
				card = card.Copy();
				card.UltimateCount = recvPacket.Recv.Card.UltimateCount;
				card.Level = recvPacket.Recv.Card.Level;

				Singleton<UserManager>.Instance.AddCardData(recvPacket.Recv.Card.Index, recvPacket.Recv.Card.Level, recvPacket.Recv.Card.UltimateCount);

				// A card code is listed once: a later card is skipped when an entry has the same
				// Index and the plain master name, while entries carrying a suffix from ReceiveAll
				// do not match.
				if(rData.card.Count > 0) {
					bool isSame = false;
					for(int i = 0; i < rData.card.Count; i++) {
						if(recvPacket.Recv.Card.Index == rData.card[i].Index && rData.card[i].Name == LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, recvPacket.Recv.Card.Index).Name) {
							isSame = true;
							break;
						}
					}
					if(!isSame) {
						rData.card.Add(card);
					}
				} else {
					rData.card.Add(card);
				}
			}
			
			if(recvPacket.Recv.MonsterList != null) {
				for(int i = 0; i < recvPacket.Recv.MonsterList.Count; i++) {
					PetData pet = LocalDataManager.Instance.TryGetData<PetData>(LocalDataManager.Type.Pet, recvPacket.Recv.MonsterList[i].Index);
					
					pet = pet.Copy();
					pet.Size = recvPacket.Recv.MonsterList[i].Size;
					pet.Id = recvPacket.Recv.MonsterList[i].MonsterId;

					Singleton<UserManager>.Instance.AddPetData(recvPacket.Recv.MonsterList[i].MonsterId, recvPacket.Recv.MonsterList[i].Index, recvPacket.Recv.MonsterList[i].Size);
					
					rData.pet.Add(pet);
					// Each pet entry records the size of its reply's list, which keeps
					// monsterGiftCount parallel to rData.pet.
					rData.monsterGiftCount.Add(recvPacket.Recv.MonsterList.Count);
				}
			}
			
			if(recvPacket.Recv.RuneList != null) {
				for(int i = 0; i < recvPacket.Recv.RuneList.Count; i++) {
					RuneData rune = LocalDataManager.Instance.TryGetData<RuneData>(LocalDataManager.Type.Rune, recvPacket.Recv.RuneList[i].Index);
					rune = rune.Copy();
					rune.Power = recvPacket.Recv.RuneList[i].Power;
					rune.Id = recvPacket.Recv.RuneList[i].RuneId;

					Singleton<UserManager>.Instance.AddRuneData(recvPacket.Recv.RuneList[i].RuneId, recvPacket.Recv.RuneList[i].Index, recvPacket.Recv.RuneList[i].Power);
					
					rData.rune.Add(rune);
					rData.runeGiftCount.Add(recvPacket.Recv.RuneList.Count);
				}
			}
			
			// Stone replies carry the new total, so the amount is that total minus the local
			// count, read before AddUpgradeStone changes it; entries with the same Index are
			// merged, which keeps stoneGiftCount parallel to rData.stone.
			if(recvPacket.Recv.UpgradeStone != null) {
				if(rData.stone.Count > 0) {
					bool isCreated = false;
					for(int i = 0; i < rData.stone.Count; i++) {
						if(rData.stone[i].Index == recvPacket.Recv.UpgradeStone.Index) {
							rData.stoneGiftCount[i] += (int)(recvPacket.Recv.UpgradeStone.Count - Singleton<UserManager>.Instance.GetUpgradeStoneCount(recvPacket.Recv.UpgradeStone.Index));
							Singleton<UserManager>.Instance.AddUpgradeStone(recvPacket.Recv.UpgradeStone.Index, (int)(recvPacket.Recv.UpgradeStone.Count - Singleton<UserManager>.Instance.GetUpgradeStoneCount(recvPacket.Recv.UpgradeStone.Index)));
							isCreated = true;
							break;
						}
					}
					if(!isCreated) {
						UpgradeStoneData stone = LocalDataManager.Instance.TryGetData<UpgradeStoneData>(LocalDataManager.Type.UpgradeStone, recvPacket.Recv.UpgradeStone.Index);
						rData.stoneGiftCount.Add((int)(recvPacket.Recv.UpgradeStone.Count - Singleton<UserManager>.Instance.GetUpgradeStoneCount(recvPacket.Recv.UpgradeStone.Index)));
						Singleton<UserManager>.Instance.AddUpgradeStone(recvPacket.Recv.UpgradeStone.Index, (int)(recvPacket.Recv.UpgradeStone.Count - Singleton<UserManager>.Instance.GetUpgradeStoneCount(recvPacket.Recv.UpgradeStone.Index)));
						rData.stone.Add(stone);
					}
				} else {
					UpgradeStoneData stone = LocalDataManager.Instance.TryGetData<UpgradeStoneData>(LocalDataManager.Type.UpgradeStone, recvPacket.Recv.UpgradeStone.Index);
					rData.stoneGiftCount.Add((int)(recvPacket.Recv.UpgradeStone.Count - Singleton<UserManager>.Instance.GetUpgradeStoneCount(recvPacket.Recv.UpgradeStone.Index)));
					Singleton<UserManager>.Instance.AddUpgradeStone(recvPacket.Recv.UpgradeStone.Index, (int)(recvPacket.Recv.UpgradeStone.Count - Singleton<UserManager>.Instance.GetUpgradeStoneCount(recvPacket.Recv.UpgradeStone.Index)));
					rData.stone.Add(stone);

				}
			}
			if(recvPacket.Recv.UltimateBook != null) {
				UltimateBookData book = LocalDataManager.Instance.TryGetData<UltimateBookData>(LocalDataManager.Type.UltimateBook, recvPacket.Recv.UltimateBook.Index);
				// Unlike stones, the book count is taken as the amount given and added as it is.
				rData.bookGiftCount.Add((int)recvPacket.Recv.UltimateBook.Count);
				Singleton<UserManager>.Instance.AddUltimateBook(recvPacket.Recv.UltimateBook.Index, (int)recvPacket.Recv.UltimateBook.Count);
				rData.book.Add(book);
			}
		} else {
			transform.BroadcastMessage("SetReceivedGiftIndex", _recvPacketCount);
		}
		// The log divides TickCount milliseconds by 1000, so 2500 ms logs 2.5000s.
		if(_sendPacketCount <= _recvPacketCount) {
			Debug.Log("all rereiced [" + ((System.Environment.TickCount - startTime)/1000.0f).ToString("F4") + "s]");
			// pData is reloaded from GiftDic, since this path removes gifts only there, and the
			// summary goes to the root after the list refresh messages.
			pData.Present = Singleton<UserManager>.Instance.GetGiftList();
			transform.root.BroadcastMessage("ChangeMaxListLength");
			transform.root.BroadcastMessage("ForcePresentRefresh_ReceiveAll");
			transform.root.BroadcastMessage("SetReceivedMaterial", rData);
			takeAllComplete = true;
		}
	}

	/// <summary>
	/// True for an empty list, so ReceiveAll with no gifts goes straight to its nothing-to-claim
	/// toast.
	/// </summary>
	bool PresentDataInputCheck() {
		System.Collections.Generic.List<Present> presentList = Singleton<UserManager>.Instance.GetGiftList();
		for(int i = 0; i < presentList.Count; i++) {
			if(!presentList[i].DataInputComplete) {
				return false;
			}
		}
		
		return true;
	}

	/// <summary>
	/// Batches ids of gifts lacking details into lists of ten for QueueManager: 23 such ids make
	/// batches of 10, 10 and 3. que is replaced on each call, so batches not yet sent from an
	/// earlier call are dropped.
	/// </summary>
	private void GetAllPresentData() {
		System.Collections.Generic.List<Present> presentList = Singleton<UserManager>.Instance.GetGiftList();
		System.Collections.Generic.List<uint> packetList = new System.Collections.Generic.List<uint>();
		que = new System.Collections.Queue();
		for(int i = 0; i < presentList.Count; i++) {
			if(!presentList[i].DataInputComplete) {
				packetList.Add(presentList[i].GiftId);
				if(packetList.Count > 9) {
					que.Enqueue(packetList);
					if(DataQueueCoroutine == null) {
						DataQueueCoroutine = StartCoroutine("QueueManager");
					}
					packetList = new System.Collections.Generic.List<uint>();
				}
			}
		}
		if(packetList.Count > 0) {
			que.Enqueue(packetList);
			if(DataQueueCoroutine == null) {
				DataQueueCoroutine = StartCoroutine("QueueManager");
			}
			packetList = new System.Collections.Generic.List<uint>();
		}
	}

	Coroutine DataQueueCoroutine;
	System.Collections.Queue que;
	/// <summary>
	/// Reads the que field on each loop, so a queue replaced by GetAllPresentData is picked up; one
	/// batch leaves every 0.1 s.
	/// </summary>
	System.Collections.IEnumerator QueueManager() {
		while(true) {
			if((que != null) && que.Count > 0) {
				RequestPresent((System.Collections.Generic.List<uint>)que.Dequeue());
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
}

/// <summary>
/// The four currency totals start at zero; the reward fields stay null until assigned.
/// </summary>
public class TakeAllData {
	public int Gold;
	public int Medal;
	public int Diamond;
	public int GuildStuff;
	public Card_Present Card;
	public MonsterList_Present MonsterList;
	public RuneList_Present RuneList;
	public UpgradeStone_Present UpgradeStone;
	public UltimateBook_Presesnt UltimateBook;
	
	public TakeAllData() {
		Gold = 0;
		Medal = 0;
		Diamond = 0;
		GuildStuff = 0;
	}
}
