/*
 * Checks rune upgrades and sales end to end. Each test sets the account's runes and stones before
 * or after boot, drives the rune list through its filter modes, and compares the popups with the
 * server's Account. Server power is 1000 times the shown value: 5000 shows as 5, and 6000 shows as
 * 6.0.
 */
using System.Linq;
using StandIn.Server;
using Xunit;

public class RuneTests : GameSession
{
	const int FireStone = 14000001;

	void OpenRuneList()
	{
		Run("send SceneRoot/menus Touched_Menu", "wait 0.5", "send SceneRoot/menus/BottomMenuPanel(Clone) RuneListSceneLoad");
		Until("RuneCard(Clone)", 10);
		Run("wait 0.5");
	}

	// The upgrade filter, then the only rune's card.
	void OpenUpgradePopup()
	{
		OpenRuneList();
		// In upgrade mode, touching the only card opens its LevelUpPanel.
		Run("send SceneRoot/RuneManagement/Filter Touched_LevelupButton", "send RuneCard(Clone) Touched_Card");
		Until("LevelUpPanel(Clone)", 5);
		Run("wait 0.5");
	}

	[Fact]
	public void ARuneGainsPowerByTheStonesChosenOnceTheServerHoldsThem()
	{
		// Setup gives five stones so the client shows them. The server's count is then zeroed, so
		// the client still offers the upgrade while the server holds no stones. That is what makes
		// the first attempt fail.
		Account account = BootToLobby(setup: a => a.UpgradeStones[FireStone] = 5);
		lock (Server.Sync)
			account.UpgradeStones[FireStone] = 0;
		OpenUpgradePopup();
		string popup = Run("dump LevelUpPanel(Clone)");
		Assert.Contains("currentPower \"5\"", popup);
		Assert.Contains("ExpectedPower \"6\"", popup);
		Assert.Contains("currentMaterialItemCount \"5\"", popup);

		// The server holds no stones: it refuses and no success plays.
		Run("send LevelUpPanel(Clone) _Touched_LevelUpButton", "wait 1");
		Assert.Contains("Error_NotEnough_UpgradeStone(22_1503)", Run("dump PopupManager"));
		Assert.DoesNotContain("AnimPanel", Run("dump LevelUpPanel(Clone)"));
		lock (Server.Sync)
		{
			Assert.Equal(5000, account.Runes.Values.Single().Power);
			// Restoring the server's stones lets the same request succeed, and one stone is spent,
			// leaving 4 of 5.
			account.UpgradeStones[FireStone] = 5;
		}

		Run("send PopupManager/CommonPopup(Clone) ClickNo", "send LevelUpPanel(Clone) _Touched_LevelUpButton", "wait 1");
		Assert.Contains("AnimPanel", Run("dump LevelUpPanel(Clone)"));
		Assert.Contains("runePower \"Power : 6.0\"", Run("dump SceneRoot/RuneManagement/RuneCardListPanel"));
		lock (Server.Sync)
		{
			Assert.Equal(6000, account.Runes.Values.Single().Power);
			Assert.Equal(4, account.UpgradeStones[FireStone]);
		}
	}

	[Fact]
	public void ARuneChosenInSellModeSellsForItsPreviewedPrice()
	{
		// A second rune, serial 200 at 12000 power, is added. The sale removes the other rune, so
		// only serial 200 is left.
		Account account = BootToLobby(setup: a => a.Runes[200] = new OwnedRune { Serial = 200, Index = 13000002, Power = 12000 });
		long gold = account.Gold;
		OpenRuneList();

		// The first card is the rune of life: class price 100 and 5 gold per 1000 power.
		Run("send SceneRoot/RuneManagement/Filter Touched_SellButton", "send RuneCard(Clone) Touched_Card",
			"send SceneRoot/RuneManagement/Filter/sellConfirmButton ExecuteSellOrder", "wait 0.5");
		// 125 is the class price of 100 plus 5 gold for each 1000 power. For the sold rune that
		// means 5000 power: 100 + 5 × 5.
		Assert.Contains("AlertMessage \"Would you like to sell 1 runes for 125 gold?\"", Run("dump SceneRoot/RuneManagement/SellPopup"));

		Run("send SceneRoot/RuneManagement/SellPopup Touched_OK", "wait 1");
		string screen = Run("dump SceneRoot/RuneManagement");
		Assert.Contains("earnedGoldMessage \"125 has won the gold.\"", screen);
		// The remaining rune count, over the limit of 100.
		Assert.Contains("CardCount \"1/100\"", screen);
		Assert.DoesNotContain("Rune of Life", screen);
		lock (Server.Sync)
		{
			Assert.Equal(gold + 125, account.Gold);
			Assert.Equal(new ulong[] { 200 }, account.Runes.Keys);
		}
	}
}
