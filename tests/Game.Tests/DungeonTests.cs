/*
 * Plays the daily dungeon and an event dungeon from their world map markers through a whole
 * battle. It then checks the start and report packets and the rewards on the account. OpenWorldmap
 * gives the account five heroes as party 0, because PlayToTheClear taps exactly five card slots.
 * Each test picks a difficulty on the select popup, plays with PlayToTheClear, and reads packets
 * and the account under Server.Sync.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn.Server;
using Xunit;

// Daily dungeon and event dungeon, from their world map markers to the reported clear.
public class DungeonTests : GameSession
{
	const string Popup = "SceneRoot/Worldmap/worldMapCenter/CharacterSelectPopup_eventDungeon(Clone)";
	const string Stage = "SceneRoot/Stage/MessageRoot";
	const string Result = Stage + "/UI/Result/ClearPopup(Clone)";

	// Boots with a party of five heroes and opens the world map.
	Account OpenWorldmap()
	{
		Account account = BootToLobby(setup: a =>
		{
			a.Cards[11000004] = new OwnedCard { Index = 11000004 };
			a.Cards[11000005] = new OwnedCard { Index = 11000005 };
			a.PartyList[0] = new List<int> { 11000001, 11000002, 11000003, 11000004, 11000005 };
		});
		Run("send SceneRoot/menus Touched_Quest");
		Until("SceneRoot/Worldmap/WorldMapFrame/WorldMap/DailyDungeon", 10);
		return account;
	}

	// From the select popup: the dungeon's battle, its heroes summoned, to the clear popup.
	string PlayToTheClear()
	{
		// The battle is waited on until the first enemy 12000101_W1G1N1 appears. Then slots 0 to
		// 4, the five party heroes, are tapped once each, and the clear popup is waited on for up
		// to 20.
		Run("send " + Popup + " goStage");
		Until(Stage + "/Characters/12000101_W1G1N1", 30);
		for (int slot = 0; slot < 5; slot++)
			Run("send " + Stage + "/UI/CardSlots/Slot" + slot + " ClickCard");
		Until(Result + "/ClearPopup", 20);
		return Run("dump " + Result);
	}

	/// <summary>
	/// Counts packets of one id at the game server, under the lock the handlers append under.
	/// </summary>
	int Sent(int id)
	{
		lock (Server.Sync)
			return Server.Received.Count(p => p.Id == id);
	}

	[Fact]
	public void TodaysDailyDungeonIsPlayedToItsReportedClearButADifficultyWithoutAStageIsRefused()
	{
		Account account = OpenWorldmap();
		long gold = account.Gold;
		Run("send SceneRoot/Worldmap/WorldMapFrame/WorldMap/DailyDungeon Touched_Stage");
		Until(Popup, 5);
		string popup = Run("dump " + Popup);
		Assert.Contains("stageTitle \"Daily Dungeon\"", popup);
		Assert.Contains("easyBPLabel \"AP.2\"", popup);
		Assert.Contains("hardBPLabel \"AP.0\"", popup);
		// Hard has no stage today: its start is refused.
		Run("send " + Popup + " HardButtonTouched", "send " + Popup + " goStage", "wait 2");
		// No 1800 was sent and the popup is still open, so the empty Hard difficulty is refused
		// before any request.
		Assert.Equal(0, Sent(1800));
		Assert.Contains("CharacterSelectPopup_eventDungeon(Clone)", Run("dump SceneRoot/Worldmap/worldMapCenter"));

		Run("send " + Popup + " EasyButtonTouched", "wait 0.5");
		string clear = PlayToTheClear();
		// Easy pays 60 gold and 10 exp. The account's gold must rise by the same 60, with exactly
		// one 1800 start and one 1801 report, and Playing must be cleared after the report.
		Assert.Contains("count \"x60\"", clear);
		Assert.Contains("expLabel \"10\"", clear);
		lock (Server.Sync)
		{
			Assert.Equal(1, Server.Received.Count(p => p.Id == 1800));
			Assert.Equal(1, Server.Received.Count(p => p.Id == 1801));
			Assert.Equal(gold + 60, account.Gold);
			Assert.Equal(29, account.Bp);
			Assert.Equal(1, account.UpgradeStones[14000002]);
			Assert.Null(account.Playing);
		}

		Run("send " + Result + "/ClearPopup Complete", "send " + Result + "/ClearPopup LoadAnotherScene");
		Until("SceneRoot/Worldmap/WorldMapFrame/WorldMap/DailyDungeon", 10);
	}

	[Fact]
	public void AnEventDungeonIsPlayedToItsReportedClearWithItsFirstClearBonus()
	{
		Account account = OpenWorldmap();
		long gold = account.Gold;
		int medal = account.Medal, diamond = account.Diamond;
		Run("click SceneRoot/Worldmap/WorldMapFrame/WorldMap/1_Local");
		Until("SceneRoot/Worldmap/WorldMapFrame/ProvinceMap_1(Clone)/EventDungeon", 5);
		Run("wait 0.5", "send SceneRoot/Worldmap/WorldMapFrame/ProvinceMap_1(Clone)/EventDungeon Touched_Stage");
		Until(Popup, 5);
		string popup = Run("dump " + Popup);
		Assert.Contains("stageTitle \"Special Event\"", popup);
		Assert.Contains("extremeBPLabel \"AP.8\"", popup);
		// Normal is sent as Difficulty 2 in the 1900 start body, as asserted below.
		Run("send " + Popup + " NormalButtonTouched");

		string clear = PlayToTheClear();
		Assert.Contains("Dara the Bold", Run("dump " + Stage + "/Characters"));
		// The event clear pays 630 gold. The first clear also adds 10 Medal and 5 Diamond, and the
		// client's UserData copies must match the server.
		Assert.Contains("count \"x630\"", clear);
		lock (Server.Sync)
		{
			Assert.Equal(1, Server.Received.Count(p => p.Id == 1904));
			Assert.Contains("\"Difficulty\":2", Server.Received.Single(p => p.Id == 1900).Body);
			Assert.Equal(1, Server.Received.Count(p => p.Id == 1901));
			Assert.Equal(gold + 630, account.Gold);
			Assert.Equal(medal + 10, account.Medal);
			Assert.Equal(diamond + 5, account.Diamond);
			Assert.Equal(account.Diamond, UserManager.Instance.UserData.Diamond);
			Assert.Equal(account.Medal, UserManager.Instance.UserData.Medal);
			Assert.Equal(4, account.EventCleared[1]);
			Assert.Null(account.Playing);
		}
	}
}
