// Stand-in for the OneSignal Unity SDK (OneSignal): only the nested types src's vendored OneSignalPlatform.cs names; no push service exists here.
using System.Collections.Generic;

public class OneSignal
{
	public enum LOG_LEVEL
	{
		NONE,
		FATAL,
		ERROR,
		WARN,
		INFO,
		DEBUG,
		VERBOSE,
	}

	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);
}
