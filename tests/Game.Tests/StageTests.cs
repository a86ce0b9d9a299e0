/*
 * Plays stages through the world map and checks what the client reports to the server. StartStage
 * boots with five heroes in the first party, opens a stage marker's select popup and starts it.
 * UntilTheWaveStarts and UntilSent then poll until the battle has begun or a packet count is
 * reached. Across these tests, 1700 is counted at a start, 1701 at a clear, 1702 when a failed or
 * abandoned stage is left, and 1703 for a paid continue, all read from Server.Received under
 * Server.Sync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn.Server;
using Xunit;

// A normal stage played from the select popup to a clear, a fail, a continue and a give-up.
public class StageTests : GameSession
{
	const string Popup = "SceneRoot/Worldmap/worldMapCenter/CharacterSelectPopup(Clone)";
	const string Stage = "SceneRoot/Stage/MessageRoot";
	const string Result = Stage + "/UI/Result/ClearPopup(Clone)";

	// Boots with a party of five heroes, opens the select popup of the stage marker given and starts
	// it; stage 1-1-1 holds a weak goblin, 1-1-2 an ogre no hero outlives.
	Account StartStage(int marker, Action<Account> prepare = null, bool stageTutorialSeen = true)
	{
		Account account = BootToLobby(setup: a =>
		{
			// The two extra heroes complete the five-hero party a stage requires.
			a.Cards[11000004] = new OwnedCard { Index = 11000004 };
			a.Cards[11000005] = new OwnedCard { Index = 11000005 };
			a.PartyList[0] = new List<int> { 11000001, 11000002, 11000003, 11000004, 11000005 };
			// Marker 1 opens 1-1-2, so 1-1-1 is recorded as cleared first. The stored 2 is the
			// value a clear records, as the first test checks.
			if (marker == 1)
				a.ClearedStages[1] = new SortedDictionary<int, SortedDictionary<int, int>> { { 1, new SortedDictionary<int, int> { { 1, 2 } } } };
			if (prepare != null)
				prepare(a);
		});
		// Setting the sub-tutorial's key to 0 makes the game run it again. Otherwise the prefs are
		// left as booted.
		if (!stageTutorialSeen)
			UnityEngine.PlayerPrefs.SetInt(TutorialManager.Index.Tutorial_Sub_4_2.ToString(), 0);
		// The story before 1-1-2 seen.
		UnityEngine.PlayerPrefs.SetInt(StringConst.CurrentQuest + 2, 1);
		Run("send SceneRoot/menus Touched_Quest");
		Until("SceneRoot/Worldmap/WorldMapFrame/WorldMap/1_Local", 10);
		Run("click SceneRoot/Worldmap/WorldMapFrame/WorldMap/1_Local");
		// Markers count from 0: Stage0 is 1-1-1, and Stage1 is 1-1-2.
		Until("SceneRoot/Worldmap/WorldMapFrame/ProvinceMap_1(Clone)/Stage" + marker, 5);
		Run("send SceneRoot/Worldmap/WorldMapFrame/ProvinceMap_1(Clone)/Stage" + marker + " Touched_Stage");
		Until(Popup, 5);
		Run("wait 0.5", "send " + Popup + " goStage");
		return account;
	}

	// Runs frames until the wave's monster walks in.
	void UntilTheWaveStarts(string monster)
	{
		Until(Stage + "/Characters/" + monster + "_W1G1N1", 20);
	}

	// Runs frames until the server stand-in has received the packet as often as given.
	void UntilSent(int id, int count)
	{
		// Waits in 0.2 s steps and fails once 5 s of waits pass without reaching the count.
		for (float waited = 0; Sent(id) < count; waited += 0.2f)
		{
			Assert.True(waited < 5, "packet " + id + " not sent");
			Run("wait 0.2");
		}
	}

	int Sent(int id)
	{
		lock (Server.Sync)
			return Server.Received.Count(p => p.Id == id);
	}

	[Fact]
	public void AClearedStageIsReportedAndItsRewardsKept()
	{
		Account account = StartStage(0);
		long gold = account.Gold;
		int monsters = account.Monsters.Count, runes = account.Runes.Count;
		UntilTheWaveStarts("12000101");
		// Every slot's card is used once, and against the wave in 1-1-1 this is enough to reach
		// the clear popup.
		for (int slot = 0; slot < 5; slot++)
			Run("send " + Stage + "/UI/CardSlots/Slot" + slot + " ClickCard");
		Until(Result + "/ClearPopup", 20);

		string popup = Run("dump " + Result);
		Assert.Contains("count \"x110\"", popup);
		Assert.Contains("expLabel \"20\"", popup);
		Assert.Contains("Percent0 \"0%\"", popup);
		lock (Server.Sync)
		{
			// The clear is reported exactly once. The server then applies the gold, the exp and
			// the level rise, adds one monster and one rune, and clears Playing.
			Assert.Equal(1, Server.Received.Count(p => p.Id == 1701));
			Assert.Equal(gold + 110, account.Gold);
			Assert.Equal(20, account.Exp);
			Assert.Equal(3, account.Level);
			Assert.Equal(29, account.Bp);
			Assert.Equal(2, account.ClearedStages[1][1][1]);
			Assert.Equal(monsters + 1, account.Monsters.Count);
			Assert.Equal(runes + 1, account.Runes.Count);
			Assert.Null(account.Playing);
		}

		Run("send " + Result + "/ClearPopup Complete", "send " + Result + "/ClearPopup LoadAnotherScene");
		Until("SceneRoot/Worldmap/WorldMapFrame/ProvinceMap_1(Clone)/Stage0/starContainer/Star0", 10);
		// Drops still flying went with the stage's pool.
		Assert.DoesNotContain(StandIn.Host.Roots, root => root.GetComponent<DropAnimation>() != null);
		// The level-up raised AP with its maximum: the lobby, counting AP back from the start's countdown, shows the server's.
		Run("send SceneRoot/menus Touched_Home");
		Until("SceneRoot/Lobby", 10);
		Assert.Contains("BattlePointLabel \"29/32\"", Run("wait 1", "dump SceneRoot/Lobby"));
	}

	// The first play of 1-1-1 runs under its sub-tutorial's wave manager; its clear is reported all the same.
	[Fact]
	public void TheFirstStageUnderItsSubTutorialIsReportedWhenCleared()
	{
		Account account = StartStage(0, stageTutorialSeen: false);
		UntilTheWaveStarts("12000101");
		string overlay = "SceneRoot/TutorialDialogue(Clone)";
		Until(overlay, 10);
		// Clicks the overlay's collider every 0.5 s until the overlay is gone, and fails after 20
		// s of waits.
		for (float waited = 0; UnityEngine.GameObject.Find(overlay) != null; waited += 0.5f)
		{
			Assert.True(waited < 20, "the sub-tutorial does not end");
			Run("click " + overlay + "/DefaultCollider", "wait 0.5");
		}
		for (int slot = 0; slot < 5; slot++)
			Run("send " + Stage + "/UI/CardSlots/Slot" + slot + " ClickCard");
		Until(Result + "/ClearPopup", 30);
		UntilSent(1701, 1);
		lock (Server.Sync)
			Assert.Equal(2, account.ClearedStages[1][1][1]);
	}

	[Fact]
	public void ALostStageContinuesForGemsAndIsReportedWhenLeft()
	{
		// Five gems pay for exactly one continue, the amount the failure message states.
		Account account = StartStage(1, a => a.Diamond = 5);
		Until(Result + "/FailedPopup", 30);
		Assert.Contains("failedMessage \"You can start again from the time failed to Continue. 5 gem is used.\"", Run("dump " + Result));

		Run("send " + Result + "/FailedPopup Continue", "wait 0.5");
		Assert.Contains("Continue from where you failed?", Run("dump PopupManager"));
		Run("send PopupManager/CommonPopup(Clone) ClickYes");
		// Waits for the continue request before checking that the popup is gone and the gems are
		// spent.
		UntilSent(1703, 1);
		Run("wait 1");
		Assert.DoesNotContain("FailedPopup", Run("dump " + Stage + "/UI/Result"));
		lock (Server.Sync)
			Assert.Equal(0, account.Diamond);

		Until(Result + "/FailedPopup", 30);
		Run("send " + Result + "/FailedPopup Continue", "wait 0.5");
		// With no gems left, the client refuses on its own, and no second 1703 is sent.
		Assert.Contains("not enough Diamond", Run("dump PopupManager"));
		Assert.Equal(1, Sent(1703));

		Run("send " + Result + "/FailedPopup Complete", "send " + Result + "/FailedPopup LoadAnotherScene");
		Until("SceneRoot/Worldmap/WorldMapFrame/ProvinceMap_1(Clone)", 10);
		// Leaving reports the fail. The play is closed, and 1-1-2 stays uncleared.
		UntilSent(1702, 1);
		lock (Server.Sync)
		{
			Assert.Null(account.Playing);
			Assert.Equal(27, account.Bp);
			Assert.False(account.ClearedStages[1][1].ContainsKey(2));
		}
	}

	[Fact]
	public void GivingUpFromThePauseEndsTheStageAsAFail()
	{
		Account account = StartStage(1);
		UntilTheWaveStarts("12000102");
		Run("wait 1", "send " + Stage + "/UI/Top/Pause Pause");
		Until(Stage + "/UI/StagePopupPanel(Clone)", 5);
		Run("send " + Stage + "/UI/StagePopupPanel(Clone) GiveUp", "send PopupManager/CommonPopup(Clone) ClickYes");
		Until("SceneRoot/Worldmap/WorldMapFrame/ProvinceMap_1(Clone)", 10);
		UntilSent(1702, 1);
		lock (Server.Sync)
			Assert.Null(account.Playing);
	}

	// The start asks the player's chat room for support; Brin answers (3400) and joins the battle under his name.
	[Fact]
	public void AStageStartAsksTheChatRoomForSupportAndTheSupporterJoinsTheBattle()
	{
		using (OtherPlayer other = new OtherPlayer("Brin", 11000001))
		{
			Account account = StartStage(0);
			UntilTheWaveStarts("12000101");
			// The push the other player receives carries message id 200 and the stage index that
			// the answer must repeat.
			Newtonsoft.Json.Linq.JObject request = other.ChatPush();
			Assert.Equal(200, (int)request["MsgId"]);
			Assert.Equal(101011, (int)request["Data"]["StageIndex"]);

			// The answer must come back with Result 0. After that, the supporter's character
			// appears under his name with a SupportCharacter component.
			Assert.Equal(0, (int)other.Game(3400, new { TargetUserId = account.UserId, StageIndex = 101011 })["Result"]);
			Until(Stage + "/Characters/Brin", 5);
			Assert.NotNull(UnityEngine.GameObject.Find(Stage + "/Characters/Brin").GetComponent<SupportCharacter>());
		}
	}

	[Fact]
	public void FewerThanFiveHeroesCannotEnterAStage()
	{
		// Booted without the extra heroes, the party is short of five, so the refusal comes before
		// any start is sent.
		Account account = BootToLobby();
		Run("send SceneRoot/menus Touched_Quest");
		Until("SceneRoot/Worldmap/WorldMapFrame/WorldMap/1_Local", 10);
		Run("click SceneRoot/Worldmap/WorldMapFrame/WorldMap/1_Local");
		Until("SceneRoot/Worldmap/WorldMapFrame/ProvinceMap_1(Clone)/Stage0", 5);
		Run("send SceneRoot/Worldmap/WorldMapFrame/ProvinceMap_1(Clone)/Stage0 Touched_Stage");
		Until(Popup, 5);
		Run("send " + Popup + " goStage", "wait 0.5");
		Assert.Contains("You need at least 5 heroes to enter a stage.", Run("dump PopupManager"));
		Assert.Equal(0, Sent(1700));
	}
}
