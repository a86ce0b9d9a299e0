/*
 * Tests booting into the game: an existing account's values in the lobby, a server notice that
 * must be confirmed, a banned account, and maintenance.
 */
using StandIn.Server;
using Xunit;

public class LoginTests : GameSession
{
	[Fact]
	public void AnExistingAccountBootsToTheLobbyShowingItsValues()
	{
		Account account = BootToLobby();
		string screen = Run("dump SceneRoot/Lobby");
		Assert.Contains("IdLabel \"Tester\"", screen);
		// Gold uses thousands separators, e.g. 12345 shows as "12,345".
		Assert.Contains("GoldLabel \"" + account.Gold.ToString("#,##0") + "\"", screen);
		Assert.Contains("GemLabel \"" + account.Diamond + "\"", screen);
		Assert.Contains("LevelLabel \"" + account.Level + "\"", screen);
		Assert.Contains("BattlePointLabel \"" + account.Bp + "/", screen);
	}

	[Fact]
	public void AConfirmedServerNoticeGoesOnToTheDataAndTheLobby()
	{
		// The notice is set before the game asks for it, and ClickYes lets the login go on to the
		// lobby.
		Player.Servers.Web.ServerNotice = "Server check at 4 am.";
		Until("PopupManager/CommonPopup(Clone)", 20);
		Assert.Contains("Server check at 4 am.", Run("dump PopupManager"));
		Run("send PopupManager/CommonPopup(Clone) ClickYes");
		Account account = BootToLobby();
		Assert.Contains("LevelLabel \"" + account.Level + "\"", Run("dump SceneRoot/Lobby"));
	}
}

public class LoginErrorTests : GameSession
{
	[Fact]
	public void ABannedAccountGetsTheRestrictedPopupWhoseOkQuits()
	{
		CreateAccount("Banned").Banned = "cheating";
		Until("PopupManager/CommonPopup(Clone)", 20);
		Assert.Contains("This account has been restricted.", Run("dump PopupManager"));
		// The restricted popup's only action is ClickNo, which asks the host to quit.
		Run("send PopupManager/CommonPopup(Clone) ClickNo", "wait 1");
		Assert.True(StandIn.Host.QuitRequested);
	}

	[Fact]
	public void MaintenanceShowsItsNoticeAndStopsBeforeTheDownload()
	{
		StandIn.Activity.Maintenance = "<p>back soon</p>";
		try
		{
			Until("SceneRoot/Login/LoginServerMaintain", 20);
			Run("wait 2");
			// Even two seconds after the maintenance view appears, the data download has not been
			// requested.
			Assert.DoesNotContain(Player.Servers.Web.Requests, path => path.Contains("connect.json"));
		}
		finally
		{
			// Reset in finally so maintenance does not stay on for later tests.
			StandIn.Activity.Maintenance = null;
		}
	}
}
