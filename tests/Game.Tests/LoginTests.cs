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
		Assert.Contains("GoldLabel \"" + account.Gold.ToString("#,##0") + "\"", screen);
		Assert.Contains("GemLabel \"" + account.Diamond + "\"", screen);
		Assert.Contains("LevelLabel \"" + account.Level + "\"", screen);
		Assert.Contains("BattlePointLabel \"" + account.Bp + "/", screen);
	}
}
