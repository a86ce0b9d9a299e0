/*
 * Checks the chat room list, the log panel tabs and support requests by driving the client and
 * reading the public chat, guild chat and game servers. Rooms carry hero indices as ids, from
 * Alden's 11000001 upward, and OtherPlayer adds another user, in a room where one is given. That
 * user's presence is what makes room counts, vacancy colours and pushes visible. The player's last
 * room is kept in PlayerPrefs under ChatChannelId followed by the user id, and some tests seed it
 * before booting. Server state is read under Server.Sync, the lock the packet handlers hold.
 */
using System.Linq;
using StandIn.Server;
using Xunit;

// Chat rooms, the chat and log panel, battle support.
public class ChatTests : GameSession
{
	/// <summary>
	/// Room icons sit under this page as Icon1, Icon2 and so on, in room order.
	/// </summary>
	const string Rooms = "ChatRoom/scrollViewObj/grid/ChatRoomPage(Clone)/";
	const string Rows = "Log(Clone)/MessageBox/ScrollView/Grid";

	/// <summary>
	/// Opens the room list from the bottom menu. Eron's name showing is taken as the list having
	/// been filled.
	/// </summary>
	void OpenChatRooms()
	{
		Run("send menus Touched_Menu", "wait 0.3", "send BottomMenuPanel(Clone) ChatRoomSelect");
		UntilShown("SceneRoot/ChatRoom", "_name \"Eron\"");
	}

	/// <summary>
	/// Switches tabs by sending ClickTab with the tab's own path as its argument.
	/// </summary>
	void OpenLog(string tab)
	{
		Run("send menus Touched_Log");
		Until(Rows, 3);
		Run("send Log(Clone)/Tabs/" + tab + " ClickTab Log(Clone)/Tabs/" + tab, "wait 0.3");
	}

	/// <summary>
	/// Types the text into the input, submits it, and returns Run's output.
	/// </summary>
	string Chat(string text)
	{
		return Run("input Log(Clone)/Chat/On/Input " + text, "send Log(Clone)/Chat ChatSubmit Log(Clone)/Chat/On/Input");
	}

	[Fact]
	public void ChoosingARoomJoinsItAndMarksItActive()
	{
		BootToLobby();
		OpenChatRooms();
		string alden = Run("dump " + Rooms + "Icon1");
		Assert.Contains("_name \"Alden\"", alden);
		Assert.Contains("activeTag", alden);
		string dara = Run("dump " + Rooms + "Icon4");
		Assert.Contains("_name \"Dara\"", dara);
		Assert.Contains("vacancyGreen", dara);
		Assert.DoesNotContain("activeTag", dara);

		// Joining asks first. After Yes the player's single membership moves from 11000001 to
		// 11000004, which CountIn confirms below.
		Run("click " + Rooms + "Icon4", "wait 0.3");
		Assert.Contains("Do you change chat room?", Run("dump PopupManager"));
		Run("send CommonPopup(Clone) ClickYes");
		UntilShown("PopupManager", "Chat room changed.");
		Assert.Contains("activeTag", Run("dump " + Rooms + "Icon4"));
		Assert.DoesNotContain("activeTag", Run("dump " + Rooms + "Icon1"));
		lock (Server.Sync)
		{
			Assert.Equal(1, Player.Servers.PublicChat.CountIn(11000004));
			Assert.Equal(0, Player.Servers.PublicChat.CountIn(11000001));
		}
	}

	[Fact]
	public void AStoredRoomNoLongerListedIsChangedWithALobbyToast()
	{
		// The first account on a fresh server is user 1, whose last room is stored under its id.
		UnityEngine.PlayerPrefs.SetInt("ChatChannelId1", 11000099);
		BootToLobby();
		// 11000099 is not a listed room, so the client falls back to Alden's 11000001, shows the
		// toast and writes the new id back.
		UntilShown("PopupManager", "Chat room has been changed to [Alden]");
		Assert.Equal(11000001, UnityEngine.PlayerPrefs.GetInt("ChatChannelId1"));
	}

	[Fact]
	public void AFullRoomIsRefused()
	{
		// User 1 comes back to its last room (a first login's room would be free to change on a refusal).
		UnityEngine.PlayerPrefs.SetInt("ChatChannelId1", 11000001);
		BootToLobby();
		using (new OtherPlayer("Brin", 11000002))
		{
			// With a limit of 1, Brin alone fills room 2. The list marks it red, and clicking it
			// is refused by the client.
			lock (Server.Sync)
				Player.Servers.PublicChat.RoomUserLimit = 1;
			OpenChatRooms();
			string brina = Run("dump " + Rooms + "Icon2");
			Assert.Contains("vacancyRed", brina);
			Assert.DoesNotContain("vacancyGreen", brina);
			Run("click " + Rooms + "Icon2");
			UntilShown("PopupManager", "Can't join this room. Please select another chat room.");

			// A room that filled after the list came is refused by the server.
			using (new OtherPlayer("Cora", 11000003))
			{
				// Cora fills room 3 after the list was drawn, so the icon still looks free. The
				// join reaches the server, which refuses it.
				Run("click " + Rooms + "Icon3", "wait 0.3", "send CommonPopup(Clone) ClickYes");
				UntilShown("PopupManager", "The chat room entrance failed.");
			}
		}
		// User 1's ChatId values at the public chat must be 11000001 from the login, then 11000003
		// from the refused join. The absence of 11000002 shows the red room never reached the
		// server.
		lock (Server.Sync)
			Assert.Equal(new[] { 11000001, 11000003 }, Player.Servers.PublicChat.Received.Where(p => p.UserId == 1).Select(p => (int)Newtonsoft.Json.Linq.JObject.Parse(p.Body)["ChatId"]));
	}

	[Fact]
	public void AChatMessageIsPushedToTheRoomWithProhibitedWordsMasked()
	{
		BootToLobby();
		using (OtherPlayer other = new OtherPlayer("Brin", 11000001))
		{
			OpenLog("ChatLog");
			// "badword" has seven letters and shows as seven asterisks in the row, while the
			// packet at the server still carries the word as typed.
			Chat("hello badword there");
			string rows = UntilShown(Rows, "Text \"hello ******* there\"");
			Assert.Contains("Name \"Tester\"", rows);

			// A 3101 from Brin into room 11000001 must appear in the player's log as a row naming
			// Brin.
			other.Chat(3101, new { ChatId = 11000001, Msg = "hi Tester" });
			rows = UntilShown(Rows, "Text \"hi Tester\"");
			Assert.Contains("Name \"Brin\"", rows);
		}
		lock (Server.Sync)
			Assert.Contains(Player.Servers.PublicChat.Received, p => p.Id == 3101 && p.Body.Contains("\"Msg\":\"hello badword there\""));
	}

	[Fact]
	public void AJoinedGuildHasItsChatAndLogsInTheGuildTab()
	{
		Account me = BootToLobby();
		OpenLog("GuildLog");
		Assert.Contains("NoGuild", Run("dump Log(Clone)/MessageBox"));

		// The guild master accepts the player: the server tells the client, which joins the guild chat.
		using (OtherPlayer boss = new OtherPlayer("Boss"))
		{
			lock (Server.Sync)
				Server.CreateGuild(boss.Account, "Knights", 1, "Hello").Applicants.Add(me.UserId);
			Assert.Equal(0, (int)boss.Game(2221, new { MemberId = me.UserId, Agree = true })["Result"]);
		}
		Run("wait 1", "send Log(Clone) ClickClose", "wait 1");
		OpenLog("GuildLog");
		UntilShown(Rows, "Text \"Tester joined Knights.\"");
		Chat("hi guild");
		string rows = UntilShown(Rows, "Text \"hi guild\"");
		Assert.Contains("Name \"Tester\"", rows);
		lock (Server.Sync)
		{
			// The guild message reached the guild chat server as 3201 carrying the player's
			// GuildId.
			Assert.Contains(Server.Received, p => p.Id == 3001);
			Assert.Contains(Player.Servers.GuildChat.Received, p => p.Id == 3201 && p.Body.Contains("\"GuildId\":" + me.GuildId));
		}
	}

	[Fact]
	public void TheLogTabShowsLocalLinesAndTheSettingsSwitchSupportRequestsOff()
	{
		BootToLobby();
		OpenLog("Log");
		UntilShown(Rows, "Text \"Daily login reward: 1000 gold.\"");

		Run("send Log(Clone)/Setting ClickSetting", "wait 0.3");
		// The dump shows children indented under their parent, so the label right under
		// ChatButton's Button gives the switch state: OffLabel before the clicks, OnLabel after.
		Assert.Contains("ChatButton\n      Button\n      OffLabel", Run("dump Log(Clone)/Setting"));
		Run("send Log(Clone)/Setting/SettingPanel/ChatButton Click", "send Log(Clone)/Setting/SettingPanel ClickChat", "wait 0.3");
		Assert.Contains("ChatButton\n      Button\n      OnLabel", Run("dump Log(Clone)/Setting"));
		// Only public support requests are turned off; guild support requests stay on.
		Assert.False(UserManager.Instance.IsEnableSupportRequest);
		Assert.True(UserManager.Instance.IsEnableGuildSupportRequest);
	}

	// Brin, in the player's chat room, starts a stage: the request shows in the support tab; accepting it sends 3400.
	void AcceptSupport(OtherPlayer other)
	{
		lock (Server.Sync)
			Server.RequestSupport(other.Account, 101011);
		OpenLog("Support");
		string rows = UntilShown(Rows, "Text \"Brin challenged a support stage.\"");
		Assert.Contains("TimeLabel \"1", rows);
		// The row's generated name is taken from the first dump line starting with Box, because
		// ClickSupport has to be sent to that row.
		string box = rows.Split('\n').First(line => line.Trim().StartsWith("Box")).Trim();
		Run("send " + Rows + "/" + box + " ClickSupport", "wait 0.3");
		Assert.Contains("Join this battle as a supporter?", Run("dump PopupManager"));
		Run("send CommonPopup(Clone) ClickYes");
	}

	[Fact]
	public void AcceptingASupportRequestPaysTheStageGoldAndTellsTheRequester()
	{
		Account me = BootToLobby();
		long gold = me.Gold;
		int bp = me.Bp;
		using (OtherPlayer other = new OtherPlayer("Brin", 11000001))
		{
			AcceptSupport(other);
			// Accepting pays 100 gold and takes 3 Bp; the sums after the block check both.
			UntilShown("PopupManager", "Thank you for your support! You received 100 gold.");
			Assert.Contains("TimeLabel \"0s\"", Run("dump " + Rows));

			// The requester's battle is told who joined.
			Newtonsoft.Json.Linq.JObject push = other.GamePush();
			// MsgId 220 is what Brin's game connection receives, carrying the supporter's name,
			// leader card and the stage index.
			Assert.Equal(220, (int)push["MsgId"]);
			Assert.Equal("Tester", (string)push["Data"]["UserName"]);
			Assert.Equal(me.LeaderCard, (int)push["Data"]["LeaderCard"]);
			Assert.Equal(101011, (int)push["Data"]["StageIndex"]);
		}
		lock (Server.Sync)
		{
			Assert.Equal(gold + 100, me.Gold);
			Assert.Equal(bp - 3, me.Bp);
			Assert.Equal(me.Bp, UserManager.Instance.UserData.Bp);
			Assert.Equal(me.Gold, UserManager.Instance.UserData.Gold);
		}
	}

	[Fact]
	public void WithoutTheStagesApAcceptingOffersTheGemRefill()
	{
		Account me = BootToLobby();
		lock (Server.Sync)
			me.Bp = 2;
		using (OtherPlayer other = new OtherPlayer("Brin", 11000001))
		{
			AcceptSupport(other);
			UntilShown("PopupManager", "You want to restore the action point by consuming 10 Gem?");
		}
		lock (Server.Sync)
		{
			Assert.Equal(2, me.Bp);
			Assert.Contains(Server.Received, p => p.Id == 3400);
		}
	}
}
