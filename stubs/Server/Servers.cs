// Stand-in servers: the login web host and CDN, the game server and the chat servers (loopback only).
namespace StandIn.Server
{
	public static class Servers
	{
	}
}
