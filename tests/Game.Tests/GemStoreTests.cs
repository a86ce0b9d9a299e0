/*
 * Buys gems in the gem store, first with payment failing and then succeeding, and follows the gem
 * count on screen and on the account. StandIn.Activity.PurchasePays decides whether a purchase is
 * paid. While it is false, a purchase leaves the account and the screen unchanged, and the first
 * purchase of an item shows the FirstBonusPopup.
 */
using System;
using StandIn.Server;
using Xunit;

public class GemStoreTests : GameSession
{
	const string Items = "SceneRoot/GemStore/storePanel/ScrollView/GemStoreItemPrefab(Clone)";

	void OpenGemStore()
	{
		Run("send SceneRoot/menus Touched_Menu", "wait 0.5", "send SceneRoot/menus/BottomMenuPanel(Clone) GemShop");
		Until(Items, 10);
		Run("wait 0.5");
	}

	[Fact]
	public void AnUnpaidPurchaseChangesNothingAndAPaidOneAddsTheGemsAndTheBuyCount()
	{
		Account account = BootToLobby();
		OpenGemStore();
		string store = Run("dump SceneRoot/GemStore");
		Assert.Contains("itemNormalCount \"60\"\n        itemPrice \"0.99 USD\"", store);
		Assert.Contains("itemNormalCount \"320\"\n        itemPrice \"4.99 USD\"", store);
		Assert.Contains("GemText \"100\"", store);

		Run("click " + Items, "wait 0.5");
		Assert.StartsWith("FirstBonusPopup", Run("dump SceneRoot/GemStore/storePanel/FirstBonusPopup"));
		Run("send SceneRoot/GemStore/storePanel Touched_Purchase", "wait 1");

		// With PurchasePays still false no popup appears at all, so the PopupManager dump is its
		// own name alone.
		Assert.Equal("PopupManager\n", Run("dump PopupManager"));
		Assert.Contains("GemText \"100\"", Run("dump SceneRoot/GemStore/DiamondContainer"));
		lock (Server.Sync)
		{
			Assert.Equal(100, account.Diamond);
			Assert.Equal(0, account.BuyCount);
		}

		// From here purchases are paid. 100 + 60 = 160, a second 60 gives 220, and the Rewards
		// Card's 320 gives 540.
		StandIn.Activity.PurchasePays = true;
		Run("click " + Items, "wait 0.5", "send SceneRoot/GemStore/storePanel Touched_Purchase", "wait 1");
		Assert.Contains("Lable \"Purchased\nYou bought 60 Gems\"", Run("dump PopupManager"));
		Assert.Contains("GemText \"160\"", Run("dump SceneRoot/GemStore/DiamondContainer"));
		Run("send PopupManager/CommonPopup(Clone) ClickNo", "wait 0.5");

		// Bought before: no bonus popup this time.
		Run("click " + Items, "wait 1");
		Assert.StartsWith("no object", Run("dump SceneRoot/GemStore/storePanel/FirstBonusPopup"));
		Assert.Contains("GemText \"220\"", Run("dump SceneRoot/GemStore/DiamondContainer"));
		Run("send PopupManager/CommonPopup(Clone) ClickNo", "wait 0.5");

		// #4 selects the fourth item of that name, the 4.99 USD item with 320 gems, sold as the
		// Rewards Card.
		Run("click " + Items + "#4", "wait 0.5");
		Assert.Contains("Lable \"Buy a Rewards Card and get 320 Gems!", Run("dump PopupManager"));
		Run("send PopupManager/CommonPopup(Clone) ClickYes", "wait 1");
		Assert.Contains("Lable \"Rewards Card\nPurchased.\"", Run("dump PopupManager"));
		Assert.Contains("GemText \"540\"", Run("dump SceneRoot/GemStore/DiamondContainer"));
		lock (Server.Sync)
		{
			Assert.Equal(540, account.Diamond);
			Assert.Equal(2, account.BuyCount);
			// Buying the Rewards Card sets ExpireMc more than 29 days ahead.
			Assert.True(account.ExpireMc > DateTime.UtcNow.AddDays(29));
		}
	}
}
