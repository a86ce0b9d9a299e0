// Stand-in for NGUI (EventDelegate): a callback kept in a list such as UITweener.onFinished.
public class EventDelegate
{
	public delegate void Callback();

	internal readonly Callback callback;

	public EventDelegate(Callback call)
	{
		callback = call;
	}

	internal void Execute()
	{
		if (callback != null)
		{
			callback();
		}
	}
}
