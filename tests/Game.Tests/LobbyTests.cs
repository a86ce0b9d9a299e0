/*
 * Tests the lobby through the game's command runner: badges, clock and counters, the bottom menu's
 * scenes, the leader's detail, the attendance calendar, notices and banners, the startup notice,
 * the rewards card and the review popup. LobbySession holds the shared steps: capturing standard
 * output, moving to a scene and confirming it loaded, and closing the attendance popup.
 * Server-side account state is changed or read under Server.Sync. The client then picks it up
 * either by a server push or by revisiting a scene.
 */
using System;
using System.IO;
using System.Linq;
using StandIn.Server;
using UnityEngine;
using Xunit;

// A session in the lobby, with the steps the lobby's jobs share.
public abstract class LobbySession : GameSession
{
	protected const string Lobby = "SceneRoot/Lobby";

	// Runs the commands and returns what the game logged meanwhile (Debug.Log and Application.OpenURL write to standard output).
	protected string Logged(params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		// The previous writer is restored in finally, so a failing command does not leave the
		// console redirected for later tests.
		try
		{
			Run(commands);
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	/// <summary>
	/// Runs the commands and waits for the scene's root under SceneRoot (limit 10), then lets it
	/// settle. It then checks that SceneManager reports the same name, so scene must be both the
	/// root object's name and the scene name.
	/// </summary>
	protected void Go(string scene, params string[] commands)
	{
		Run(commands);
		Until("SceneRoot/" + scene, 10);
		Run("wait 0.5");
		Assert.Equal(scene, SceneManager.Instance.CurrentSceneName);
	}

	/// <summary>
	/// The attendance popup covers the lobby after boot, so most tests close it first.
	/// </summary>
	protected void CloseDailyLogin()
	{
		Run("send " + Lobby + "/DailyLoginEventPopup(Clone) Touched_XButton", "wait 0.5");
	}
}

public class LobbyTests : LobbySession
{
	[Fact]
	public void TheLobbyShowsItsBadgesClockAndApCountdownAndTheServerPushRefreshesIt()
	{
		Account account = BootToLobby();
		CloseDailyLogin();
		// Checks three things: the spring badge, a gift badge equal to the number of gifts, and a
		// server clock whose text changes within 1.1 seconds.
		Assert.Contains("newMark", Run("dump " + Lobby + "/NotifyButton/SpringButton"));
		Assert.Contains("GiftboxNewMark \"" + account.Gifts.Count + "\"", Run("dump " + Lobby + "/NotifyButton/GiftButton"));
		string clock = Run("dump " + Lobby + "/ServerTimeLabel");
		Assert.NotEqual(clock, Run("wait 1.1", "dump " + Lobby + "/ServerTimeLabel"));

		// Gold goes up and Bp drops by five with BpTime reset. UpdateUserInfo then pushes the
		// account, and PressInfo plus a wait let the client redraw.
		lock (Server.Sync)
		{
			account.Gold += 1234;
			account.Bp -= 5;
			account.BpTime = DateTime.UtcNow;
			Server.UpdateUserInfo(account);
		}
		Run("wait 0.5", "send " + Lobby + " PressInfo", "wait 1.1");
		string screen = Run("dump " + Lobby);
		Assert.Contains("GoldLabel \"" + account.Gold.ToString("#,##0") + "\"", screen);
		// The maximum shown is the Bp before the change, Bp + 5.
		Assert.Contains("BattlePointLabel \"" + account.Bp + "/" + (account.Bp + 5) + "\"", screen);
		// BpTime was just set, so the countdown reads minutes and seconds; the pattern accepts two
		// minute values.
		Assert.Matches("ApRemainSecons \"2[45]m [0-9]+s\"", screen);

		// Gifts added on the server only reach the badge after leaving for the Worldmap and coming
		// back.
		lock (Server.Sync)
		{
			for (int i = 0; i < 3; i++)
				Server.AddGift(account, 1, 1, 0, 0, 10);
		}
		Go("Worldmap", "send SceneRoot/menus Touched_Quest");
		Go("Lobby", "send SceneRoot/menus Touched_Home");
		Assert.Contains("GiftboxNewMark \"" + account.Gifts.Count + "\"", Run("dump " + Lobby + "/NotifyButton/GiftButton"));
	}

	[Fact]
	public void TheBottomMenuReachesEveryScene()
	{
		BootToLobby();
		CloseDailyLogin();
		Go("Worldmap", "send SceneRoot/menus Touched_Quest");
		Go("Guild", "send SceneRoot/menus Touched_Guild");
		Go("ScoutScene", "send SceneRoot/menus Touched_Scout");
		// Each pair is a bottom-menu message and the scene it must load. Touched_Menu opens the
		// panel again before each message.
		foreach (string[] item in new[]
		{
			new[] { "CardListSceneLoad", "HeroListManagement" }, new[] { "MonsterListSceneLoad", "MonsterManagement" },
			new[] { "RuneListSceneLoad", "RuneManagement" }, new[] { "MedalShopSceneLoad", "MedalShop" },
			new[] { "ItemListSceneLoad", "ItemList" }, new[] { "HeroAlbumSceneLoad", "HeroAlbum" }, new[] { "PetAlbumSceneLoad", "PetAlbum" },
			new[] { "Story", "ReplayStory" }, new[] { "ChatRoomSelect", "ChatRoom" }, new[] { "GemShop", "GemStore" },
			new[] { "PlayerProfile", "PlayerProfile0" },
		})
			Go(item[1], "send SceneRoot/menus Touched_Menu", "wait 0.3", "send SceneRoot/menus/BottomMenuPanel(Clone) " + item[0]);
		Go("Lobby", "send SceneRoot/menus Touched_Home");
		Go("GemStore", "send " + Lobby + " Touched_Shop");
	}

	[Fact]
	public void TheLeadersDetailAndStoryOpenFromTheLobbyAndCloseBackToIt()
	{
		const string Detail = Lobby + "/HeroListManagementDetail/HeroDetailView";
		BootToLobby();
		CloseDailyLogin();
		// Touched_MyProfile opens the leader's detail inside the lobby, and while it is shown the
		// main illustration is gone.
		Run("send " + Lobby + " Touched_MyProfile");
		Until(Detail + "/Weapon", 5);
		string screen = Run("dump " + Detail);
		Assert.Contains("Weapon \"Longsword\"", screen);
		Assert.Contains(" Grade1", screen);
		Assert.DoesNotContain(" Grade2", screen);
		Assert.DoesNotContain("MainIllustBase", Run("dump " + Lobby));

		// The story view names the leader. Closing it and then the detail view brings the main
		// illustration back.
		Assert.Contains("cardName \"Alden\"", Run("send " + Detail + " Touched_Story", "wait 0.5", "dump " + Detail + "/profileView_hero(Clone)"));
		Run("send " + Detail + "/profileView_hero(Clone) ClickClose", "wait 0.5", "send " + Detail + " CloseDetailView", "wait 0.5");
		screen = Run("dump " + Lobby);
		Assert.DoesNotContain("HeroDetailView", screen);
		Assert.Contains("MainIllustBase", screen);
	}

	[Fact]
	public void TheFirstLoginOfTheDayShowsTheMonthsAttendanceCalendarOnce()
	{
		Account account = BootToLobby();
		DateTime now = DateTime.UtcNow;
		string popup = Run("dump " + Lobby + "/DailyLoginEventPopup(Clone)");
		// The period covers the first seven days of the current month, e.g. in March "Mar 1~7, "
		// and the year. Seven itemCount rows stand for those days, and none is ticked yet.
		Assert.Contains("EventPeriod \"" + new DateTime(now.Year, now.Month, 1).ToString("MMM") + " 1~7, " + now.Year + "\"", popup);
		Assert.Contains("BottomText \"Reward of 1st day was sent to giftbox.\"", popup);
		Assert.Equal(7, popup.Split('\n').Count(line => line.Trim().StartsWith("itemCount")));
		Assert.DoesNotContain("checkbox", popup);
		// The first attendance is recorded, and its reward arrives as a gift with GiftType 5.
		Assert.Equal(1, account.AttendCount);
		Assert.Contains(account.Gifts, gift => gift.GiftType == 5);

		CloseDailyLogin();
		Go("Worldmap", "send SceneRoot/menus Touched_Quest");
		Go("Lobby", "send SceneRoot/menus Touched_Home");
		Assert.Null(GameObject.Find(Lobby + "/DailyLoginEventPopup(Clone)"));
	}

	[Fact]
	public void ALaterDayOfTheMonthTicksTheDaysBefore()
	{
		DateTime now = DateTime.UtcNow;
		BootToLobby(setup: account =>
		{
			// Two days attended this month, the last not today (on the 1st, a day of this month after it).
			account.AttendCount = 2;
			account.LastAttend = now.Date.AddDays(now.Day == 1 ? 1 : -1);
		});
		string popup = Run("dump " + Lobby + "/DailyLoginEventPopup(Clone)");
		// Two earlier days give the third day's reward and two ticked boxes.
		Assert.Contains("BottomText \"Reward of 3rd day was sent to giftbox.\"", popup);
		Assert.Equal(2, popup.Split('\n').Count(line => line.Trim() == "checkbox"));
	}

	[Fact]
	public void NoticesOpenAndEachBannerTypeDoesItsAction()
	{
		// Notices are set before boot. The unread mark stays until one of them is opened.
		Player.Servers.Web.Notices = new[] { new { title = "Welcome", text = "Welcome to Guardian League.", date = "2015-01-01" }, new { title = "Update", text = "New heroes arrived.", date = "2015-02-01" } };
		BootToLobby();
		CloseDailyLogin();
		Assert.Contains("MailNewTexture", Run("dump " + Lobby + "/NotifyButton"));

		Run("send " + Lobby + "/NotifyButton Touched_Mail", "wait 0.5");
		string board = Run("dump UI Root/NoticePanel(Clone)");
		Assert.Contains("Title \"Welcome\"", board);
		Assert.Contains("Date \"2015-02-01\"", board);
		Run("send UI Root/NoticePanel(Clone)/List/Grid/NoticeMessage(Clone)/Item ClickNoticeMessage", "wait 0.2");
		Assert.Contains("Text \"Welcome to Guardian League.\"", Run("dump UI Root/NoticePanel(Clone)/NoticeView"));
		Assert.DoesNotContain("MailNewTexture", Run("dump " + Lobby + "/NotifyButton"));
		Run("send UI Root/NoticePanel(Clone) ClickPanelClose", "wait 0.5");

		// Logged captures the OpenURL line. The big banner and grid banner 1 open their links and
		// banner 0 opens none. Banner 2 asks the server for the event dungeon list, and banner 3
		// moves to the scout scene.
		Assert.Contains("OpenURL: http://events.example/big", Logged("send " + Lobby + " Touched_BigBanner"));
		string grid = Lobby + "/EventBannerGrid/EventBanner(Clone)";
		Assert.DoesNotContain("OpenURL", Logged("send " + grid + "0 Touched_EventBanner"));
		Assert.Contains("OpenURL: http://events.example/small", Logged("send " + grid + "1 Touched_EventBanner"));
		Run("send " + grid + "2 Touched_EventBanner", "wait 0.5");
		lock (Server.Sync)
			Assert.Contains(Server.Received, packet => packet.Id == (int)PacketID.GetEventDungeonList);
		Go("ScoutScene", "send " + grid + "3 Touched_EventBanner");
		Go("MedalShop", "send SceneRoot/menus Touched_Menu", "wait 0.5", "click SceneRoot/menus/BottomMenuPanel(Clone)/Banner");
	}

	[Fact]
	public void AStartupNoticeComesBeforeTheAttendanceCalendar()
	{
		// The config asks for a startup notice in a web view, and the attendance popup only
		// appears once that notice is closed.
		StandIn.Activity.Config["ShowNotice"] = "1";
		StandIn.Activity.Config["NoticeContent"] = "<p>Maintenance tonight</p>";
		BootToLobby();
		UniWebView view = GameObject.Find("UI Root/NoticeView(Clone)").GetComponent<UniWebView>();
		Assert.Equal("<p>Maintenance tonight</p>", view.html);
		Assert.True(view.shown);
		Assert.Null(GameObject.Find(Lobby + "/DailyLoginEventPopup(Clone)"));

		Run("send UI Root/NoticeView(Clone) Click_Close", "wait 0.5");
		Assert.Contains("Reward of 1st day", Run("dump " + Lobby + "/DailyLoginEventPopup(Clone)"));
	}

	[Fact]
	public void TheRewardsCardCollectsTheDaysGemsOnceAndNoneAfterItExpires()
	{
		// A rewards card collected yesterday and running 29 more days.
		DateTime now = DateTime.UtcNow;
		Account account = BootToLobby(setup: a =>
		{
			a.LastMc = now.AddDays(-1);
			a.ExpireMc = now.AddDays(29);
		});
		CloseDailyLogin();
		// Gems before collecting, to check the daily amount is added exactly once.
		int gems = account.Diamond;
		Assert.Contains("PointCardButton", Run("dump " + Lobby + "/NotifyButton"));
		Run("send " + Lobby + "/NotifyButton Touched_PointCard", "wait 0.5");
		Assert.Matches("ObtainedDaysLabel \"(29|30|31) Days\"", Run("dump " + Lobby + "/NotifyButton/MonthlyCardPanel"));

		Run("send " + Lobby + "/NotifyButton/MonthlyCardPanel Touched_Collect", "wait 1");
		// Collecting adds MonthlyCardDailyGems and moves LastMc to today; a second collect the
		// same day is refused.
		Assert.Equal(gems + GameServer.MonthlyCardDailyGems, account.Diamond);
		Assert.Equal(now.Date, account.LastMc.Date);
		Assert.Contains("\"This gem has been paid normally.\"", Run("dump PopupManager"));
		Assert.Contains("GemLabel \"" + account.Diamond + "\"", Run("dump " + Lobby));

		Run("send " + Lobby + "/NotifyButton Touched_PointCard", "wait 0.5", "send " + Lobby + "/NotifyButton/MonthlyCardPanel Touched_Collect", "wait 1");
		Assert.Contains("\"Already Received\"", Run("dump PopupManager"));

		// LastMc is yesterday again but ExpireMc is an hour past, so the card is refused as
		// expired rather than as already collected.
		lock (Server.Sync)
		{
			account.LastMc = now.AddDays(-1);
			account.ExpireMc = now.AddHours(-1);
		}
		Run("send " + Lobby + "/NotifyButton Touched_PointCard", "wait 0.5", "send " + Lobby + "/NotifyButton/MonthlyCardPanel Touched_Collect", "wait 1");
		Assert.Contains("\"Expired Time\"", Run("dump PopupManager"));
	}

	[Fact]
	public void AfterTenMinutesOfPlayTheReviewPopupPaysGems()
	{
		// RateShowFlag turns the review popup on, and Url is what OK opens. Right after boot the
		// play time is too short, so no popup appears.
		StandIn.Activity.Config["RateShowFlag"] = "1";
		StandIn.Activity.Config["Url"] = "market://details?id=gl";
		Account account = BootToLobby();
		CloseDailyLogin();
		Go("Worldmap", "send SceneRoot/menus Touched_Quest");
		Assert.Null(GameObject.Find("UI Root/AppraisalPopup(Clone)"));

		// Moving the GamePlayTime preference 11 minutes back, in local time, makes the next lobby
		// visit show the popup.
		PlayerPrefs.SetString("GamePlayTime", DateTime.Now.AddMinutes(-11).ToString());
		Go("Lobby", "send SceneRoot/menus Touched_Home");
		// OK opens the store link, marks the account reviewed and pays 200 gems, which the lobby's
		// gem label then shows.
		Assert.Contains("OpenURL: market://details?id=gl", Logged("send UI Root/AppraisalPopup(Clone) Click_OK", "wait 2"));
		Assert.True(account.GoogleReviewed);
		Assert.Contains("\"Gem 200 has been paid to write reviews.\"", Run("dump PopupManager"));
		Assert.Contains("GemLabel \"" + account.Diamond + "\"", Run("dump " + Lobby));
	}

	[Fact]
	public void AnAccountThatReviewedIsNotAskedAgain()
	{
		StandIn.Activity.Config["RateShowFlag"] = "1";
		StandIn.Activity.Config["Url"] = "market://details?id=gl";
		// Same config and play time, but the account is already reviewed, so no popup appears.
		BootToLobby(setup: account => account.GoogleReviewed = true);
		CloseDailyLogin();
		PlayerPrefs.SetString("GamePlayTime", DateTime.Now.AddMinutes(-11).ToString());
		Go("Worldmap", "send SceneRoot/menus Touched_Quest");
		Assert.Null(GameObject.Find("UI Root/AppraisalPopup(Clone)"));
	}
}
