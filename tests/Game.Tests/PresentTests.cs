/*
 * Drives the present box and the notify buttons beside it. It covers receiving one gift, receiving
 * all with progress and a summary, refusals for a full pet list and a fully awakened card, stone
 * counts, the events tab and the mystery spring. OpenBox leaves the lobby for the present window.
 * Received counts, under Server.Sync, the packets of one id that the server has taken.
 */
using System;
using System.Linq;
using StandIn.Server;
using UnityEngine;
using Xunit;

public class PresentTests : LobbySession
{
	const string Box = "SceneRoot/PresentWindow";
	const string Rows = Box + "/PresentPanel/List/";

	void OpenBox()
	{
		CloseDailyLogin();
		Go("PresentWindow", "send " + Lobby + "/NotifyButton Touched_Gift");
		// The extra wait gives the gift list time to arrive.
		Run("wait 1");
	}

	int Received(int packet)
	{
		lock (Server.Sync)
			return Server.Received.Count(p => p.Id == packet);
	}

	[Fact]
	public void ThePresentBoxListsTheGiftsAndReceivesOne()
	{
		Account account = BootToLobby();
		long gold = account.Gold;
		OpenBox();
		string list = Run("dump " + Rows.TrimEnd('/'));
		Assert.Contains("presentName \"Gold\"", list);
		Assert.Contains("presentCount \"x1000\"", list);
		Assert.Contains("presentDescription \"Achievement reward\"", list);
		Assert.Contains("presentName \"Dara\"", list);
		Assert.Contains("presentName \"Wolf\"", list);

		// Receiving the first row adds 1000 gold and removes gift 1, and the Gem gift moves up to
		// row 0.
		Run("send " + Rows + "0 Touched_GetButton", "wait 0.5");
		Assert.Contains("\"Gift received : Gold x1000\"", Run("dump PopupManager"));
		Assert.Equal(gold + 1000, account.Gold);
		Assert.DoesNotContain(account.Gifts, gift => gift.GiftId == 1);
		Assert.Contains("presentName \"Gem\"", Run("dump " + Rows + "0"));
	}

	[Fact]
	public void ReceiveAllTakesEveryPageOfGiftsWithAProgressBarAndASummary()
	{
		Account account = BootToLobby(setup: a =>
		{
			for (int i = 0; i < 15; i++)
				Server.AddGift(a, 2, 2, 0, 0, 10);
		});
		int gems = account.Diamond;
		int gifts = account.Gifts.Count;
		OpenBox();
		// With fifteen more gifts, opening the box sends two 2002 requests.
		Assert.Equal(2, Received(2002));

		Run("send " + Box + "/PresentPanel TakeAllPresent", "wait 0.3");
		Assert.Matches("receiveProgressLabel \"\\([0-9]+/" + gifts + "\\)\"", Run("dump " + Box + "/PresentWindowScene"));
		// The wait allows 0.1 second per gift plus one second.
		Run("wait " + (gifts * 0.1 + 1));
		string summary = Run("dump " + Box + "/TakeAllPopup");
		// Gems total 50 from the existing gifts plus 15 gifts of 10, 200 in all. Every gift takes
		// one 2005 packet, and the loading bar is removed afterwards.
		Assert.Contains("nameAndValue \"Gem : " + (50 + 15 * 10) + "\"", summary);
		Assert.Contains("nameAndValue \"Guild Material : 100\"", summary);
		Assert.Contains("nameAndValue \"Wolf\"", summary);
		Assert.Empty(account.Gifts);
		Assert.Equal(gifts, Received(2005));
		Assert.Equal(gems + 50 + 15 * 10, account.Diamond);
		Assert.Null(GameObject.Find(Box + "/PresentWindowScene/PresentLoadingBarContainer(Clone)"));
	}

	[Fact]
	public void AFullPetListRefusesThePetGiftAndAFullyAwakenedCardIsRefused()
	{
		Account account = BootToLobby(setup: a =>
		{
			// 99 more monsters, plus the existing one, fill the 100-monster list. The existing
			// ItemType 4 gifts are replaced by one for card 11000001, which sits at awakening
			// count 3.
			for (int i = 0; i < 99; i++)
				a.Monsters[1000UL + (ulong)i] = new OwnedMonster { Serial = 1000UL + (ulong)i, Index = 12000001, Size = 1000 };
			a.Gifts.RemoveAll(gift => gift.ItemType == 4);
			a.Cards[11000001].UltimateCount = 3;
			Server.AddGift(a, 3, 4, 11000001, 0, 1);
		});
		OpenBox();
		Assert.Contains("presentName \"Wolf\"", Run("dump " + Rows + "3"));
		Run("send " + Rows + "3 Touched_GetButton", "wait 0.5");
		Assert.Contains("Lable \"Pet list is full.\"", Run("dump PopupManager"));
		// The pet gift is refused before any 2005 packet is sent.
		Assert.Equal(0, Received(2005));

		Run("send " + Box + "/PresentPanel TakeAllPresent", "wait 0.2");
		Assert.Contains("\"Pet card list is full.\"", Run("dump PopupManager"));
		Run("wait " + (account.Gifts.Count * 0.1 + 1));
		// Receive-all stops with the full-list message, and two gifts remain.
		Assert.Equal(new[] { 5, 4 }, account.Gifts.Select(gift => gift.ItemType));

		Assert.Contains("presentName \"Alden\"", Run("dump " + Rows + "1"));
		Run("send " + Rows + "1 Touched_GetButton", "wait 0.5");
		Assert.Contains("\"Max awakened\"", Run("dump PopupManager"));
		Assert.Equal(3, account.Cards[11000001].UltimateCount);
	}

	[Fact]
	public void AStoneGiftLeavesTheClientWithTheServersStoneCount()
	{
		Account account = BootToLobby(setup: a =>
		{
			a.Gifts.Clear();
			Server.AddGift(a, 1, 7, 14000001, 0, 3);
			a.UpgradeStones[14000001] = 5;
		});
		OpenBox();
		Run("send " + Rows + "0 Touched_GetButton", "wait 0.5");
		Assert.Contains("\"Gift received : Upgrade Stone\"", Run("dump PopupManager"));
		// Three gifted stones join five held, making 8 on the server, and the client's UserManager
		// count agrees.
		Assert.Equal(8, account.UpgradeStones[14000001]);
		Assert.Equal(8, UserManager.Instance.GetUpgradeStoneCount(14000001));
	}

	[Fact]
	public void TheEventsTabShowsTheEventsPageForThisPlayer()
	{
		BootToLobby();
		CloseDailyLogin();
		Go("PresentWindow", "send " + Lobby + "/NotifyButton Touched_Event");
		UniWebView view = GameObject.Find(Box + "/EventPanel").GetComponent<UniWebView>();
		// The events tab loads a web view with the game id and the URL-escaped access key in place
		// of the present list. It asks for no gifts.
		Assert.Equal("https://events.example/events/?gid=GAME_ID&signed_key=" + Uri.EscapeDataString(UserManager.Instance.JALVEDORInfo.AccessKey), view.url);
		Assert.True(view.shown);
		Assert.Null(GameObject.Find(Box + "/PresentPanel"));
		Assert.Equal(0, Received(2002));
	}

	[Fact]
	public void AChargedSpringPaysItsRewardAndThenCountsDown()
	{
		Account account = BootToLobby();
		long gold = account.Gold;
		CloseDailyLogin();
		Go("MysterySpring", "send " + Lobby + "/NotifyButton Touched_Spring");
		Assert.Contains("TouchIcon", Run("wait 1", "dump SceneRoot/MysterySpring"));

		Run("send SceneRoot/MysterySpring Touched_Spring", "wait 3.5");
		Assert.Contains("anim2", Run("dump SceneRoot/MysterySpring"));
		// The end of anim2's clip calls sendData (an animation event; no clips run here).
		Run("send SceneRoot/MysterySpring sendData", "wait 0.5");
		string popup = Run("dump SceneRoot/MysterySpring/UIRoot");
		// The rewards are 100 gold per level, 10 guild material and 1 medal, and the spring then
		// recharges for more than 23 hours.
		Assert.Contains("nameAndValue \"Gold x " + 100 * account.Level + "\"", popup);
		Assert.Contains("nameAndValue \"GuildMaterial x 10\"", popup);
		Assert.Contains("nameAndValue \"Medal x 1\"", popup);
		Assert.Equal(gold + 100 * account.Level, account.Gold);
		Assert.True(account.SpringReadyAt > DateTime.UtcNow.AddHours(23));

		Run("send SceneRoot/MysterySpring Touched_Spring", "wait 0.5");
		// A second touch is refused with the time left, 23:59 and some seconds.
		Assert.Matches("Lable \"The Mystery Spring is not ready yet. 23:59:[0-9]{2}\"", Run("dump PopupManager"));
	}

	[Fact]
	public void ASpringStillChargingHasNoBadgeAndShowsTheTimeLeft()
	{
		// 80000 seconds is 22 h 13 min 20 s, so the popup shows 22:13 and seconds. The lobby shows
		// no badge, and packet 1641 is never sent.
		BootToLobby(setup: a => a.SpringReadyAt = DateTime.UtcNow.AddSeconds(80000));
		CloseDailyLogin();
		Assert.DoesNotContain("newMark", Run("dump " + Lobby + "/NotifyButton/SpringButton"));
		Go("MysterySpring", "send " + Lobby + "/NotifyButton Touched_Spring");
		Run("wait 0.5", "send SceneRoot/MysterySpring Touched_Spring", "wait 0.5");
		Assert.Matches("Lable \"The Mystery Spring is not ready yet. 22:13:[0-9]{2}\"", Run("dump PopupManager"));
		Assert.Equal(0, Received(1641));
	}
}
