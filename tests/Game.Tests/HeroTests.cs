/*
 * Runs the hero list screen end to end. Each test boots an account into the lobby with chosen
 * cards and opens the hero list through the bottom menu. It then sends UI messages, clicks and
 * waits through Run, and checks the result both in scene dumps and in the account and packets the
 * server holds. OpenHeroList and OpenHeroListToEvolve do the setup, Card finds a hero's grid slot
 * by its label, and Received and Party read the server's packets and the client's party data.
 * Every check follows a wait, since UI and server replies take frames to settle, and server state
 * is read or changed under its Sync lock.
 */
using System.Collections.Generic;
using StandIn.Server;
using UnityEngine;
using Xunit;

public class HeroTests : GameSession
{
	/// <summary>
	/// These are scene paths that GameObject.Find and the Run commands accept; the upgrade popup
	/// sits at the top level, so Upgrade has no List prefix.
	/// </summary>
	const string List = "SceneRoot/HeroListManagement";
	const string Detail = List + "/HeroListManagementDetail/HeroDetailView";
	const string Upgrade = "UpgradePopupRoot_hero(Clone)";
	const string Evolution = List + "/UIRoot/EvolutionPopup_hero(Clone)";
	const string Sell = List + "/SellButton";
	/// <summary>
	/// These are card indices given to the server's account. The first party starts with Alden,
	/// Brina and Corin, and Fen's card is the one named "Dara the Bold" that Dara evolves into.
	/// </summary>
	const int Alden = 11000001, Brina = 11000002, Corin = 11000003, Dara = 11000004, Eron = 11000005, Fen = 11000006;

	// The lobby, then the bottom menu's hero list, for an account that also owns the given cards.
	Account OpenHeroList(params int[] cards)
	{
		// No setup step beyond adding the cards.
		return OpenHeroList(null, cards);
	}

	Account OpenHeroList(System.Action<Account> prepare, params int[] cards)
	{
		// The cards are added before prepare runs, so prepare can replace one of them.
		Account account = BootToLobby(setup: a =>
		{
			foreach (int card in cards)
				a.Cards[card] = new OwnedCard { Index = card };
			if (prepare != null)
				prepare(a);
		});
		// The half-second wait lets the menu open before the bottom panel is told to load the card
		// list.
		Run("send SceneRoot/menus Touched_Menu", "wait 0.5", "send SceneRoot/menus/BottomMenuPanel(Clone) CardListSceneLoad");
		// Waits up to 10 seconds for the first grid slot's name, then half a second more for the
		// rest of the grid.
		Until(List + "/HeroCardPanel/0/CardName", 10);
		Run("wait 0.5");
		return account;
	}

	// The hero grid's slot that shows the named card.
	static string Card(string name)
	{
		// Only the first ten slots are searched; a card not shown there gives null.
		for (int i = 0; i < 10; i++)
		{
			GameObject label = GameObject.Find(List + "/HeroCardPanel/" + i + "/CardName");
			if (label != null && label.GetComponent<UILabel>().text == name)
				return List + "/HeroCardPanel/" + i;
		}
		return null;
	}

	static bool Received(PacketServer server, int id, string part)
	{
		// The scan holds server.Sync so the packet list cannot change under it; a packet matches
		// when its Id equals id and its body contains part.
		lock (server.Sync)
			return server.Received.Exists(packet => packet.Id == id && packet.Body.Contains(part));
	}

	static List<int> Party(int number)
	{
		// Index 0 is the first party; each list holds five card indices, with 0 for an empty slot,
		// as the asserts below show.
		return Singleton<UserManager>.Instance.UserData.PartyList[number];
	}

	[Fact]
	public void TheHeroListShowsTheCardsAndEditsThePartyWithItsMpBonus()
	{
		OpenHeroList(Dara, Eron);
		string screen = Run("dump " + List);
		Assert.Contains("HeroCount \"5/100\"", screen);
		// 130 is the base 100 plus 10 each for Alden, Brina and Corin; the count of 5 is those
		// three plus Dara and Eron.
		Assert.Contains("PartyMp0 \"130\"", screen);
		Assert.Contains("Level \"1/40\"", Run("dump " + Card("Dara")));
		// The leader's slot shows leaderTag, and cards outside the party lack partyTag.
		Assert.Contains("leaderTag", Run("dump " + Card("Alden")));
		Assert.DoesNotContain("partyTag", Run("dump " + Card("Dara")));

		// Dara is dropped on the fourth slot: 10 + 10 + 10 + 20 and the base 100.
		Run("send " + List + "/PartyGrid/0/Slot4 OnDrop " + Card("Dara"), "wait 0.5");
		Assert.Equal(new List<int> { Alden, Brina, Corin, Dara, 0 }, Party(0));
		Assert.Contains("partyTag", Run("dump " + Card("Dara")));
		Assert.Contains("PartyMp0 \"150\"", Run("dump " + List));

		// Alden's slot is tapped: he leaves the party.
		Run("click " + List + "/PartyGrid/0/Slot1", "wait 0.5");
		// Tapping a filled slot empties it in place without shifting the later slots: 150 less
		// Alden's 10 gives 140.
		Assert.Equal(new List<int> { 0, Brina, Corin, Dara, 0 }, Party(0));
		Assert.DoesNotContain("partyTag", Run("dump " + Card("Alden")));
		Assert.Contains("PartyMp0 \"140\"", Run("dump " + List));

		// Brina moves from the second slot to the fifth.
		Run("send " + List + "/PartyGrid/0/Slot5 OnDrop " + Card("Brina"), "wait 0.5");
		Assert.Equal(new List<int> { 0, 0, Corin, Dara, Brina }, Party(0));
		// A move within the party leaves the second slot empty and the total unchanged.
		Assert.Contains("PartyMp0 \"140\"", Run("dump " + List));
	}

	[Fact]
	public void TheDetailViewSetsTheLeaderForTheServerTheChatsAndTheLobbyAndTogglesTheLock()
	{
		Account account = OpenHeroList(a =>
		{
			// With a guild, the player also joins the guild chat room, so the leader change can be
			// seen reaching both rooms.
			Server.Guilds[7] = new Guild { GuildId = 7, Name = "Keepers", MasterId = a.UserId, Members = { a.UserId }, Created = System.DateTime.UtcNow };
			a.GuildId = 7;
		});
		// The leader goes to the chat rooms the player has joined.
		for (float waited = 0; !Received(Player.Servers.PublicChat, 3102, "") || !Received(Player.Servers.GuildChat, 3202, ""); waited += 0.2f)
		{
			Assert.True(waited < 10, "the chat rooms were not joined");
			Run("wait 0.2");
		}
		Run("send " + Card("Brina") + " Touched_Profile");
		Until(Detail, 5);
		string screen = Run("dump " + Detail);
		Assert.Contains("Attribute \"Water\"", screen);
		Assert.Contains("Weapon \"ShortBow\"", screen);

		Run("send " + Detail + " Touched_LeaderPopup", "wait 0.2");
		Assert.Contains("message \"[Brina] Do you want to set as a leader?\"", Run("dump " + Detail + "/SetLeaderPopup"));
		// Confirming sets the leader on the account, and both rooms then receive a packet whose
		// body carries LeaderCard.
		Run("send " + Detail + "/SetLeaderPopup ConfirmedSetLeader", "wait 1");
		Assert.Equal(Brina, account.LeaderCard);
		Assert.True(Received(Player.Servers.PublicChat, 3105, "\"LeaderCard\":" + Brina));
		Assert.True(Received(Player.Servers.GuildChat, 3205, "\"LeaderCard\":" + Brina));

		Run("send " + Detail + " Touched_lockButton", "wait 0.2");
		Assert.Contains("Lable \"The hero is locked.\"", Run("dump PopupManager"));
		Run("send " + Detail + " Touched_lockButton", "wait 0.2");
		Assert.Contains("Lable \"The hero is unlocked.\"", Run("dump PopupManager"));
		// The third press locks the hero again, so the list shows lockTag once the view closes.
		Run("send " + Detail + " Touched_lockButton", "send " + Detail + " CloseDetailView", "wait 0.5");
		Assert.Contains("lockTag", Run("dump " + Card("Brina")));
		Assert.Contains("leaderTag", Run("dump " + Card("Brina")));
		Assert.DoesNotContain("leaderTag", Run("dump " + Card("Alden")));

		Run("send " + List + "/HeroCardPanel Touched_Back", "wait 0.5");
		// Back in the lobby, the main illustration is built from Brina's card index.
		Assert.Contains("11000002(Clone)", Run("dump SceneRoot/Lobby/MainIllustBase"));
	}

	// Moves the upgrade popup's target level by presses of its arrows.
	void Press(string arrow, int times)
	{
		// Each step is a press followed by a release, moving the target level by one.
		for (int i = 0; i < times; i++)
			Run("send " + Upgrade + " Press" + arrow, "send " + Upgrade + " Release" + arrow);
	}

	static bool Enabled(string path)
	{
		// The path must exist, since GameObject.Find returns null otherwise; a disabled collider
		// means the button takes no touch.
		return GameObject.Find(path).GetComponent<BoxCollider>().enabled;
	}

	[Fact]
	public void TheUpgradePopupReachesTheLevelsTheGoldPaysForTheServerRefusesMoreAndTheHeroLevelsUp()
	{
		// Alden's upgrade popup, for an account holding 1,000 gold.
		Account account = OpenHeroList(a =>
		{
			a.Gold = 1000;
			a.LastAttend = System.DateTime.UtcNow.Date;
		});
		Run("send " + Card("Alden") + " Touched_Enhance");
		Until(Upgrade + "/NeedsGold", 5);
		Run("wait 0.5");
		string popup = Run("dump " + Upgrade);
		Assert.Contains("CurrentLevel \"Lv. 1\"", popup);
		Assert.Contains("NextLevel \"Lv. 2\"", popup);
		Assert.Contains("NeedsGold \"100\"", popup);
		Assert.Contains("CurrentGold \"1000\"", popup);

		// Levels 2 to 6 cost 100 + 200 + 300 + 400 + 500: more than the 1000 gold.
		Press("Increment", 4);
		// Four presses move the target from level 2 to level 6.
		Assert.Contains("NeedsGold \"1500\"", Run("dump " + Upgrade));
		Assert.False(Enabled(Upgrade + "/LevelUpButton"));

		// Pressed all the same, the server refuses: nothing changes.
		Run("send " + Upgrade + " _Touched_LevelUpButton", "wait 1");
		// Sending the touch message directly bypasses the disabled button, so the server's own
		// gold check runs and refuses.
		Assert.Contains("Lable \"An error occurred. Error_NotEnough_Gold(16_1303)\"", Run("dump PopupManager"));
		Assert.Equal(1, account.Cards[Alden].Level);
		Assert.Equal(1000, account.Gold);
		// No level-up animation panel appears after a refusal.
		Assert.Null(GameObject.Find("AnimPanel(Clone)"));
		// Dismisses the error popup before the next step.
		Run("send PopupManager/CommonPopup(Clone) ClickNo", "wait 0.5");

		Press("Decrement", 1);
		// One step back targets level 5: 100 + 200 + 300 + 400 = 1000, exactly the gold held.
		Assert.Contains("NextLevel \"Lv. 5\"", Run("dump " + Upgrade));
		Assert.True(Enabled(Upgrade + "/LevelUpButton"));

		Run("send " + Upgrade + " _Touched_LevelUpButton", "wait 1");
		Assert.Equal(5, account.Cards[Alden].Level);
		// The whole 1000 is spent.
		Assert.Equal(0, account.Gold);
		Assert.NotNull(GameObject.Find("AnimPanel(Clone)"));
		Run("send " + Upgrade + " CloseUpgradePopup", "wait 1");
		Assert.Null(GameObject.Find(Upgrade));
		string card = Run("dump " + Card("Alden"));
		Assert.Contains("Level \"5/30\"", card);
		Assert.Contains("Hp \"529\"", card);
	}

	[Fact]
	public void AnUpgradeFromTheDetailViewShowsTheNewLevelThere()
	{
		OpenHeroList(a =>
		{
			a.Gold = 1000;
			a.LastAttend = System.DateTime.UtcNow.Date;
		});
		Run("send " + Card("Alden") + " Touched_Profile");
		Until(Detail, 5);
		Run("send " + Detail + " Touched_Reinforcement");
		Until(Upgrade + "/NeedsGold", 5);
		// One level-up to the popup's starting target, level 2; then the animation panel is closed
		// to return to the detail view.
		Run("wait 0.5", "send " + Upgrade + " _Touched_LevelUpButton", "wait 1", "send AnimPanel(Clone) CloseUpgrade", "wait 0.5");
		string view = Run("dump " + Detail);
		Assert.Contains("Level \"2\"", view);
		Assert.Contains("HP \"522\"", view);
	}

	// Dara at her class's maximum level, and the stones her evolution takes (2 and 1) less the given shortfall.
	Account OpenHeroListToEvolve(int shortfall, params int[] cards)
	{
		Account account = OpenHeroList(a =>
		{
			// Dara is added at level 40, the maximum her list entry shows as 1/40, so she can
			// evolve.
			a.Cards[Dara] = new OwnedCard { Index = Dara, Level = 40 };
			a.UpgradeStones[14000001] = 2;
			// A shortfall of 1 leaves none of the second stone against the one needed.
			a.UpgradeStones[14000002] = 1 - shortfall;
		}, cards);
		Run("send " + Card("Dara") + " Touched_Evolve");
		Until(Evolution + "/OKButton", 5);
		Run("wait 0.5");
		return account;
	}

	[Fact]
	public void EvolutionSpendsTheStonesAndTheEvolvedCardReplacesTheOldOne()
	{
		Account account = OpenHeroListToEvolve(0);
		string popup = Run("dump " + Evolution);
		Assert.Contains("needsItemCount0 \"Need : 2\"", popup);
		// Needs and holdings are shown per stone kind: two of the first needed, one of the second
		// held.
		Assert.Contains("holdItem1 \"Have : 1\"", popup);
		Assert.True(Enabled(Evolution + "/OKButton"));

		Run("send " + Evolution + " _Touched_OkButton", "wait 1");
		// The old card is removed and the evolved one is added under Fen's index.
		Assert.False(account.Cards.ContainsKey(Dara));
		Assert.True(account.Cards.ContainsKey(Fen));
		Assert.Equal(0, account.UpgradeStones[14000001] + account.UpgradeStones[14000002]);

		// The reveal is skipped to the result, which closes the evolution popup.
		Run("send ScoutAnimPanel(Clone) resultAnimationSkip", "wait 0.5");
		// Skipping lands on the result panel, which names the evolved card.
		Assert.Contains("cardName \"Dara the Bold\"", Run("dump " + List + "/ResultPanel"));
		Assert.Null(GameObject.Find(Evolution));
		Run("send " + List + "/ResultPanel ClosePopup", "wait 1");
		Assert.NotNull(Card("Dara the Bold"));
		Assert.Null(Card("Dara"));
	}

	[Fact]
	public void EvolutionWaitsForTheStonesTheClientCountsAndTheServerHolds()
	{
		Account account = OpenHeroListToEvolve(1);
		Assert.Contains("notEnoughItem1 \"Lack : 1\"", Run("dump " + Evolution));
		Assert.False(Enabled(Evolution + "/OKButton"));

		// Pressed all the same, the server refuses: the popup stays and nothing changes.
		Run("send " + Evolution + " _Touched_OkButton", "wait 1");
		// The server's refusal carries its own error code, and none of the stones are spent.
		Assert.Contains("Lable \"An error occurred. Error_NotEnough_UpgradeStone(22_1300)\"", Run("dump PopupManager"));
		Assert.True(account.Cards.ContainsKey(Dara));
		Assert.Equal(2, account.UpgradeStones[14000001]);
		Assert.NotNull(GameObject.Find(Evolution));
	}

	[Fact]
	public void SoldHeroesLeaveForTheirPriceInGold()
	{
		Account account = OpenHeroList(Dara, Eron, Fen);
		// Gold is read first so that the check below is relative to the starting amount.
		long gold = account.Gold;
		// The first press enters selection mode: the button reads OK and cards get a checkbox,
		// though Alden, the leader, does not.
		Run("send " + Sell + " Touched_SellButton", "wait 0.2");
		Assert.Contains("label \"OK\"", Run("dump " + Sell));
		Assert.Contains("checkBox", Run("dump " + Card("Eron")));
		Assert.DoesNotContain("checkBox", Run("dump " + Card("Alden")));

		// Eron, class 2 at level 1: CardPricePerClass 200 and a tenth of no upgrade gold.
		Run("send " + Card("Eron") + " Touched_Card", "send " + Sell + " Touched_SellButton", "wait 0.2");
		Assert.Contains("AlertMessage \"Sell cards for [200] Gold?\"", Run("dump " + Sell + "/sellPopup"));
		Run("send " + Sell + "/sellPopup Touched_OK", "wait 1");
		Assert.False(account.Cards.ContainsKey(Eron));
		Assert.Equal(gold + 200, account.Gold);
		Assert.Contains("Lable \"You earned 200 Gold.\"", Run("dump PopupManager"));
		Assert.Null(Card("Eron"));
		// Six heroes less Eron leaves five.
		Assert.Contains("HeroCount \"5/100\"", Run("dump " + List));
		Assert.Contains("label \"Sell\"", Run("dump " + Sell));
		Run("send PopupManager/CommonPopup(Clone) ClickNo", "wait 0.2");
		// Dismissing the message leaves no sell popup behind.
		Assert.Null(GameObject.Find(Sell + "/sellPopup"));
	}

	[Fact]
	public void FiveHeroesStayAndTheServerSellsOnlyOwnedHeroes()
	{
		Account account = OpenHeroList(Dara, Eron, Fen);
		// Selecting two of six would leave four, below the five the client requires, so no sale is
		// sent.
		Run("send " + Sell + " Touched_SellButton", "send " + Card("Dara") + " Touched_Card", "send " + Card("Eron") + " Touched_Card");
		Run("send " + Sell + " Touched_SellButton", "wait 0.2");
		Assert.Contains("Lable \"At least five card is required.\"", Run("dump PopupManager"));
		Assert.Equal(6, account.Cards.Count);

		// Eron alone, but the server no longer holds him: the sale fails and the list keeps him.
		Run("send " + Card("Dara") + " Touched_Card", "send " + Sell + " Touched_SellButton", "wait 0.2");
		// Removing Eron under the server's lock makes the server refuse a sale the client still
		// shows as possible.
		lock (Server.Sync)
			account.Cards.Remove(Eron);
		Run("send " + Sell + "/sellPopup Touched_OK", "wait 1");
		Assert.Contains("Lable \"The heroes could not be sold.\"", Run("dump PopupManager"));
		// Neither the account nor the grid changes after the refusal.
		Assert.True(account.Cards.ContainsKey(Dara));
		Assert.NotNull(Card("Eron"));
	}

	[Fact]
	public void AnEvolutionIntoAHeldHeroLeavesFiveThatCannotBeSold()
	{
		// Dara evolves into Dara the Bold, already held and awakened instead: six heroes become five.
		Account account = OpenHeroListToEvolve(0, Eron, Fen);
		Run("send " + Evolution + " _Touched_OkButton", "wait 1", "send ScoutAnimPanel(Clone) resultAnimationSkip", "wait 0.5", "send " + List + "/ResultPanel ClosePopup", "wait 1");
		Assert.Equal(5, account.Cards.Count);

		// Selling Eron would leave four, so the client refuses before the sell popup opens.
		Run("send " + Sell + " Touched_SellButton", "send " + Card("Eron") + " Touched_Card", "send " + Sell + " Touched_SellButton", "wait 0.2");
		Assert.Contains("Lable \"At least five card is required.\"", Run("dump PopupManager"));
		Assert.Null(GameObject.Find(Sell + "/sellPopup"));
	}
}
