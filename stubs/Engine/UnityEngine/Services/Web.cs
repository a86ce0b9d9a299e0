// Stand-in setting for UnityEngine.WWW: where requests to non-loopback hosts go (the web stand-in), set by the Player.
namespace StandIn
{
	public static class Web
	{
		public static string Host;
	}
}
