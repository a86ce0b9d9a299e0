// Stand-in for the game and chat servers' socket layer: 12-byte little-endian header (u16 id, u32 option, u32 key index, u16 body length), JSON body, one reply per request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIn.Server
{
	public class ReceivedPacket
	{
		public int Id;
		public int UserId;
		public string Body;
	}

	public class PacketServer
	{
		public const int RecvMsg = 3300;

		public delegate object Handler(Session session, JObject body);

		protected readonly Dictionary<int, Handler> handlers = new Dictionary<int, Handler>();
		readonly List<Session> _sessions = new List<Session>();
		readonly string _name;
		TcpListener _listener;

		// One lock for every server's state: handlers run one at a time.
		public readonly object Sync;
		public readonly List<ReceivedPacket> Received = new List<ReceivedPacket>();
		public int Port { get; private set; }

		public PacketServer(string name, object sync)
		{
			_name = name;
			Sync = sync;
		}

		public void Start()
		{
			_listener = new TcpListener(IPAddress.Loopback, 0);
			_listener.Start();
			Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
			new Thread(Accept) { IsBackground = true, Name = _name }.Start();
		}

		public void Stop()
		{
			_listener.Stop();
			lock (_sessions)
			{
				foreach (Session session in _sessions)
				{
					session.Close();
				}
				_sessions.Clear();
			}
		}

		void Accept()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = _listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				Session session = new Session(client);
				lock (_sessions)
				{
					_sessions.Add(session);
				}
				new Thread(() => Read(session)) { IsBackground = true, Name = _name + " session" }.Start();
			}
		}

		void Read(Session session)
		{
			byte[] header = new byte[12];
			try
			{
				while (session.ReadFully(header))
				{
					int id = BitConverter.ToUInt16(header, 0);
					byte[] body = new byte[BitConverter.ToUInt16(header, 10)];
					if (!session.ReadFully(body))
					{
						break;
					}
					Receive(session, id, Encoding.UTF8.GetString(body));
				}
			}
			catch (IOException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
			lock (Sync)
			{
				Closed(session);
			}
			lock (_sessions)
			{
				_sessions.Remove(session);
			}
		}

		void Receive(Session session, int id, string json)
		{
			lock (Sync)
			{
				object reply = new { Result = Result.Unknown };
				try
				{
					JObject body = string.IsNullOrEmpty(json) ? new JObject() : JObject.Parse(json);
					Received.Add(new ReceivedPacket { Id = id, UserId = body.Value<int?>("UserId") ?? 0, Body = json });

					Handler handler;
					if (handlers.TryGetValue(id, out handler))
					{
						reply = handler(session, body);
					}
					else
					{
						Console.WriteLine(_name + ": unhandled packet " + id + " " + json);
					}
				}
				catch (Exception e)
				{
					Console.WriteLine(_name + ": packet " + id + " failed: " + e);
				}
				session.Send(id, reply);
			}
		}

		protected virtual void Closed(Session session)
		{
		}

		// Pushes a RecvMsg to every open session logged in as the account.
		public void Push(Account account, object message)
		{
			Push(session => session.Account == account, message);
		}

		// Pushes body as RecvMsg to every open session that to picks.
		protected void Push(Func<Session, bool> to, object body)
		{
			lock (_sessions)
			{
				foreach (Session session in _sessions)
				{
					if (to(session))
					{
						session.Send(RecvMsg, body);
					}
				}
			}
		}

		// The client reads the push as its RecvMsg packet: Result, MsgId, Created (unix seconds), LogId, Data.
		public static object Message(int msgId, ulong logId, object data)
		{
			return new { Result = Result.Succeed, MsgId = msgId, Created = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), LogId = logId, Data = data };
		}
	}

	public class Session
	{
		readonly TcpClient _client;
		readonly NetworkStream _stream;

		public Account Account;

		public Session(TcpClient client)
		{
			_client = client;
			_stream = client.GetStream();
		}

		public bool ReadFully(byte[] buffer)
		{
			int read = 0;
			while (read < buffer.Length)
			{
				int count = _stream.Read(buffer, read, buffer.Length - read);
				if (count == 0)
				{
					return false;
				}
				read += count;
			}
			return true;
		}

		public void Send(int id, object body)
		{
			byte[] json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
			byte[] frame = new byte[12 + json.Length];
			BitConverter.GetBytes((ushort)id).CopyTo(frame, 0);
			BitConverter.GetBytes((ushort)json.Length).CopyTo(frame, 10);
			json.CopyTo(frame, 12);
			lock (_stream)
			{
				try
				{
					_stream.Write(frame, 0, frame.Length);
				}
				catch (IOException)
				{
				}
				catch (ObjectDisposedException)
				{
				}
			}
		}

		public void Close()
		{
			_client.Close();
		}
	}
}
