/*
 * Serves the card-management screens. Most Request methods look up a card through UserManager,
 * build a view model (detail, upgrade, evolve, price, monster candidates or rune page) and hand it
 * back by BroadcastMessage to every component under transform.root. Actions that change server
 * state (upgrade, sell, evolve, monster equip, rune equip) send a packet through NetworkManager
 * with a NetRecv callback; on success that callback writes the server's values into UserManager's
 * data and then broadcasts the outcome. Rune editing works on a copy held in _tempRuneCardData and
 * _tempRuneList. CopyRuneData must run before SendSetRuneEquipPage, RequestChangeRune edits only
 * that copy, and RequestRuneChangedApply sends the copy to the server.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CardManagermentScene : MonoBehaviour {
	/// <summary>
	/// Stats the hero list needs after a change; HeroCardDataGenerate fills it and HeroDataRefresh
	/// broadcasts it.
	/// </summary>
	public class HeroCardUpgradedData
	{
		public int index;
		public int level;
		public int attack;
		public int hp;
		public int mpBonus;
	}


	/// <summary>
	/// Card being edited on the rune page. It stays null until CopyRuneData finds the card, and
	/// while it is null SendSetRuneEquipPage, RequestChangeRune and RequestRuneChangedApply do
	/// nothing.
	/// </summary>
	CardData _tempRuneCardData = null;
	/// <summary>
	/// Runes gathered through each rune's Copy() by CopyRuneData; SendSetRuneEquipPage builds its
	/// rune list from this list rather than from UserManager's list.
	/// </summary>
	List<RuneData>  _tempRuneList = new List<RuneData>();

	void RequestCardListInfo()
	{

	}

	/// <summary>
	/// Builds the full detail view for one card and broadcasts it as SetDetailInformationData_card.
	/// cardId goes through Convert.ToInt32, so a non-numeric id throws FormatException, and an id
	/// with no card broadcasts nothing.
	/// </summary>
	void RequestDetailViewInfo(string cardId)
	{
		CardData cardData = Singleton<UserManager>.Instance.GetCardData(Convert.ToInt32 (cardId));

		if ( cardData != null )
		{
			CardDetailInformation cardDetailInformation = new CardDetailInformation();

			cardDetailInformation.uniqueId = cardId;
			cardDetailInformation.locked = cardData.Lock;
			cardDetailInformation.Name = cardData.Name;
			cardDetailInformation.IllustId = cardData.Index.ToString();
			cardDetailInformation.Grade = cardData.Class;
			cardDetailInformation.Attribute = cardData.Attribute;
			cardDetailInformation.Level = cardData.Level;
			cardDetailInformation.MaxLevel = cardData.MaxLevel;
			cardDetailInformation.Growth = cardData.GrowthType;
			cardDetailInformation.ultimateEvoCount = cardData.UltimateCount;
			cardDetailInformation.BonusMP = cardData.BonusMp;
			cardDetailInformation.Weapon = cardData.Weapon;
			cardDetailInformation.Job = cardData.AttackType;
			cardDetailInformation.MultipleAttack = cardData.MultipleAttackCount;
			cardDetailInformation.HP = cardData.Hp;
			cardDetailInformation.Attack = cardData.Attack;
			cardDetailInformation.AttackRate = cardData.AttackSpeed;
			// Speed and range are scaled by 100 and truncated to int; for example, MoveSpeed 1.25
			// becomes 125 and 0.333 becomes 33.
			cardDetailInformation.MoveSpeed = (int)(cardData.MoveSpeed * 100.0f);
			cardDetailInformation.AttackReach = (int)(cardData.AttackRange * 100.0f);
			cardDetailInformation.Toughness = cardData.Toughness;
			// AttributeCorrection is read at indexes 1 to 5 for fire, water, wind, light and dark,
			// and index 0 is not used here. The array must therefore hold at least six entries.
			cardDetailInformation.VersusFire = cardData.AttributeCorrection[1];
			cardDetailInformation.VersusWater = cardData.AttributeCorrection[2];
			cardDetailInformation.VersusWind = cardData.AttributeCorrection[3];
			cardDetailInformation.VersusLight = cardData.AttributeCorrection[4];
			cardDetailInformation.VersusDark = cardData.AttributeCorrection[5];

			// MAX VALUE
			StatusMaxValueData maxValueData = LocalDataManager.Instance.TryGetData<StatusMaxValueData>(LocalDataManager.Type.StatusMaxValue, 0);
			// The caps are the same for every card because they all come from the StatusMaxValue
			// row with key 0.
			cardDetailInformation.MaxHP = maxValueData.Hp;
			cardDetailInformation.MaxAttack = maxValueData.Attack;
			cardDetailInformation.MaxAttackRate = maxValueData.Rate;
			cardDetailInformation.MaxMoveSpeed = maxValueData.Speed;
			cardDetailInformation.MaxAttackReach = maxValueData.Range;
			cardDetailInformation.MaxToughness = maxValueData.Toughness;
			cardDetailInformation.MaxVsFire = maxValueData.Fire;
			cardDetailInformation.MaxVsWater = maxValueData.Water;
			cardDetailInformation.MaxVsWind = maxValueData.Wind;
			cardDetailInformation.MaxVsLight = maxValueData.Light;
			cardDetailInformation.MaxVsDark = maxValueData.Dark;

			// MONSTER CARD
			PetData petData = null;
			// A PetId of 0 or less means no monster is equipped; in that case petData stays null
			// and MonsterName_Equipped remains null.
			if(0 < cardData.PetId)
			{
				petData = Singleton<UserManager>.Instance.GetPetData(cardData.PetId);
			}

			cardDetailInformation.MonsterName_Equipped = null;
			if(petData != null)
			{
				cardDetailInformation.MonsterName_Equipped = petData.Name;
				cardDetailInformation.MonsterIconId = petData.Index.ToString();
				cardDetailInformation.MonsterUniqueId = petData.Index.ToString();
				cardDetailInformation.MonsterCardAttribute = petData.Attribute;
				cardDetailInformation.MonsterGrade = petData.Class;
				cardDetailInformation.MonsterSize = petData.SizeType;
			}

			// RUNE LIST
			List<string> oldRune = new List<string>();
			// Produces one entry per rune slot, in slot order. A slot whose id does not resolve to
			// a rune is kept as null so that positions still match slot numbers; for example,
			// slots {A, B, C} where only A and C resolve give [A's index, null, C's index].
			for(int i = 0; i < cardData.RuneList.Count; i++)
			{
				RuneData runeData = Singleton<UserManager>.Instance.GetRuneData(cardData.RuneList[i]);
				if(runeData != null)
				{
					oldRune.Add(runeData.Index.ToString());
				}
				else
				{
					oldRune.Add(null);
				}
			}

			cardDetailInformation.RuneId_Equipped = oldRune; 
			cardDetailInformation.MaxRuneSlot = cardData.MaxRuneSlot;

			// CARD IDENTITY
			cardDetailInformation.Profile = cardData.Introduce;
			cardDetailInformation.Gender = cardData.Gender;
			cardDetailInformation.Age = cardData.Age;
			cardDetailInformation.Hobby = cardData.Hobby;
			cardDetailInformation.Personality = cardData.Personality;
			cardDetailInformation.origin = cardData.Origin;
			// CARD SD Character
			cardDetailInformation.SdCharacterPrefabId = cardData.Index.ToString();

			// CARD EVOLVE UPGRADE PRECHECK
			cardDetailInformation.upgradePossible = cardData.Level < cardData.MaxLevel;

			// BroadcastMessage calls SetDetailInformationData_card on every MonoBehaviour in the
			// root's hierarchy that defines that method.
			transform.root.BroadcastMessage(MessageID.CardManagementMsg.SetDetailInformationData_card.ToString(), cardDetailInformation);
		}
	}

	/// <summary>
	/// Uses the same mapping as RequestDetailViewInfo and differs only in the message name,
	/// SetDetailInformationDataOnly. Any change to the field mapping has to be made in both
	/// methods.
	/// </summary>
	void RequestDetailViewInfoDataOnly(string cardId)
	{
		CardData cardData = Singleton<UserManager>.Instance.GetCardData(Convert.ToInt32 (cardId));
		
		if ( cardData != null )
		{
			CardDetailInformation cardDetailInformation = new CardDetailInformation();
			
			cardDetailInformation.uniqueId = cardId;
			cardDetailInformation.locked = cardData.Lock;
			cardDetailInformation.Name = cardData.Name;
			cardDetailInformation.IllustId = cardData.Index.ToString();
			cardDetailInformation.Grade = cardData.Class;
			cardDetailInformation.Attribute = cardData.Attribute;
			cardDetailInformation.Level = cardData.Level;
			cardDetailInformation.MaxLevel = cardData.MaxLevel;
			cardDetailInformation.Growth = cardData.GrowthType;
			cardDetailInformation.ultimateEvoCount = cardData.UltimateCount;
			cardDetailInformation.BonusMP = cardData.BonusMp;
			cardDetailInformation.Weapon = cardData.Weapon;
			cardDetailInformation.Job = cardData.AttackType;
			cardDetailInformation.MultipleAttack = cardData.MultipleAttackCount;
			cardDetailInformation.HP = cardData.Hp;
			cardDetailInformation.Attack = cardData.Attack;
			cardDetailInformation.AttackRate = cardData.AttackSpeed;
			cardDetailInformation.MoveSpeed = (int)(cardData.MoveSpeed * 100.0f);
			cardDetailInformation.AttackReach = (int)(cardData.AttackRange * 100.0f);
			cardDetailInformation.Toughness = cardData.Toughness;
			cardDetailInformation.VersusFire = cardData.AttributeCorrection[1];
			cardDetailInformation.VersusWater = cardData.AttributeCorrection[2];
			cardDetailInformation.VersusWind = cardData.AttributeCorrection[3];
			cardDetailInformation.VersusLight = cardData.AttributeCorrection[4];
			cardDetailInformation.VersusDark = cardData.AttributeCorrection[5];
			
			// MAX VALUE
			StatusMaxValueData maxValueData = LocalDataManager.Instance.TryGetData<StatusMaxValueData>(LocalDataManager.Type.StatusMaxValue, 0);
			cardDetailInformation.MaxHP = maxValueData.Hp;
			cardDetailInformation.MaxAttack = maxValueData.Attack;
			cardDetailInformation.MaxAttackRate = maxValueData.Rate;
			cardDetailInformation.MaxMoveSpeed = maxValueData.Speed;
			cardDetailInformation.MaxAttackReach = maxValueData.Range;
			cardDetailInformation.MaxToughness = maxValueData.Toughness;
			cardDetailInformation.MaxVsFire = maxValueData.Fire;
			cardDetailInformation.MaxVsWater = maxValueData.Water;
			cardDetailInformation.MaxVsWind = maxValueData.Wind;
			cardDetailInformation.MaxVsLight = maxValueData.Light;
			cardDetailInformation.MaxVsDark = maxValueData.Dark;
			
			// MONSTER CARD
			PetData petData = null;
			if(0 < cardData.PetId)
			{
				petData = Singleton<UserManager>.Instance.GetPetData(cardData.PetId);
			}
			
			cardDetailInformation.MonsterName_Equipped = null;
			if(petData != null)
			{
				cardDetailInformation.MonsterName_Equipped = petData.Name;
				cardDetailInformation.MonsterIconId = petData.Index.ToString();
				cardDetailInformation.MonsterUniqueId = petData.Index.ToString();
				cardDetailInformation.MonsterCardAttribute = petData.Attribute;
				cardDetailInformation.MonsterGrade = petData.Class;
				cardDetailInformation.MonsterSize = petData.SizeType;
			}
			
			// RUNE LIST
			List<string> oldRune = new List<string>();
			for(int i = 0; i < cardData.RuneList.Count; i++)
			{
				RuneData runeData = Singleton<UserManager>.Instance.GetRuneData(cardData.RuneList[i]);
				if(runeData != null)
				{
					oldRune.Add(runeData.Index.ToString());
				}
				else
				{
					oldRune.Add(null);
				}
			}
			
			cardDetailInformation.RuneId_Equipped = oldRune; 
			cardDetailInformation.MaxRuneSlot = cardData.MaxRuneSlot;
			
			// CARD IDENTITY
			cardDetailInformation.Profile = cardData.Introduce;
			cardDetailInformation.Gender = cardData.Gender;
			cardDetailInformation.Age = cardData.Age;
			cardDetailInformation.Hobby = cardData.Hobby;
			cardDetailInformation.Personality = cardData.Personality;
			cardDetailInformation.origin = cardData.Origin;
			// CARD SD Character
			cardDetailInformation.SdCharacterPrefabId = cardData.Index.ToString();
			
			// CARD EVOLVE UPGRADE PRECHECK
			cardDetailInformation.upgradePossible = cardData.Level < cardData.MaxLevel;
			
			transform.root.BroadcastMessage(MessageID.CardManagementMsg.SetDetailInformationDataOnly.ToString(), cardDetailInformation);
		}
	}

	/// <summary>
	/// Builds the upgrade screen data: one StatusTable per level from the current level up to
	/// MaxLevel, each row holding that level's HP, attack and gold cost.
	/// </summary>
	void RequestUpgradeDataInfo(string cardId)
	{
		CardData cardData = Singleton<UserManager>.Instance.GetCardData(Convert.ToInt32 (cardId));
		
		if ( cardData != null )
		{
			UpgradeData upgradeData = new UpgradeData();
			
			upgradeData.spinePrefabId = cardData.Index.ToString();
			upgradeData.CardUniqueId = cardData.Index.ToString();
			upgradeData.illustId = cardData.Index.ToString();
			
			upgradeData.name = cardData.Name;
			
			upgradeData.CurrentGold = Singleton<UserManager>.Instance.UserData.Gold;
			upgradeData.CurrentCharacterLevel = cardData.Level;
			upgradeData.MaxLevel = cardData.MaxLevel;
			
			upgradeData.UpgradeTable = new List<StatusTable>();
			
			StatusTable tempTable = null;
			int cost = 0;
			// The loop is inclusive at both ends, so Level 3 with MaxLevel 5 yields three rows for
			// levels 3, 4 and 5, and row 0 is always the current level.
			for(int i = upgradeData.CurrentCharacterLevel; i <= upgradeData.MaxLevel; i++)
			{
				// The cost for each row is looked up in the CardUpgradeNeedGold row keyed by that
				// level itself.
				cost = LocalDataManager.Instance.TryGetData<CardUpgradeNeedGoldData>(LocalDataManager.Type.CardUpgradeNeedGold, i).NeedGold;
				tempTable = new StatusTable();
				tempTable.HP = cardData.GetHp(i);
				tempTable.Attack = cardData.GetAttack(i);
				tempTable.UpgradeCost = cost;
				upgradeData.UpgradeTable.Add(tempTable);
			}
			
			transform.root.BroadcastMessage(MessageID.CardManagementMsg.SetUpgradeData.ToString(), upgradeData);
		}
	}

	/// <summary>
	/// Only sends the request; the local level and gold change in NetRecvCardUpgrade once the
	/// server answers.
	/// </summary>
	void RequestUpgradeResultInfo(UpgradeRequestData upgradeRequestData)
	{
		PacketCardUpgrade packet = new PacketCardUpgrade ();
		packet.Send.CardIndex = Convert.ToInt32 (upgradeRequestData.id);
		packet.Send.TargetLevel = upgradeRequestData.TargetLevel;
		Singleton<NetworkManager>.Instance.SendPacket (packet, NetRecvCardUpgrade);
	}

	/// <summary>
	/// A Result of 0 means success: the card's level and the user's gold are overwritten with the
	/// server's values, and UpgradeSuccess is broadcast with true. Any other result broadcasts
	/// false and leaves local data as it was.
	/// </summary>
	void NetRecvCardUpgrade(PacketBase packet)
	{
		PacketCardUpgrade recvPacket = (PacketCardUpgrade)packet;

		if (recvPacket.Recv.Result == 0) 
		{
			if (recvPacket.Recv != null) 
			{
				CardData cardData = Singleton<UserManager>.Instance.GetCardData (recvPacket.Recv.CardIndex);
				
				if (null != cardData) 
				{
					cardData.Level = recvPacket.Recv.TargetLevel;
				}
				Singleton<UserManager>.Instance.UserData.Gold = recvPacket.Recv.UserGold;
			}

			transform.root.BroadcastMessage (MessageID.CardManagementMsg.UpgradeSuccess.ToString (), true);
		} 
		else 
		{
			transform.root.BroadcastMessage (MessageID.CardManagementMsg.UpgradeSuccess.ToString (), false);
		}
	}

	// 영웅 목록 갱신
	void HeroDataRefresh(int index)
	{
		transform.root.BroadcastMessage (MessageID.HeroManagement.HeroCardDataRefresh.ToString (), HeroCardDataGenerate (index));
	}

	/// <summary>
	/// Requires cardIndex to resolve through GetCardData, because the card's fields are read
	/// without a null check.
	/// </summary>
	HeroCardUpgradedData HeroCardDataGenerate(int cardIndex)
	{
		CardData cardData = Singleton<UserManager>.Instance.GetCardData (cardIndex);

		HeroCardUpgradedData data = new HeroCardUpgradedData () {
			index = cardIndex,
			attack = cardData.Attack,
			hp = cardData.Hp,
			level = cardData.Level,
			mpBonus = cardData.BonusMp
		};

		return data;
	}

	/// <summary>
	/// Sums the sale price of the listed cards and broadcasts the total. A null list broadcasts
	/// nothing, an id with no card adds 0, and an empty list broadcasts 0.
	/// </summary>
	void RequestCardsPrice(List <string> idList)
	{
		if(null == idList){
			return;
		}
		
		int price = 0;
		CardData cardData = null;

		for (int i = 0; i < idList.Count; i++) 
		{
			cardData = Singleton<UserManager>.Instance.GetCardData (Convert.ToInt32 (idList [i]));
			if ( null != cardData ) 
			{
				// The price depends on level, class and awakening count; two cards priced 100 and
				// 250 would broadcast 350.
				price += FormulaManager.GetCardPrice(cardData.Level, cardData.Class, cardData.UltimateCount);
			}
		}

		transform.root.BroadcastMessage (MessageID.CardManagementMsg.SetCardsPrice.ToString (), price);
	}

	/// <summary>
	/// All ids go to the server in one packet, and no card is removed locally until NetRecvCardSell
	/// sees success.
	/// </summary>
	void RequestCardsSell(List<string> idList)
	{
		PacketCardSell packet = new PacketCardSell();
		packet.Send.CardIndexList = new List<int>();
		
		for (int i = 0; i < idList.Count; i++) 
		{
			packet.Send.CardIndexList.Add(Convert.ToInt32(idList[i]));
		}

		Singleton<NetworkManager>.Instance.SendPacket(packet, NetRecvCardSell);
	}

	/// <summary>
	/// On success, the cards in the request's own list are removed locally, gold is set to the
	/// server's total and EarnedGold is broadcast with the amount gained. On failure, a sell-error
	/// popup is shown and no card is removed.
	/// </summary>
	void NetRecvCardSell(PacketBase packet)
	{
		PacketCardSell recvPacket = (PacketCardSell)packet;
		
		if (recvPacket.Recv.Result == 0) 
		{
			// The list of cards to remove is taken from Send, which holds the ids this client
			// asked to sell.
			if (recvPacket.Send != null) 
			{
				for( int i = 0; i < recvPacket.Send.CardIndexList.Count; i++)
				{
					Singleton<UserManager>.Instance.RemoveCard(recvPacket.Send.CardIndexList[i]);
				}
				
				Singleton<UserManager>.Instance.UserData.Gold = recvPacket.Recv.UserGold;
				transform.root.BroadcastMessage(MessageID.CardManagementMsg.EarnedGold.ToString(), recvPacket.Recv.EarnedGold);
			}
		} 
		else 
		{
			Singleton<PopupManager>.Instance.ShowMessage (PopupNumber.Hero_Sell_Error,null);
		}
	}

	/// <summary>
	/// Collects what the evolve screen needs: the card's level, with MaxLevel as the required
	/// level, plus up to two evolution stones with their owned and needed counts.
	/// </summary>
	void RequestEvolveDataInfo(string cardId)
	{
		CardData cardData = Singleton<UserManager>.Instance.GetCardData(Convert.ToInt32 (cardId));

		if(cardData != null)
		{
			EvolveData evolveData = new EvolveData();
			evolveData.uniqueId = cardData.Index.ToString();
			evolveData.illustId = cardData.Index.ToString();
			evolveData.attribute = cardData.Attribute;
			evolveData.Name = cardData.Name;
			evolveData.Grade = cardData.Class;
			evolveData.CurrentCardLevel = cardData.Level;
			evolveData.NeedsLevel = cardData.MaxLevel;

			evolveData.item = new List<EvolveItem>();

			EvolveItem temp = null;
			// A stone id of 0 or less means that slot needs no stone, so evolveData.item can hold
			// zero, one or two entries.
			if(0 < cardData.EvolutionStone01)
			{
				temp = new EvolveItem();
				temp.itemId = cardData.EvolutionStone01.ToString();
				temp.CurrentPiece = Singleton<UserManager>.Instance.GetUpgradeStoneCount(cardData.EvolutionStone01);
				temp.NeedsPiece = cardData.EvolutionStone01Count;
				evolveData.item.Add (temp);
			}

			if( 0 < cardData.EvolutionStone02 )
			{
				temp = new EvolveItem();
				temp.itemId = cardData.EvolutionStone02.ToString();
				temp.CurrentPiece = Singleton<UserManager>.Instance.GetUpgradeStoneCount(cardData.EvolutionStone02);
				temp.NeedsPiece = cardData.EvolutionStone02Count;
				evolveData.item.Add (temp);
			}

			transform.root.BroadcastMessage(MessageID.CardManagementMsg.SetEvolveData.ToString(), evolveData);
		}
	}

	void RequestEvolveResultInfo(string cardId)
	{
		// Only the card index goes to the server; the result is applied in NetRecvCardEvolution.
		PacketCardEvolution packet = new PacketCardEvolution ();
		packet.Send.CardIndex = Convert.ToInt32 (cardId);

		Singleton<NetworkManager>.Instance.SendPacket(packet, NetRecvCardEvolution);
	}

	void NetRecvCardEvolution(PacketBase packet)
	{
		// On success, the two material stone counts are set to the server's values, the card at
		// PreIndex is removed and the medal count is updated. A non-zero Result broadcasts
		// nothing.
		PacketCardEvolution recvPacket = (PacketCardEvolution)packet;

		if (recvPacket.Recv.Result == 0) 
		{
			if (recvPacket.Recv != null) 
			{
				Singleton<UserManager>.Instance.SetUpgradeStone (recvPacket.Recv.Material1, recvPacket.Recv.Material1_Count);
				Singleton<UserManager>.Instance.SetUpgradeStone (recvPacket.Recv.Material2, recvPacket.Recv.Material2_Count);
				Singleton<UserManager>.Instance.RemoveCard (recvPacket.Recv.PreIndex);
				Singleton<UserManager>.Instance.UserData.Medal = recvPacket.Recv.UserMedal;

				// 최종연계 이벤트.
				bool isUpgradedCard = false;
				int pastAwakenLevel = 0;
				CardData cardData = Singleton<UserManager>.Instance.GetCardData (recvPacket.Recv.EvolutionIndex);
				// If a card with EvolutionIndex already exists, it is awakened in place, and
				// pastAwakenLevel records its count before Ultimate() so the result can show
				// before and after stats. Otherwise a new card is created and isUpgradedCard stays
				// false.
				if (null != cardData) {
					isUpgradedCard = true;

					pastAwakenLevel = cardData.UltimateCount;
					cardData.Ultimate ();
				} else {
					isUpgradedCard = false;
					cardData = Singleton<UserManager>.Instance.CreateNewCard (recvPacket.Recv.EvolutionIndex);
				}

				scoutResultData result = new scoutResultData ();
				result.resultAnimation = new List<ScoutAnimData> ();
				
				result.resultCard = new List<ResultScoutCard> ();

				result.resultAnimation.Add (new ScoutAnimData () {
					attribute = cardData.Attribute,
					grade = cardData.Class,
					illustId = cardData.Index.ToString (),
					isUpgradedCard = isUpgradedCard
				});

				// Awakened cards get the extra past* fields, which FormulaManager computes from
				// the class and the old awakening count; a newly created card leaves those fields
				// at their defaults.
				if (result.resultAnimation [0].isUpgradedCard == true) {
					result.resultCard.Add (new ResultScoutCard () {
						cardName = cardData.Name,
						cardIllustId = cardData.Index.ToString (),
						grade = cardData.Class,
						isUpgradedCard = isUpgradedCard,
						pastAwakenLevel = pastAwakenLevel,			// 이전각성 레벨
						pastMpBonus = FormulaManager.GetCardBonusMp (cardData.Class, pastAwakenLevel),	   	// 이전각성 MP보너스
						pastMaxLevel = FormulaManager.GetCardMaxLevel(cardData.Class, pastAwakenLevel),       				 	// 각성 전 최대 레벨
						pastRuneSlot = FormulaManager.GetCardMaxRuneSlot(cardData.Class, pastAwakenLevel),             	// 각성 전 확보된 룬 슬롯
						currentAwakenLevel = cardData.UltimateCount, 	// 각성 후 각성횟수
						currentMaxLevel = cardData.MaxLevel,
						mpBonus = cardData.BonusMp,					   	// 각성 후 MP보너스
						currentRuneSlot = cardData.MaxRuneSlot,				// 각성 후 확보된 칸
					});
				} else {
					result.resultCard.Add (new ResultScoutCard () {
						cardName = cardData.Name,
						cardIllustId = cardData.Index.ToString (),
						grade = cardData.Class,
						isUpgradedCard = isUpgradedCard,
						currentAwakenLevel = cardData.UltimateCount, 	// 각성 후 각성횟수
						currentMaxLevel = cardData.MaxLevel,
						mpBonus = cardData.BonusMp,					   	// 각성 후 MP보너스
						currentRuneSlot = cardData.MaxRuneSlot,				// 각성 후 확보된 칸
					});
				}

				transform.root.BroadcastMessage (MessageID.CardManagementMsg.EvolveSuccess.ToString (), result);
			}
		}
	}

	/// <summary>
	/// Lists every owned pet for the monster equip picker, including skill text, the card each pet
	/// is equipped to, and whether the current card already has a pet.
	/// </summary>
	void RequestCandidateMonster(string cardId)
	{
		CardData cardData = Singleton<UserManager>.Instance.GetCardData(Convert.ToInt32(cardId));
		
		if(cardData != null)
		{
			CandidateMonster candidateMonster = new CandidateMonster();
			
			candidateMonster.currentUserCardUniqueId = cardData.Index.ToString();
			candidateMonster.isEquippedAnotherMonster = 0 < cardData.PetId;
			
			candidateMonster.Monster = new List <CardListMonster>();
			
			// 몬스터 리스트
			PetData singleCard = null;
			CardListMonster tempMonster;
			List<PetData> userPet = Singleton<UserManager>.Instance.GetPetList();
			for(int i = 0; i < userPet.Count; i++)
			{
				singleCard = userPet[i];
				if(singleCard != null)
				{
					tempMonster = new CardListMonster();
					
					tempMonster.monsterUniqueId = singleCard.Id.ToString();
					tempMonster.monsterIllustId = singleCard.Index.ToString();
					tempMonster.Sell_Possibility = !singleCard.Lock;
					tempMonster.isLock = singleCard.Lock;
					tempMonster.monsterCardName  = singleCard.Name;
					tempMonster.hp = singleCard.Hp;
					tempMonster.attack = singleCard.Attack;
					tempMonster.size = singleCard.Size;
					tempMonster.grade = singleCard.Class;
					tempMonster.attribute = singleCard.Attribute;
					tempMonster.mp = singleCard.SummonMp;
					tempMonster.cooldown = singleCard.SkillCoolTime;
					// 클라가 읽어야 함.
					tempMonster.skillName = null;
					// The skill text comes from two tables: first the MonsterSkillEffect row keyed
					// by the pet's SkillEffect, then the MonsterSkill row keyed by that row's
					// SkillDataIndex. If either lookup returns null, skillName stays null.
					MonsterSkillEffectData effectData = LocalDataManager.Instance.TryGetData<MonsterSkillEffectData>(LocalDataManager.Type.MonsterSkillEffect , singleCard.SkillEffect);
					if( null != effectData)
					{
						MonsterSkillData skillData = LocalDataManager.Instance.TryGetData<MonsterSkillData>(LocalDataManager.Type.MonsterSkill , effectData.SkillDataIndex);
						if( null != skillData)
						{
							tempMonster.skillName = skillData.Name;
							tempMonster.skillDetail = skillData.Introduce;
							int param = 0;
							// The parameter shown depends on size: Small uses Small_1, Medium uses
							// Medium_1, Large uses Big_1 and Giant uses Large_1. Any other size
							// leaves it at 0.
							switch(singleCard.SizeType)
							{
							case Type_MonsterSize.Small:
								param = effectData.Small_1;
								break;
							case Type_MonsterSize.Medium:
								param = effectData.Medium_1;
								break;
							case Type_MonsterSize.Large:
								param = effectData.Big_1;
								break;
							case Type_MonsterSize.Giant:
								param = effectData.Large_1;
									break;
							}
							// Only the literal {0} is replaced; for example, "Deals {0} damage"
							// with param 30 becomes "Deals 30 damage".
							tempMonster.skillSimpleDescription = skillData.Introduce2.Replace("{0}"
							                                                                  , param.ToString());

						}
					}
					
					tempMonster.userCardName = null;
					tempMonster.isEquipped = false;
					// A Card value above 0 names the card this pet is on. If that card is found,
					// its name, level, grade and index are filled in and isEquipped is set to
					// true.
					if( 0 < singleCard.Card)
					{
						CardData linkCard = Singleton<UserManager>.Instance.GetCardData (singleCard.Card);
						if ( linkCard != null) 
						{
							tempMonster.userCardName = linkCard.Name;
							tempMonster.userCardLevel = linkCard.Level;
							tempMonster.userCardGrade = linkCard.Class;
							tempMonster.userCardIndex = linkCard.Index;
							tempMonster.isEquipped = true;
						}
					}

					tempMonster.MonsterSize = singleCard.SizeType;

					candidateMonster.Monster.Add(tempMonster);
				}
			}
			
			transform.root.BroadcastMessage(MessageID.CardManagementMsg.SetCandidateMonster.ToString(), candidateMonster);
		}
	}

	void ChangeMonsterCard(ChangeMonsterCardData changeMonsterCardData)
	{
		// Converts the UI ids to the packet's types, the card index as int and the monster id as
		// UInt64. Local links change only in NetRecvMonsterEquip.
		PacketMonsterEquip packet = new PacketMonsterEquip ();
		packet.Send.CardIndex = Convert.ToInt32(changeMonsterCardData.TargetId);
		packet.Send.MonsterId = Convert.ToUInt64(changeMonsterCardData.MonsterCardId);
		Singleton<NetworkManager>.Instance.SendPacket (packet, NetRecvMonsterEquip);
	}

	void NetRecvMonsterEquip(PacketBase packet)
	{
		// On success, keeps the two-way link between a card's PetId and a pet's Card in step. The
		// card's previous pet is freed, the new pet is taken off any other card, and then the pet
		// and the card point at each other. A MonsterId of 0 unequips, and in that case
		// monster.name stays null in the broadcast.
		PacketMonsterEquip recvPacket = (PacketMonsterEquip)packet;
		
		if (recvPacket.Recv.Result == 0) 
		{
			CardData cardData = Singleton<UserManager>.Instance.GetCardData (recvPacket.Recv.CardIndex);
			
			if (null != cardData) 
			{
				PetData oldData = Singleton<UserManager>.Instance.GetPetData(cardData.PetId);
				if ( null != oldData)
				{
					oldData.Card = 0;
				}
				
				DetailViewManagement.MonsterCard_Equipped monster = new DetailViewManagement.MonsterCard_Equipped();
				
				monster.name = null;
				// The monster id and card index are read from Send, which holds the values this
				// client requested.
				if (0 < recvPacket.Send.MonsterId )
				{	
					oldData = Singleton<UserManager>.Instance.GetPetData(recvPacket.Send.MonsterId);
					if ( null != oldData)
					{
						monster.name = oldData.Name;
						monster.serial = oldData.Id;
						monster.index = oldData.Index;
						monster.grade = oldData.Class;
						monster.size = oldData.SizeTypeStr;
						monster.attribute = oldData.Attribute;
						
						// If the new pet sat on another card, that card's PetId is cleared before
						// the pet moves, so two cards never hold the same pet here.
						CardData otherCard = Singleton<UserManager>.Instance.GetCardData(oldData.Card);
						if( null != otherCard )
						{
							otherCard.PetId = 0;
						}
						oldData.Card = recvPacket.Send.CardIndex;
					}
				}
				
				// This runs whether or not the new pet was found locally, and a MonsterId of 0
				// clears the card's slot.
				cardData.PetId = recvPacket.Send.MonsterId;
				
				transform.root.BroadcastMessage (MessageID.CardManagementMsg.ChangeEquippedMonsterCard.ToString (), monster);
			}
		}
	}

	void CopyRuneData(string cardId)
	{
		// Starts a rune-editing session by rebuilding _tempRuneList from every owned rune's Copy()
		// and setting _tempRuneCardData to the card's Copy(). An id with no card leaves the
		// previous session as it was.
		CardData cardData = Singleton<UserManager>.Instance.GetCardData(Convert.ToInt32 (cardId));

		if ( null != cardData) 
		{
			_tempRuneList.Clear();
			
			for(int i = 0; i < Singleton<UserManager>.Instance.GetRuneList().Count; i++)
			{
				_tempRuneList.Add( Singleton<UserManager>.Instance.GetRuneList()[i].Copy() );
			}
			
			_tempRuneCardData = cardData.Copy();
			// A new List gives the copy its own slot list, so edits made through RequestChangeRune
			// do not change the live card's RuneList.
			_tempRuneCardData.RuneList = new List<UInt64>(cardData.RuneList);
		}
	}
	void SendSetRuneEquipPage()
	{
		// Builds the rune page from the working copy: slot counts, the runes in the copy's slots,
		// and every copied rune, each flagged if it shares a RuneSkill with a rune in the edited
		// slots. Does nothing until CopyRuneData has set the copy.
		if(_tempRuneCardData != null)
		{
			RuneChangePageData sendUserRuneChangeData = new RuneChangePageData();
			sendUserRuneChangeData.grade = _tempRuneCardData.Class;
			sendUserRuneChangeData.CardUniqueId = _tempRuneCardData.Index.ToString();
			sendUserRuneChangeData.UnlockedRuneSlot = _tempRuneCardData.MaxRuneSlot;
			// UnlockedRuneSlot is the current slot count, while MaxRuneSlot is the count the card
			// would have at MaxUltimate awakenings.
			sendUserRuneChangeData.MaxRuneSlot = FormulaManager.GetCardMaxRuneSlot(_tempRuneCardData.Class, _tempRuneCardData.MaxUltimate);
			sendUserRuneChangeData.cardIllust = _tempRuneCardData.Index.ToString();
			
			// EQUIPPED RUNE LIST	
			sendUserRuneChangeData.RuneList = new List<Rune_Detailpage>();
			// 장착된 룬 없으면 초기화
			if(0 < _tempRuneCardData.RuneList.Count)
			{
				// These arrays are assigned only when there is at least one slot, with one entry
				// per slot. A slot whose id resolves to no rune gets "0" in both arrays.
				sendUserRuneChangeData.EquippedRunesIllustId = new string[_tempRuneCardData.RuneList.Count];
				sendUserRuneChangeData.EquippedRunesUniqueId = new string[_tempRuneCardData.RuneList.Count];
				for(int i = 0; i < _tempRuneCardData.RuneList.Count; i++)
				{
					RuneData runeData = Singleton<UserManager>.Instance.GetRuneData(_tempRuneCardData.RuneList[i]);
					if(runeData != null)
					{
						sendUserRuneChangeData.EquippedRunesIllustId[i] = runeData.Index.ToString();
						sendUserRuneChangeData.EquippedRunesUniqueId[i] = runeData.Id.ToString();
					}
					else
					{
						sendUserRuneChangeData.EquippedRunesIllustId[i] = "0";
						sendUserRuneChangeData.EquippedRunesUniqueId[i] = "0";
					}
				}
			}
			Rune_Detailpage singleRune;
			RuneData rune;
			
			for(int i = 0; i < _tempRuneList.Count; i++)
			{
				rune = _tempRuneList[i];
				
				singleRune = new Rune_Detailpage();
				singleRune.runeUniqueId = rune.Id.ToString();
				singleRune.RuneIllustId = rune.Index.ToString();
				singleRune.RuneName = rune.Name.ToString();
				singleRune.EquippedCardIllust = null;
				
				// A Card value above 0 means the rune is on a card, and EquippedCardIllust then
				// holds that card's id as text.
				if ( 0 < rune.Card) 
				{
					singleRune.EquippedCardIllust = rune.Card.ToString();
					singleRune.EquippedCardAttribute = rune.Attribute;
				}
				singleRune.EquippedSameRune = false;
				
				singleRune.RunePower = rune.Power;
				singleRune.Class = rune.Class;
				
				// 동일 룬 체크
				for(int j = 0; j < _tempRuneCardData.RuneList.Count; j++)
				{
					// Flags the rune when any rune in the edited slots has the same RuneSkill,
					// including the rune itself if it sits in one of those slots. The slot runes
					// are looked up in UserManager, not in the copied list.
					RuneData equippedRune = Singleton<UserManager>.Instance.GetRuneData(_tempRuneCardData.RuneList[j]);
					if(equippedRune != null)
					{
						if(rune != null && rune.RuneSkill == equippedRune.RuneSkill)
						{
							singleRune.EquippedSameRune = true;
						}
					}
				}
				
				sendUserRuneChangeData.RuneList.Add(singleRune);
			}
			
			transform.root.BroadcastMessage(MessageID.CardManagementMsg.SetRuneEquipPage.ToString(), sendUserRuneChangeData);
		}
	}
	
	void RequestRuneEquipPage(string cardId)
	{
		// CopyRuneData has to run first so that SendSetRuneEquipPage has a working copy to read.
		CopyRuneData(cardId);
		SendSetRuneEquipPage();
	}
	
	// request > Packet
	public void RequestUnequipAllRunes(string cardId)
	{
		// Sends one 0 per unlocked slot, so MaxRuneSlot 3 sends [0, 0, 0]; NetRecvRuneEquip then
		// empties each of those slots.
		CardData cardData = Singleton<UserManager>.Instance.GetCardData(Convert.ToInt32 (cardId));

		if ( null != cardData ) 
		{
			PacketRuneEquip packet = new PacketRuneEquip ();
			packet.Send.CardIndex = Convert.ToInt32 (cardId);
			packet.Send.RuneIdList = new List<UInt64> ();

			for (int i = 0; i < cardData.MaxRuneSlot; i++) 
			{
				packet.Send.RuneIdList.Add (0);
			}

		Singleton<NetworkManager>.Instance.SendPacket (packet, NetRecvRuneEquip);
		}
	}

	void NetRecvRuneEquip(PacketBase packet)
	{
		// On success, applies the server's slot list to the card one position at a time. A
		// non-zero id takes that rune off any other card, frees the rune previously in the slot
		// and puts the new rune in; a 0 empties the slot. Afterwards the working copy is refreshed
		// and the page rebuilt.
		PacketRuneEquip recvPacket = (PacketRuneEquip)packet;
		
		if (recvPacket.Recv.Result == 0) 
		{
			CardData cardData = Singleton<UserManager>.Instance.GetCardData(Convert.ToInt32 (recvPacket.Recv.CardIndex));

			if ( null != cardData) 
			{
				UInt64 runeUniqueId = 0;
				if (null != recvPacket.Recv.RuneIdList) 
				{
					// Position i in RuneIdList is used as slot i in cardData.RuneList, so the
					// card's list must be at least as long as the server's list.
					for (int i = 0; i < recvPacket.Recv.RuneIdList.Count; i++) 
					{
						runeUniqueId = recvPacket.Recv.RuneIdList [i];
						if (0 < runeUniqueId) 
						{
							// 1. 장착하려는 룬 찾기.
							RuneData equipRune = Singleton<UserManager>.Instance.GetRuneData (runeUniqueId);
							if (null != equipRune) 
							{
								// 1-2. 다른 곳에 장착되어 있으면 해제.
								CardData otherCard = Singleton<UserManager>.Instance.GetCardData(equipRune.Card);
								if( null != otherCard)
								{
									for(int j = 0; j < otherCard.RuneList.Count; j++)
									{
										if(otherCard.RuneList[j] == equipRune.Id)
										{
											// Only the first matching slot on the other card is
											// cleared, and it is set to 0 rather than removed so
											// that slot positions stay fixed.
											otherCard.RuneList[j] = 0; // RUNE ID
											break;
										}
									}
								}
								
								// 2. 기존 장착된 룬 찾기.
								RuneData oldRune = Singleton<UserManager>.Instance.GetRuneData (cardData.RuneList [i]);
								if (null != oldRune) 
								{
									// 2-1. 기존 룬 해제.
									oldRune.Card = 0;
								}
								// 3. 새로 꼽을 룬 설정 및 카드에도 설정.
								equipRune.Card = cardData.Index;
								cardData.RuneList [i] = runeUniqueId;
							}
						} 
						else 
						{
							// 해제.
							RuneData oldRune = Singleton<UserManager>.Instance.GetRuneData (cardData.RuneList [i]);
							if (null != oldRune) 
							{
								oldRune.Card = 0;
								cardData.RuneList [i] = 0;
							}
						}
					}
				}
				
				// Re-copies so the next edit starts from the applied state. If the card is not
				// found, SendSetRuneEquipPage still runs with the previous copy.
				CopyRuneData(recvPacket.Recv.CardIndex.ToString());
			}

			SendSetRuneEquipPage();
		}
	}

	public void RequestChangeRune(ChangeRune changeRune)
	{
		// Edits only the working copy by writing the chosen rune id into TargetRuneSlot and
		// redrawing the page, and sends nothing to the server. It is ignored unless the card id
		// matches the copy, and TargetRuneSlot must lie within the copy's RuneList.
		if(_tempRuneCardData != null && _tempRuneCardData.Index == Convert.ToInt32(changeRune.CardUniqueId))
		{
			UInt64 newRuneId = Convert.ToUInt64(changeRune.EquipRuneUniqueId);
			_tempRuneCardData.RuneList[changeRune.TargetRuneSlot] = newRuneId;
			
			SendSetRuneEquipPage();
		}
	}
	
	public void RequestRuneChangedApply(string cardId)
	{
		// Commits the edited copy by sending its first MaxRuneSlot ids, so the copy's RuneList
		// must hold at least MaxRuneSlot entries. The server's answer is applied in
		// NetRecvRuneEquip.
		if( _tempRuneCardData != null && _tempRuneCardData.Index == Convert.ToInt32 (cardId))
		{
			PacketRuneEquip packet = new PacketRuneEquip ();
			packet.Send.CardIndex = Convert.ToInt32 (cardId);
			packet.Send.RuneIdList = new List<UInt64> ();
			
			// index number and rune serial number
			for (int i = 0; i < _tempRuneCardData.MaxRuneSlot; i++) 
			{
				packet.Send.RuneIdList.Add ( _tempRuneCardData.RuneList[i] );
			}
			
			Singleton<NetworkManager>.Instance.SendPacket (packet, NetRecvRuneEquip);
		}
	}
	
	public void RequestRuneChangeCancel(string cardId)
	{
		// Cancelling rebuilds the detail view from the live card, whose RuneList the working copy
		// never changed.
		RequestDetailViewInfo(cardId);
	}
	
	void RequestToggleLock(string cardId)
	{
		// Flips the lock locally without sending a packet, then broadcasts the new state as
		// ChangeLockTexture.
		CardData card = Singleton<UserManager>.Instance.GetCardData(Convert.ToInt32 (cardId));
		if ( null != card ) 
		{
			card.Lock = !card.Lock;
			transform.root.BroadcastMessage("ChangeLockTexture", card.Lock);
		}
	}

}
