/*
 * These tests boot to the lobby with an account prepared on the server, then go through the quest
 * menu, the first province and a stage marker to the stage select popup. From there they check the
 * popup's labels and what sweeps and AP refills change on the server-side Account. Sent counts the
 * packets the server received with a given id, so a refused action can be shown to have sent
 * nothing.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn.Server;
using Xunit;

// World map and stage select, stage sweep, AP refill with gems.
public class WorldmapTests : GameSession
{
	const string Map = "SceneRoot/Worldmap";
	const string Province = Map + "/WorldMapFrame/ProvinceMap_1(Clone)";
	const string Popup = Map + "/worldMapCenter/CharacterSelectPopup(Clone)";

	// Boots with stage 1-1-1 cleared on Easy and opens the select popup of the stage marker given.
	Account OpenStage(int marker, System.Action<Account> prepare = null)
	{
		Account account = BootToLobby(setup: a =>
		{
			// The nested keys 1, 1 and 1 hold 2. prepare runs afterwards, so a test can override
			// any field set here.
			a.ClearedStages[1] = new SortedDictionary<int, SortedDictionary<int, int>> { { 1, new SortedDictionary<int, int> { { 1, 2 } } } };
			if (prepare != null)
				prepare(a);
		});
		Run("send SceneRoot/menus Touched_Quest");
		Until(Map + "/WorldMapFrame/WorldMap/1_Local", 10);
		Run("click " + Map + "/WorldMapFrame/WorldMap/1_Local");
		Until(Province, 5);
		Run("send " + Province + "/Stage" + marker + " Touched_Stage");
		Until(Popup, 5);
		// A short pause after the popup appears, before it is dumped or sent to.
		Run("wait 0.5");
		return account;
	}

	/// <summary>
	/// Counts every matching packet received during the session; the tests assert 0 to show a
	/// refusal happened before any request.
	/// </summary>
	int Sent(int id)
	{
		lock (Server.Sync)
			return Server.Received.Count(p => p.Id == id);
	}

	[Fact]
	public void TheWorldMapShowsTheClearedStagesAndTheSelectPopupTheStageData()
	{
		OpenStage(0);
		string province = Run("dump " + Province);
		Assert.Contains("Star0", province);
		Assert.DoesNotContain("Star1", province);
		Assert.Contains("marker", Run("dump " + Province + "/Stage1"));

		string popup = Run("dump " + Popup);
		Assert.Contains("StageNameTitle \"Meadow Path\"", popup);
		Assert.Contains("easyBp \"AP.3\"", popup);
		Assert.Contains("hardBp \"AP.9\"", popup);
		Assert.Contains("EasyClearTag", popup);
		Assert.DoesNotContain("NormalClearTag", popup);
		// Easy shows 120%; after switching to Normal the same label reads 100%.
		Assert.Contains("slashLabel \"120%\"", popup);
		Assert.Contains("PartyBonusMP \"130\"", popup);

		Run("send " + Popup + " NormalButtonTouched");
		Assert.Contains("slashLabel \"100%\"", Run("dump " + Popup));
		Run("send " + Popup + " Touched_rewardList", "wait 0.5");
		string rewards = Run("dump " + Popup + "/RewardPageFrame(Clone)");
		Assert.Contains("rewardCardPage0", rewards);
		Assert.Contains("rewardRunePage0", rewards);
		Assert.Contains("rewardUpgradePage0", rewards);
	}

	[Fact]
	public void ASweepOfAClearedDifficultyShowsAndKeepsItsRewards()
	{
		Account account = OpenStage(0);
		// Snapshots taken before the sweep, so the asserts below check differences rather than
		// absolute amounts.
		long gold = account.Gold;
		int monsters = account.Monsters.Count, runes = account.Runes.Count;
		// Normal was never cleared: no sweep.
		Run("send " + Popup + " NormalButtonTouched", "send " + Popup + " SweepTouched", "wait 0.5");
		Assert.Contains("Need to complete this Stage once before Sweep is unlocked.", Run("dump PopupManager"));
		Assert.Equal(0, Sent(1704));

		// The refusal popup is dismissed, then the test switches to Easy, the difficulty cleared
		// in setup, and sweeps.
		Run("send PopupManager/CommonPopup(Clone) ClickNo", "send " + Popup + " EasyButtonTouched", "wait 0.5", "send " + Popup + " SweepTouched");
		Until(Map + "/WorldmapScene/ClearPopupParent/ClearPopup(Clone)", 5);

		string popup = Run("dump " + Map + "/WorldmapScene/ClearPopupParent/ClearPopup(Clone)");
		Assert.Contains("expLabel \"20\"", popup);
		Assert.Contains("count \"x110\"", popup);
		// The Bp shown here must match the server's account.Bp of 29.
		Assert.Contains("BpLabel \"29/32\"", Run("dump " + Map + "/FeverPanel"));
		lock (Server.Sync)
		{
			// The server-side totals must match the popup: x110 gold and 20 exp, with one new
			// monster, one new rune and one upgrade stone of id 14000001.
			Assert.Equal(gold + 110, account.Gold);
			Assert.Equal(20, account.Exp);
			Assert.Equal(29, account.Bp);
			Assert.Equal(monsters + 1, account.Monsters.Count);
			Assert.Equal(runes + 1, account.Runes.Count);
			Assert.Equal(1, account.UpgradeStones[14000001]);
		}
	}

	[Fact]
	public void TooLittleApAsksToRefillItWithGems()
	{
		// Bp 1 is too little for the stage, so goStage offers a refill for 10 gems.
		Account account = OpenStage(0, a => a.Bp = 1);
		Run("send " + Popup + " goStage", "wait 0.5");
		Assert.Contains("Not enough action points. Restore them with 10 Gems?", Run("dump PopupManager"));
		Run("send PopupManager/CommonPopup(Clone) ClickYes");
		Until("PopupManager/CommonPopup(Clone)/PopupOK", 5);
		Assert.Contains("Action point has been recovered.", Run("dump PopupManager"));
		Assert.Contains("BpLabel \"30/30\"", Run("dump " + Map + "/FeverPanel"));
		lock (Server.Sync)
		{
			// After the refill, Diamond stands at 90 and Bp at 30, agreeing with the 30/30 label.
			Assert.Equal(90, account.Diamond);
			Assert.Equal(30, account.Bp);
		}
	}

	[Fact]
	public void TooFewGemsLeadToTheGemStoreAndACostAboveMaxApIsRefused()
	{
		// Marker 1 is used here, and Diamond 5 is below the 10 gems a refill asks, so the gem
		// store is offered.
		OpenStage(1, a => { a.Bp = 1; a.Diamond = 5; });
		Run("send " + Popup + " goStage", "wait 0.5");
		Assert.Contains("Not enough Gems to restore action points. Go to the Gem Store?", Run("dump PopupManager"));
		Run("send PopupManager/CommonPopup(Clone) ClickNo", "wait 0.5");

		// Hard on this stage costs more than the maximum AP, so goStage is refused on the client
		// and no packet 1630 reaches the server.
		Run("send " + Popup + " HardButtonTouched", "send " + Popup + " goStage", "wait 0.5");
		Assert.Contains("This stage needs more action points than your maximum.", Run("dump PopupManager"));
		Assert.Equal(0, Sent(1630));
	}
}
