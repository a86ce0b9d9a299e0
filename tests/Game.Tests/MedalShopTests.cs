/*
 * Opens the medal shop from the bottom menu and buys three things with medals. A book succeeds, a
 * hero at maximum awakening is refused, and a timed event hero plays the scout animation. Medal
 * counts are checked on screen and on the server account.
 */
using System.Linq;
using System.Text.RegularExpressions;
using StandIn.Server;
using Xunit;

public class MedalShopTests : GameSession
{
	void OpenMedalShop()
	{
		Run("send SceneRoot/menus Touched_Menu", "wait 0.5", "send SceneRoot/menus/BottomMenuPanel(Clone) MedalShopSceneLoad");
		// A filled first event slot marks the shop as loaded.
		Until("SceneRoot/MedalShop/EventCards/Slot1/HeroCard_forMedalShop(Clone)", 10);
		Run("wait 0.5");
	}

	// The purchase check popup for the exchange button at path, then its OK.
	string Buy(string card)
	{
		string check = Run("send " + card + " Touched_ExchangeButton", "wait 0.5", "dump SceneRoot/MedalShop/purchasePopup");
		Run("send SceneRoot/MedalShop/purchasePopup Touched_okButton", "wait 1");
		return check;
	}

	[Fact]
	public void MedalsBuyABookAndATimedEventHeroButNoHeroAtMaximumAwakening()
	{
		Account account = BootToLobby(setup: a =>
		{
			a.Medal = 500;
			a.Cards[11000001].UltimateCount = 3;
		});
		OpenMedalShop();
		string shop = Run("dump SceneRoot/MedalShop");
		Assert.Contains("medalLable \"500\"", shop);
		Assert.Contains("cardName \"Book of Awakening I\"\n        content \"Awakens a class 1 hero.\"\n        price \"30\"", shop);
		Assert.Contains("cardName \"Eron\"", shop);
		// The captured timer text must be non-empty. Every string contains the empty string, so
		// the later check would otherwise fail regardless.
		string clock = Regex.Match(shop, "timeText \"(\\d+:\\d\\d:\\d\\d)\"").Groups[1].Value;
		Assert.NotEqual("", clock);
		Assert.DoesNotContain(clock, Run("wait 1.5", "dump SceneRoot/MedalShop/timer"));

		Assert.Contains("message \"Buy [Book of Awakening I] for [30] Medals?\"", Buy("SceneRoot/MedalShop/Tabs/Tomes/TomeCard_forMedalShop(Clone)"));
		Assert.Contains("toastMessageLabel \"Purchased item.\"", Run("dump PopupManager"));
		Assert.Contains("medalLable \"470\"", Run("dump SceneRoot/MedalShop/MedalBox"));

		// Alden is at his maximum awakening: refused with a toast, nothing sent.
		Run("send SceneRoot/MedalShop/Tabs Touched_Hero", "wait 0.5");
		Buy("SceneRoot/MedalShop/Tabs/Heroes/HeroCard_forMedalShop(Clone)");
		Assert.Contains("toastMessageLabel \"This card is the maximum ultimate.\"", Run("dump PopupManager"));
		lock (Server.Sync)
		{
			// Only the book purchase sent packet 1611; the refused hero sent none and cost
			// nothing.
			Assert.Equal(1, Server.Received.Count(packet => packet.Id == 1611));
			Assert.Equal(470, account.Medal);
		}

		Assert.Contains("message \"Buy [Eron] for [200] Medals?\"", Buy("SceneRoot/MedalShop/EventCards/Slot1/HeroCard_forMedalShop(Clone)"));
		Assert.Contains("Lable \"Purchased item.\"", Run("dump PopupManager/CommonPopup(Clone)"));
		// Closing the result popup starts the scout animation.
		Run("send PopupManager/CommonPopup(Clone) ClickNo", "wait 0.5");
		Assert.StartsWith("ScoutAnimPanel(Clone)", Run("dump SceneRoot/MedalShop/UIRoot/ScoutAnimPanel(Clone)"));
		// 500 - 30 - 200 leaves 270, and the server holds the book and card 11000005.
		Assert.Contains("medalLable \"270\"", Run("dump SceneRoot/MedalShop/MedalBox"));
		lock (Server.Sync)
		{
			Assert.Equal(270, account.Medal);
			Assert.Equal(1, account.UltimateBooks[15000001]);
			Assert.Contains(11000005, account.Cards.Keys);
		}
	}
}
