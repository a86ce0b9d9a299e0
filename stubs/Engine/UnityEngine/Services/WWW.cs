// Stand-in for UnityEngine.WWW: a GET or form POST over HTTP on a background task; hosts other than loopback go to StandIn.Web.Host, file:// reads the file.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseProxy = false });

		readonly string url;
		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		byte[] data = new byte[0];
		string failure;
		volatile bool done;
		AssetBundle bundle;

		public WWW(string url) : this(url, (HttpContent)null)
		{
		}

		public WWW(string url, WWWForm form) : this(url, new FormUrlEncodedContent(form.fields))
		{
		}

		WWW(string url, HttpContent post)
		{
			this.url = url;
			Task.Run(() => Fetch(post));
		}

		public bool isDone
		{
			get { return done; }
		}

		public float progress
		{
			get { return done ? 1f : 0f; }
		}

		public string error
		{
			get { return done ? failure : null; }
		}

		public byte[] bytes
		{
			get { return done ? data : new byte[0]; }
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(bytes); }
		}

		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(2, 2);
				t.LoadImage(bytes);
				return t;
			}
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (bundle == null && done && failure == null)
				{
					// Any successful download gives an empty bundle here, whatever the bytes hold.
					bundle = AssetBundle.CreateFromMemoryImmediate(data);
				}
				return bundle;
			}
		}

		public void Dispose()
		{
			cancel.Cancel();
		}

		internal static Uri Target(string url)
		{
			Uri uri = new Uri(url.Trim());
			if (uri.IsFile || uri.IsLoopback)
			{
				return uri;
			}
			if (StandIn.Web.Host == null)
			{
				// Fetch catches this, so the request ends with this message as its error instead
				// of reaching the host as Unity would.
				throw new InvalidOperationException("StandIn.Web.Host is not set; " + uri.Host + " is not contacted");
			}
			return new Uri(StandIn.Web.Host.TrimEnd('/') + uri.PathAndQuery);
		}

		async Task Fetch(HttpContent post)
		{
			try
			{
				Uri target = Target(url);
				if (target.IsFile)
				{
					data = File.ReadAllBytes(target.LocalPath);
				}
				else
				{
					HttpRequestMessage request = new HttpRequestMessage(post == null ? HttpMethod.Get : HttpMethod.Post, target);
					request.Content = post;
					using (HttpResponseMessage response = await client.SendAsync(request, cancel.Token))
					{
						data = await response.Content.ReadAsByteArrayAsync(cancel.Token);
						if (!response.IsSuccessStatusCode)
						{
							failure = (int)response.StatusCode + " " + response.ReasonPhrase;
						}
					}
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
			done = true;
		}
	}
}
