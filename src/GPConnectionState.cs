/// <summary>
/// Connection states numbered 0 to 3, from unconfigured through connected.
/// </summary>
public enum GPConnectionState {
	STATE_UNCONFIGURED = 0,
	STATE_DISCONNECTED = 1,	
	STATE_CONNECTING = 2,
	STATE_CONNECTED = 3
}
