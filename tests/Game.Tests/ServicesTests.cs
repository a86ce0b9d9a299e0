using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class ServicesTests
{
	static string NewFolder()
	{
		string path = Path.Combine(Path.GetTempPath(), "services-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(path);
		return path;
	}

	[Fact]
	public void PlayerPrefsComeBackFromTheFileUnderPersistentDataPath()
	{
		string saved = Application.persistentDataPath;
		string first = NewFolder();
		string second = NewFolder();
		try
		{
			Application.persistentDataPath = first;
			PlayerPrefs.SetInt("LastServer", 7);
			PlayerPrefs.SetString("UUID", "guest-1");

			Application.persistentDataPath = second;
			Assert.False(PlayerPrefs.HasKey("UUID"));
			Assert.Equal(3, PlayerPrefs.GetInt("LastServer", 3));

			Application.persistentDataPath = first;
			Assert.Equal(7, PlayerPrefs.GetInt("LastServer"));
			Assert.Equal("guest-1", PlayerPrefs.GetString("UUID"));
			Assert.Equal("", PlayerPrefs.GetString("LastServer"));
		}
		finally
		{
			Application.persistentDataPath = saved;
		}
	}

	[Fact]
	public void WwwToAnOutsideHostGoesToTheWebStandInWithPathAndQueryKept()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();

		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		string savedHost = StandIn.Web.Host;
		try
		{
			string asked = null;
			Task.Run(() =>
			{
				for (int i = 0; i < 2; i++)
				{
					HttpListenerContext context = listener.GetContext();
					string path = context.Request.Url.PathAndQuery;
					if (path.StartsWith("/data/"))
					{
						asked = path;
						byte[] body = Encoding.UTF8.GetBytes("{\"ok\":1}");
						context.Response.OutputStream.Write(body, 0, body.Length);
					}
					else
					{
						context.Response.StatusCode = 404;
					}
					context.Response.Close();
				}
			});
			StandIn.Web.Host = "http://127.0.0.1:" + port;

			WWW found = new WWW("http://cdn.example.com/data/connect.json?v=12");
			WWW missing = new WWW("http://cdn.example.com/nothing.json");
			DateTime until = DateTime.Now.AddSeconds(10);
			while ((!found.isDone || !missing.isDone) && DateTime.Now < until)
			{
				Thread.Sleep(10);
			}

			Assert.Equal("/data/connect.json?v=12", asked);
			Assert.Null(found.error);
			Assert.Equal("{\"ok\":1}", found.text);
			Assert.Equal("404 Not Found", missing.error);
		}
		finally
		{
			StandIn.Web.Host = savedHost;
			listener.Stop();
		}
	}
}
