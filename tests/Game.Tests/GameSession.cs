using System;
using System.IO;
using System.Reflection;
using StandIn.Server;
using Xunit;

// Boots the real start in-process on a fresh persistentDataPath, with this device's guest UUID fixed,
// and drives it with the commands a user types.
[Collection("Engine")]
public abstract class GameSession : IDisposable
{
	protected const string DeviceUuid = "test-device-uuid";
	readonly string _folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameSession()
	{
		Directory.CreateDirectory(_folder);
		File.WriteAllText(Path.Combine(_folder, "device-account.json"),
			"{\"DeviceId\":\"0123456789abcdef\",\"GuestId\":\"" + DeviceUuid + "\",\"SignedKey\":\"00000000000000000000000000000000\"}");
		// A new process: the game's process-wide statics start afresh, and the app config has its defaults, but for the
		// startup notice and the rating reward, which the tests of them turn on.
		StandIn.Activity.Config.Clear();
		StandIn.Activity.Config["ShowNotice"] = StandIn.Activity.Config["RateShowFlag"] = "0";
		AppraisalPopup.IsOpenedPopup = false;
		ResetSingletons();
		Player.Boot(_folder);
	}

	// The game's plain singletons ("static readonly T Instance = new T()") outlive a session in this
	// process: each session starts them afresh, as a new start of the app does.
	static void ResetSingletons()
	{
		foreach (Type type in typeof(LogManager).Assembly.GetTypes())
		{
			FieldInfo instance = type.GetField("Instance", BindingFlags.Public | BindingFlags.Static);
			if (instance == null || instance.FieldType != type || !instance.IsInitOnly)
				continue;
			object fresh = Activator.CreateInstance(type, true);
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				field.SetValue(instance.GetValue(null), field.GetValue(fresh));
		}
	}

	protected GameServer Server { get { return Player.Servers.Game; } }

	// Creates this device's account on the server stand-in, as a finished tutorial would.
	protected Account CreateAccount(string name)
	{
		lock (Player.Servers.Game.Sync)
			return Server.CreateAccount(DeviceUuid, name);
	}

	// Creates the account (setup may change it before the login), marks the guided sub-tutorials seen
	// unless asked not to, and runs frames until the lobby stands.
	protected Account BootToLobby(string name = "Tester", bool subTutorialsSeen = true, Action<Account> setup = null)
	{
		Account account = CreateAccount(name);
		if (setup != null)
		{
			lock (Player.Servers.Game.Sync)
				setup(account);
		}
		if (subTutorialsSeen)
		{
			foreach (TutorialManager.Index index in Enum.GetValues(typeof(TutorialManager.Index)))
				UnityEngine.PlayerPrefs.SetInt(index.ToString(), 1);
		}
		Until("SceneRoot/Lobby", 40);
		Run("wait 1");
		return account;
	}

	// Runs frames until the object at path stands, failing after the given seconds.
	protected void Until(string path, float seconds)
	{
		for (float waited = 0; UnityEngine.GameObject.Find(path) == null; waited += 0.2f)
		{
			Assert.True(waited < seconds, "nothing at " + path + " after " + seconds + " s");
			Run("wait 0.2");
		}
	}

	// Runs frames until the dump of path shows text, failing after the given seconds; returns the dump.
	protected string UntilShown(string path, string text, float seconds = 3)
	{
		string screen = Run("dump " + path);
		for (float waited = 0; !screen.Contains(text); waited += 0.2f)
		{
			Assert.True(waited < seconds, "no " + text + " in:\n" + screen);
			screen = Run("wait 0.2", "dump " + path);
		}
		return screen;
	}

	protected string Run(params string[] commands)
	{
		string output = "";
		foreach (string command in commands)
			output += Player.Execute(command);
		return output;
	}

	public void Dispose()
	{
		Player.Stop();
		Directory.Delete(_folder, true);
	}
}
