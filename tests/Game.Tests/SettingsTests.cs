/*
 * Checks the settings popup and the debug panel. SettingsTests reads labels from the popup's dump,
 * flips switches, and checks the results in the client's sound manager and PlayerPrefs. It also
 * captures console output to see which outside calls the game made. DebugPanelTests compares what
 * the debug tools do to the server's Account with the game's data tables read from disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using StandIn.Server;
using Xunit;

public class SettingsTests : GameSession
{
	const string Panel = "PopupManager/SettingPanel(Clone)";

	void OpenSettings()
	{
		Run("send SceneRoot/menus Touched_Menu", "send SceneRoot/menus/BottomMenuPanel(Clone) Setting");
		Until(Panel, 5);
		Run("wait 0.2");
	}

	// What the game writes to the log (OpenURL, the Android calls) while the commands run.
	string Logged(params string[] commands)
	{
		return Logged(() => Run(commands));
	}

	string Logged(Action action)
	{
		// Console output goes to a synchronized writer only while the action runs, so whole lines
		// from any thread land in it. The finally block restores the previous writer even when an
		// assert inside throws.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(TextWriter.Synchronized(log));
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	int Logins()
	{
		// Counts the 1000 packets the server has received. The boot accounts for one of them.
		lock (Server.Sync)
			return Server.Received.Count(p => p.Id == 1000);
	}

	[Fact]
	public void TheSettingsShowTheAccountSwitchSoundLinkNowhereOpenTheLinksAndSwitchToTheGuest()
	{
		BootToLobby();
		OpenSettings();
		string screen = Run("dump " + Panel);
		Assert.Contains("IGGID \"JALVEDOR ID : " + DeviceUuid + "\"", screen);
		Assert.Contains("Version \"Version : " + File.ReadAllText(Path.Combine(Player.Root, "Resources", "version.txt")).Trim() + "\"", screen);
		Assert.Contains("LinkButton", screen);
		Assert.DoesNotContain("SwitchButton", screen);
		// Before any click, Sound shows its Off label.
		Assert.Contains("OffLabel", Run("dump " + Panel + "/Sound"));

		Run("send " + Panel + " ClickSound", "send " + Panel + " ClickNotification_FullAp", "wait 0.5");
		Assert.Contains("OnLabel", Run("dump " + Panel + "/Sound"));
		Assert.Contains("OnLabel", Run("dump " + Panel + "/Notification_FullAp"));
		// After the clicks the test expects On labels together with BGM disabled and the
		// notification pref stored as 0. The default of 1 passed to GetInt makes a missing key
		// fail the check.
		Assert.False(Singleton<SoundManager>.Instance.IsEnableBGM);
		Assert.Equal(0, UnityEngine.PlayerPrefs.GetInt("PlayerSetting_Notification_FullAp", 1));

		Assert.Contains("Android: LinkGoogleAccount", Logged("send " + Panel + " ClickGoogleLink", "wait 1"));
		// Linking is only logged as the Android call. The panel still offers LinkButton
		// afterwards.
		Assert.Contains("LinkButton", Run("dump " + Panel));

		string links = Logged("send " + Panel + " ClickTermsOfService", "send " + Panel + " ClickPrivacyPolicy", "send " + Panel + " ClickSendATicket");
		Assert.Contains("OpenURL: " + PlayerSettingManager.Instance.TermsOfService, links);
		Assert.Contains("OpenURL: " + PlayerSettingManager.Instance.PrivacyPolicy, links);
		Assert.Contains("OpenURL: http://service.publisher.example/?gid=YOUR_GAME_ID&signed_key=00000000000000000000000000000000", links);

		// The switch must log in once more, going through the login scene back to the lobby, which
		// raises the count from 1 to 2.
		Assert.Equal(1, Logins());
		string switched = Logged(() =>
		{
			Run("send " + Panel + " ClickGoogleSwitch");
			Until("SceneRoot/Login", 10);
			Until("SceneRoot/Lobby", 20);
		});
		Assert.Contains("Android: SwitchGoogleAccount", switched);
		Assert.Contains("Reconnect:Game", switched);
		Assert.Contains("Android: JALVEDORGuestLogin", switched);
		Assert.Equal(2, Logins());
	}

	[Fact]
	public void ASwitchSurvivesARestart()
	{
		BootToLobby();
		OpenSettings();
		Run("send " + Panel + " ClickSoundEffect", "wait 0.5");
		Assert.Contains("OnLabel", Run("dump " + Panel + "/SoundEffect"));

		// Stopping and booting again on the same persistent data path restarts the client over its
		// saved settings.
		Player.Stop();
		Player.Boot(UnityEngine.Application.persistentDataPath);
		BootToLobby();
		OpenSettings();
		Assert.Contains("OnLabel", Run("dump " + Panel + "/SoundEffect"));
		// Sound was never touched, so it is still Off after the restart.
		Assert.Contains("OffLabel", Run("dump " + Panel + "/Sound"));
		Assert.False(Singleton<SoundManager>.Instance.IsEnableEffect);
	}
}

public class DebugPanelTests : GameSession
{
	static IEnumerable<int> Indexes(string table)
	{
		// Returns a table file's index column in ascending order. The gifts are compared against
		// this list.
		return JObject.Parse(File.ReadAllText(Path.Combine(Player.Root, "Resources", "Data", table + ".json")))["data"].Select(row => (int)row["index"]).OrderBy(i => i);
	}

	[Fact]
	public void ThreeTapsOpenTheDebugPanelAndGetAllCardsSendsAGiftOfEveryMissingCardAndPet()
	{
		Account me = BootToLobby();
		List<Gift> before = me.Gifts.ToList();
		// Two taps leave the list closed, and the third opens it.
		Run("send DebugPanel ClickDebug", "send DebugPanel ClickDebug");
		Assert.DoesNotContain("ListPanel", Run("dump DebugPanel"));
		Run("send DebugPanel ClickDebug");
		Assert.Contains("ListPanel", Run("dump DebugPanel"));

		Run("send DebugPanel RequestGetAllCard", "wait 3");
		lock (Server.Sync)
		{
			List<Gift> sent = me.Gifts.Except(before).ToList();
			// Gifts of item type 4 must match exactly the cards the account lacks, and type 5
			// exactly the pets it has no monster of. Both lists are compared in index order.
			Assert.Equal(Indexes("Card").Where(card => !me.Cards.ContainsKey(card)), sent.Where(g => g.ItemType == 4).Select(g => g.ItemCode).OrderBy(c => c));
			Assert.Equal(Indexes("Pet").Where(pet => me.Monsters.Values.All(m => m.Index != pet)), sent.Where(g => g.ItemType == 5).Select(g => g.ItemCode).OrderBy(c => c));
			Assert.All(sent, g => Assert.Equal(1, g.ItemCount));
		}
		Run("send DebugPanel ClickClosePanel");
		Assert.Contains("ButtonPanel", Run("dump DebugPanel"));
	}

	// Stages 1-1-1 and 1-1-2 (Easy, 3 AP each) are started and cleared in turn; with AP for only the first,
	// the second start's Error_NotEnough_Bp buys the refill with gems and starts it again.
	[Fact]
	public void AllStageClearClearsEachStageInTurnAndRefillsApWithGems()
	{
		Account me = BootToLobby(setup: a =>
		{
			a.Bp = 3;
			a.Diamond = 10;
		});
		Run("send DebugPanel ClickAllStageClear");
		// Polls the client's cleared-stage map every 0.2 s for stage 1-1-2 and fails after 5 s of
		// waits. ContainsKey(1) is checked first so the nested lookup cannot throw before province
		// 1 exists.
		for (float waited = 0; !UserManager.Instance.UserData.ClearedStageInfo.ContainsKey(1) || !UserManager.Instance.UserData.ClearedStageInfo[1][1].ContainsKey(2); waited += 0.2f)
		{
			Assert.True(waited < 5, "stage 1-1-2 not cleared");
			Run("wait 0.2");
		}
		Run("wait 0.5");

		lock (Server.Sync)
		{
			// Only ids 1700, 1701 and 1630 are kept, in arrival order. The expected run is a start
			// and a report, a refused start, 1630, then a start and a report again.
			Assert.Equal(new[] { 1700, 1701, 1700, 1630, 1700, 1701 }, Server.Received.Select(p => p.Id).Where(id => id == 1700 || id == 1701 || id == 1630));
			Assert.Equal(2, me.ClearedStages[1][1][1]);
			Assert.Equal(2, me.ClearedStages[1][1][2]);
			// All 10 gems went to the refill, and the client's AP must match the server's
			// afterwards.
			Assert.Equal(0, me.Diamond);
			Assert.Equal(me.Bp, UserManager.Instance.UserData.Bp);
		}
	}
}
