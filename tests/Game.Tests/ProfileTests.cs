/*
 * Drives the game client through the profile screens by sending commands to named scene objects
 * and reading their dumps back, then checks the server's Account records to confirm that each
 * action reached the server. The helpers open the player's own page, answer the shared popup and
 * set up a guild directly on the server. Every test boots to the lobby first. Each read or write
 * of server state takes Server.Sync. Profile screens stack by number: the first one opened is
 * PlayerProfile0, and one opened over it is PlayerProfile1.
 */
using System.Linq;
using StandIn.Server;
using Xunit;

// The player profile, search, favourites and block list; private messages.
public class ProfileTests : GameSession
{
	/// <summary>
	/// The friend list and the block list share this panel. The third test opens both under this
	/// path.
	/// </summary>
	const string Friends = "PlayerProfile0/PlayerList";

	// Answers the popup once it has faded in, and lets it fade out.
	void Answer(string button)
	{
		// Tests call this right after UntilShown has found the popup's text. The leading wait is
		// what lets the button take the send, and the trailing wait keeps the next lookup from
		// finding the popup that is closing.
		Run("wait 0.3", "send CommonPopup(Clone) " + button, "wait 0.3");
	}

	void OpenMyProfile()
	{
		// The pause lets the bottom menu's panel be created before the send targets it.
		Run("send menus Touched_Menu", "wait 0.3", "send BottomMenuPanel(Clone) PlayerProfile");
		UntilShown("SceneRoot/PlayerProfile0/MyPage", "Name \"Tester\"");
	}

	// The master's guild Knights.
	void FoundKnights(Account master)
	{
		// Guild id 7 is fixed, and later asserts read Server.Guilds[7]. The master becomes the
		// first member and gets GuildId 7, which the GuildName and master-name checks on the other
		// player's page depend on.
		lock (Server.Sync)
		{
			Guild guild = new Guild { GuildId = 7, Name = "Knights", Policy = 1, MasterId = master.UserId, Comment = "We fight", Created = System.DateTime.UtcNow };
			guild.Members.Add(master.UserId);
			Server.Guilds[7] = guild;
			master.GuildId = 7;
		}
	}

	[Fact]
	public void MyPageEditsTheCommentAndSearchFindsAnotherPlayer()
	{
		Account me = BootToLobby();
		// FoundKnights takes Server.Sync again inside this lock. A C# lock re-enters on the same
		// thread, so the nested lock does not block.
		lock (Server.Sync)
			FoundKnights(Server.CreateAccount("uuid-cora", "Cora"));
		OpenMyProfile();
		string page = Run("dump PlayerProfile0/MyPage");
		Assert.Contains("Level \"1\"", page);
		Assert.Contains("ChatName \"Alden\"", page);

		// The typed comment ends with a word the client masks. The page shows seven stars for its
		// seven letters, while the server keeps the text as typed.
		Run("send PlayerProfile0/MyPage ClickCommentEdit", "input PlayerProfile0/MyPage/CommentEdit/Input Ask me badword",
			"send PlayerProfile0/MyPage/CommentEdit ClickEdit");
		UntilShown("PlayerProfile0/MyPage", "Comment \"Ask me *******\"");
		lock (Server.Sync)
			Assert.Equal("Ask me badword", me.Comment);

		Run("send PlayerProfile0/MyPage ClickPalyerSearch", "input PlayerProfile0/MyPage/SearchPanel/InputText Nobody",
			"send PlayerProfile0/MyPage/SearchPanel ClickSearch");
		// An unknown name brings up the not-found popup. It has to be dismissed before the same
		// search panel takes a second name.
		UntilShown("PopupManager", "Player not found.");
		Answer("ClickNo");
		Run("input PlayerProfile0/MyPage/SearchPanel/InputText Cora", "send PlayerProfile0/MyPage/SearchPanel ClickSearch");
		// The found player's page opens as PlayerProfile1, stacked over the player's own
		// PlayerProfile0.
		page = UntilShown("SceneRoot/PlayerProfile1/OtherPage", "Name \"Cora\"");
		Assert.Contains("GuildName \"Knights\"", page);
	}

	[Fact]
	public void AChatRowOpensTheSendersPageWhereTheyAreAddedBlockedAndTheirGuildAskedToJoin()
	{
		Account me = BootToLobby();
		Account cora;
		using (OtherPlayer other = new OtherPlayer("Cora", 11000001))
		{
			cora = other.Account;
			FoundKnights(cora);
			Run("send menus Touched_Log");
			// The log's grid must exist before the chat is sent, so the new message arrives in a
			// list that is already open.
			Until("Log(Clone)/MessageBox/ScrollView/Grid", 3);
			other.Chat(3101, new { ChatId = 11000001, Msg = "hi all" });
			string rows = UntilShown("Log(Clone)/MessageBox/ScrollView/Grid", "Text \"hi all\"");
			// Row object names come from the dump. The first line starting with Box is taken as
			// the row to click, so the new message must be the first Box child of the grid.
			string box = rows.Split('\n').First(line => line.Trim().StartsWith("Box")).Trim();
			Run("send Log(Clone)/MessageBox/ScrollView/Grid/" + box + " ClickLog", "send Log(Clone) ClickClose");
		}
		// No profile was open when the row was clicked, so the sender's page takes the first slot,
		// PlayerProfile0.
		UntilShown("SceneRoot/PlayerProfile0/OtherPage", "Name \"Cora\"");

		Run("send PlayerProfile0/OtherPage ClickAddFriend");
		// ClickYes confirms the add. The success notice that follows is closed with ClickNo.
		Answer("ClickYes");
		UntilShown("PopupManager", "The player has been added to your friends.");
		Answer("ClickNo");

		Run("send PlayerProfile0/OtherPage ClickGuildDetails");
		string detail = UntilShown("PlayerProfile0/GuildDetailInformation(Clone)", "guildMessage \"We fight\"");
		Assert.Contains("masterName \"Master : Cora\"", detail);
		Run("send PlayerProfile0/GuildDetailInformation(Clone) Touched_OkButton", "send PlayerProfile0/OtherPage ClickGuildApplication");
		UntilShown("PlayerProfile0/GuildSignConfirmPopup(Clone)", "guildName \"Knights\"");
		Run("send PlayerProfile0/GuildSignConfirmPopup(Clone) Touched_OkButton");
		UntilShown("PopupManager", "Your request to join has been sent.");
		Answer("ClickNo");

		Run("send PlayerProfile0/OtherPage ClickAddtoBlockedList");
		UntilShown("PopupManager", "Block Cora? You will not see their messages.");
		Answer("ClickYes");
		UntilShown("PopupManager", "The player has been blocked.");
		// The block must show in both places: in the client's UserManager and in the server's
		// account.
		Assert.True(UserManager.Instance.IsBlockUser(cora.UserId));
		lock (Server.Sync)
		{
			// Comparing with a one-element array requires exactly that id, so a second entry from
			// a duplicate add would fail here.
			Assert.Equal(new[] { cora.UserId }, me.FavoriteList);
			Assert.Equal(new[] { cora.UserId }, me.BlockList);
			Assert.Contains(me.UserId, Server.Guilds[7].Applicants);
		}
	}

	[Fact]
	public void TheFriendAndBlockListsShowTheirPlayersAndRemoveThem()
	{
		// Setup runs on the account before boot: ids 2 and 3 become friends, and 3 is also
		// blocked. The two accounts created next must take ids 2 and 3 for the rows and asserts
		// below to match.
		Account me = BootToLobby(setup: a =>
		{
			a.FavoriteList.AddRange(new[] { 2, 3 });
			a.BlockList.Add(3);
		});
		lock (Server.Sync)
		{
			Server.CreateAccount("uuid-brin", "Brin");
			Server.CreateAccount("uuid-cora", "Cora");
		}
		OpenMyProfile();

		Run("send PlayerProfile0/MyPage ClickFriendList");
		string list = UntilShown(Friends, "Name \"Cora\"");
		Assert.Contains("Name \"Brin\"", list);
		// The count reads as current over the limit: two friends out of 100.
		Assert.Contains("PlayerCount \"2 / 100\"", list);
		// Grid children are named by user id, so Grid/2 is the first created account's row.
		Run("send " + Friends + "/ListBox/ScrollView/Grid/2 ClickRemoveFriend");
		list = UntilShown(Friends, "PlayerCount \"1 / 100\"");
		Assert.DoesNotContain("Brin", list);

		Run("send " + Friends + " ClickClose", "send PlayerProfile0/MyPage ClickBlockedList");
		// Waiting for Block only shows that the shared panel has switched to the block list.
		list = UntilShown(Friends, "Block");
		Assert.Contains("Name \"Cora\"", list);
		Run("send " + Friends + "/ListBox/ScrollView/Grid/3 ClickRemoveBlock");
		UntilShown(Friends, "PlayerCount \"0 / 100\"");
		Assert.False(UserManager.Instance.IsBlockUser(3));
		lock (Server.Sync)
		{
			// Only the removed friend leaves the friend list. Id 3 stays a friend after its block
			// is lifted.
			Assert.Equal(new[] { 3 }, me.FavoriteList);
			Assert.Empty(me.BlockList);
		}
	}

	[Fact]
	public void TheInboxPagesInWithoutBlockedPlayersAndAReplyGoesToTheThread()
	{
		// Brin, user 2, is blocked.
		Account me = BootToLobby(setup: a => a.BlockList.Add(2));
		using (OtherPlayer brin = new OtherPlayer("Brin"))
		using (OtherPlayer cora = new OtherPlayer("Cora"))
		{
			for (int i = 1; i <= 21; i++)
				cora.Game(2108, new { TargetUserId = me.UserId, Message = "Hi Tester " + i });
			// The blocked player's message is sent as well, and the inbox must leave it out.
			brin.Game(2108, new { TargetUserId = me.UserId, Message = "Buy gems here" });
			OpenMyProfile();

			// A page holds 20 messages: the 21st comes with a second request.
			Run("send PlayerProfile0/MyPage ClickChat");
			string inbox = UntilShown("PlayerProfile0/Chat", "Text \"Hi Tester 21\"");
			Assert.Contains("Name \"Cora\"", inbox);
			Assert.DoesNotContain("Buy gems here", inbox);
			lock (Server.Sync)
				Assert.Equal(2, Server.Received.Count(p => p.Id == 2104));

			// A message opens its sender's page, whose chat holds the thread with them.
			Run("send PlayerProfile0/Chat/MessageBox/ScrollView/Grid/PlayerProfileMessage(Clone) ClickMessage");
			UntilShown("SceneRoot/PlayerProfile1/OtherPage", "Name \"Cora\"");
			Run("send PlayerProfile1/OtherPage ClickChat");
			UntilShown("PlayerProfile1/Chat", "Text \"Hi Tester 21\"");
			// The reply is masked on screen like the profile comment. It is stored on the
			// recipient's account as typed, with this player's id as sender.
			Run("input PlayerProfile1/Chat/ChatInput Thanks badword", "send PlayerProfile1/Chat ClickMessageSend");
			string thread = UntilShown("PlayerProfile1/Chat", "MyMessage");
			Assert.Contains("Text \"Thanks *******\"", thread);
			lock (Server.Sync)
				Assert.Contains(cora.Account.Messages, m => m.FromUserId == me.UserId && m.Text == "Thanks badword");

			// Once Cora blocks the player, the server refuses the player's messages to her.
			cora.Game(2107, new { TargetUserId = me.UserId, Add = true });
			Run("input PlayerProfile1/Chat/ChatInput Hello?", "send PlayerProfile1/Chat ClickMessageSend");
			// The error names 2108, the same request the other players used to send their
			// messages.
			UntilShown("PopupManager", "Error_BlockedUser(53_2108)");
		}
	}
}
