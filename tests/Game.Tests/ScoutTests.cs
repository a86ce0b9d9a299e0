/*
 * Covers hero scouting with gems and with gold, and the checks that stop a scout when the roster
 * is too full. OpenScout waits for the scout panel's tabs. Confirm presses the confirm popup,
 * skips the draw animation and returns the result panel's dump. Server currency is changed between
 * tries, so a refused request can be shown to leave the account unchanged before the same request
 * is repeated and succeeds.
 */
using System.Linq;
using StandIn.Server;
using Xunit;

public class ScoutTests : GameSession
{
	const string Panel = "SceneRoot/ScoutScene/ScoutPanel";

	void OpenScout()
	{
		Run("send SceneRoot/menus Touched_Scout");
		Until(Panel + "/Tabs", 10);
		Run("wait 0.5");
	}

	// Confirms the draw the confirm popup offers, skips the card-drop animation and returns the result panel.
	string Confirm()
	{
		Run("send " + Panel + "/RouletteConfirmPopup Touched_ConfirmButton");
		Until("ScoutAnimPanel(Clone)", 5);
		Run("wait 0.5", "send ScoutAnimPanel(Clone) resultAnimationSkip", "wait 1");
		return Run("dump SceneRoot/ScoutScene/ScoutResultPanel");
	}

	// More heroes in the roster, as the game adds them, from copies of the first hero's table row.
	static void FillRoster(int count)
	{
		// The loop starts from the client's current card count, so a second call with a larger
		// count only adds the difference. If the roster is already at count, nothing is added.
		// Each copy of row 11000001 gets a new index counting up from 19000000, and it is added to
		// both the card table and the client's UserManager.
		var table = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.Card);
		for (int i = UserManager.Instance.GetCardList().Count; i < count; i++)
		{
			CardData row = ((CardData)table[11000001]).Copy();
			row.Index = 19000000 + i;
			table[row.Index] = row;
			UserManager.Instance.AddCardData(row.Index, 1, 0);
		}
	}

	[Fact]
	public void OneGemScoutAddsANewHeroAndTakesItsPriceOnceTheServerFindsItPaid()
	{
		Account account = BootToLobby();
		// The client booted with the server's earlier 100 gems, but the server now holds only 10.
		// So the client allows a spin that the server will refuse.
		lock (Server.Sync)
			account.Diamond = 10;
		OpenScout();
		string menu = Run("dump SceneRoot/ScoutScene");
		Assert.Contains("diaPriceLabel1 \"50 Gems\"", menu);
		Assert.Contains("goldPriceLabel10 \"9000 Gold\"", menu);
		Assert.Contains("diamondLabel \"100\"", menu);

		string pool = Run("send " + Panel + "/Tabs Touched_ScoutCardListButton " + Panel + "/Tabs/0List", "wait 0.5", "dump SceneRoot/ScoutScene/ScoutCardListPanel(Clone)");
		Assert.Contains("cardName \"Dara\"", pool);
		Assert.Contains("cardName \"Eron\"", pool);
		Run("send SceneRoot/ScoutScene/ScoutCardListPanel(Clone) Touched_BackButton", "wait 0.5");

		// The server finds 10 gems: it refuses and nothing changes.
		Run("send " + Panel + " Spin1", "wait 0.5", "send " + Panel + "/RouletteConfirmPopup Touched_ConfirmButton", "wait 1");
		Assert.Contains("Error_NotEnough_Diamond(17_1600)", Run("dump PopupManager"));
		Assert.StartsWith("no object", Run("dump ScoutAnimPanel(Clone)"));
		lock (Server.Sync)
		{
			Assert.Equal(10, account.Diamond);
			// The three cards are the account's starting heroes, untouched by the refused draw.
			Assert.Equal(3, account.Cards.Count);
			account.Diamond = 100;
		}
		Run("send PopupManager/CommonPopup(Clone) ClickNo", "wait 0.5");

		Assert.Contains("message \"Spend 50 Gems hire?\"", Run("send " + Panel + " Spin1", "wait 0.5", "dump " + Panel + "/RouletteConfirmPopup"));
		string result = Confirm();
		int hero;
		lock (Server.Sync)
		{
			// The draw must add exactly one of the two heroes listed in the pool. Single fails if
			// neither or both were added.
			hero = account.Cards.Keys.Single(index => index == 11000004 || index == 11000005);
			Assert.Equal(50, account.Diamond);
			Assert.Equal(5, account.Medal);
		}
		Assert.Contains("popup1", result);
		Assert.Contains("cardName \"" + (hero == 11000004 ? "Dara" : "Eron") + "\"", result);
		Assert.Contains("diamondLabel \"50\"", Run("send SceneRoot/ScoutScene/ScoutResultPanel ClosePopup", "wait 1", "dump SceneRoot/ScoutScene/diamondContainer"));
	}

	[Fact]
	public void TenGoldScoutsListNewAndAwakenedHeroes()
	{
		// Gold exactly the ten-card price (9000) buys the ten-card row, not a smaller one.
		Account account = BootToLobby(setup: a => a.Gold = 9000);
		long gold = account.Gold;
		OpenScout();
		Run("send " + Panel + "/Tabs ChangeActiveTab " + Panel + "/Tabs/gold", "send " + Panel + " Spin10", "wait 0.5");
		Assert.Contains("message \"Spend 10000 Gold to hire?\"", Run("dump " + Panel + "/RouletteConfirmPopup"));

		string result = Confirm();
		Assert.Contains("popup2", result);
		lock (Server.Sync)
		{
			// Gold landing exactly on zero from 9000 shows that the whole 9000 was charged.
			Assert.Equal(0, account.Gold);
			// The draw is seeded: Dara is new, Alden and Brina owned before are awakened.
			Assert.Equal(3, account.Cards[11000004].UltimateCount);
			Assert.Equal(3, account.Cards[11000001].UltimateCount);
			Assert.Equal(1, account.Cards[11000002].UltimateCount);
		}
		// Matches consecutive dump lines with their indentation, so the mark, the art and the name
		// must be adjacent children of one result slot.
		Assert.Contains("newMark\n        arrow\n        cardIllust\n        cardAttribute\n        cardName \"Dara\"", result);
		Assert.Contains("upMark\n        arrow\n        cardIllust\n        cardAttribute\n        cardName \"Alden\"\n        upgrade \"0\"\n        nextUpgrade \"3\"", result);
		Assert.Contains("upMark\n        arrow\n        cardIllust\n        cardAttribute\n        cardName \"Brina\"\n        upgrade \"0\"\n        nextUpgrade \"1\"", result);
		Assert.Contains("goldLabel \"" + (gold - 9000) + "\"", Run("send SceneRoot/ScoutScene/ScoutResultPanel ClosePopup", "wait 1", "dump SceneRoot/ScoutScene/diamondContainer"));
	}

	[Fact]
	public void AFullRosterScoutsNothing()
	{
		BootToLobby();
		OpenScout();
		// Three starting heroes filled up to 91 leave 9 of 100 places, one short of a ten-card
		// draw.
		FillRoster(91);
		Run("send " + Panel + " Spin10", "wait 0.5");
		Assert.Contains("Lable \"At least 10 vacancy is required.\"", Run("dump PopupManager"));
		Run("send PopupManager/CommonPopup(Clone) ClickNo", "wait 0.5");

		// At 100 cards even a single draw is refused, and the confirm popup is never opened.
		FillRoster(100);
		Run("send " + Panel + " Spin1", "wait 0.5");
		Assert.Contains("Lable \"Card list is full.\"", Run("dump PopupManager"));
		Assert.StartsWith("no object", Run("dump " + Panel + "/RouletteConfirmPopup"));
		lock (Server.Sync)
			Assert.DoesNotContain(Server.Received, packet => packet.Id == 1600);
	}
}
