using System;
using System.IO;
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
		Player.Boot(_folder);
	}

	protected GameServer Server { get { return Player.Servers.Game; } }

	// Creates this device's account on the server stand-in, as a finished tutorial would.
	protected Account CreateAccount(string name)
	{
		lock (Player.Servers.Game.Sync)
			return Server.CreateAccount(DeviceUuid, name);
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
