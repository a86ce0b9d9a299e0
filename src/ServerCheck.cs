/// <summary>
/// Plain holder of server-check strings; Platform always returns "android" whatever the data holds.
/// </summary>
public class ServerCheck
{
    public string game;
	public string version;
	public string login_url;
	public string server_notice;
	public string banner;
	public string notice;
	public string data;
	public string resource;

	public string Platform
	{
		get { return "android"; }
	}
}
