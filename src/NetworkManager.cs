/*
 * Runs the client's networking as a singleton: one socket per server type (game, normal chat,
 * guild chat), coroutine-based HTTP fetches, and a request pipeline that keeps one request
 * outstanding at a time. SendPacket picks a packet's server and queues it. NextSendData sends the
 * oldest queued request and moves it to the sent queue, and further requests wait while one is
 * outstanding. Each frame, Update flushes and reads every socket, matches replies against the sent
 * queue and hands them to callbacks a frame later. A 10-second unscaled timer leads to a reconnect
 * popup or a chat reconnect. Server-pushed RecvMsg packets bypass both queues.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class NetworkManager : Singleton<NetworkManager>
{
	private const uint PACKET_OPTION_ENCRYPTION = 4;
	private const uint PACKET_OPTION_ERROR = 8;

	/// <summary>
	/// True while a sent request awaits its reply. SendPacket only starts a send when this is
	/// false.
	/// </summary>
	private bool _IsSentPacket;
	/// <summary>
	/// Set false while the reply-matching loop dequeues sent entries and true once it finishes. The
	/// catch in ReadAndSendPacket drops one extra sent entry only while it is false, which includes
	/// the time before any reply has ever been matched.
	/// </summary>
	private bool _packetMessageQueueDequeue;

	/// <summary>
	/// Timeout state: while _timeoutCheck is set, Update adds unscaled frame time to
	/// _timeCheckValue and acts once the total passes 10 seconds.
	/// </summary>
	private bool _timeoutCheck;
	private float _timeCheckValue;
	
	/// <summary>
	/// Reassigned from the socket dictionary at the start of every ReadAndSendPacket call, so its
	/// value between calls is not used.
	/// </summary>
	private Dictionary<ServerType, ClientSocket>.ValueCollection.Enumerator _serverEnumerator = default(Dictionary<ServerType, ClientSocket>.ValueCollection.Enumerator);

	public readonly string WEB_URL = "http://static.example/mr/GuardianLeague_Pub_104";

	public enum ServerType
	{
		Game = 0,
		Chat_Normal = 1,
		Chat_Guild = 2,
	}

	/// <summary>
	/// One request in the pipeline: its target server, the packet whose JSON is sent and which
	/// later takes the reply, the reply callback, and whether a non-success result should skip the
	/// default error popup.
	/// </summary>
	private class SendData
	{
		public ServerType ServerType;
		public PacketBase Packet;
		public NetReceiveMessage RecvDelegate;
		public bool ErrorHandle;
	}
	/// <summary>
	/// Requests not yet sent, oldest first; NextSendData always takes index 0.
	/// </summary>
	private List<SendData> _sendDataQueue = new List<SendData>();
	/// <summary>
	/// Requests already sent and awaiting replies, in send order; incoming replies are matched from
	/// its head.
	/// </summary>
	private Queue<SendData> _sentMessageQueue = new Queue<SendData>();
	private Dictionary<ServerType, ClientSocket> _socketDic = new Dictionary<ServerType, ClientSocket>();
	/// <summary>
	/// Indexed by the key index written into each outgoing header and by the DataCRC field of
	/// incoming encrypted packets.
	/// </summary>
	private readonly string[] _aesKeyList = {
		"AES_KEY_PLACEHOLDER_0", 
		"AES_KEY_PLACEHOLDER_1", 
		"AES_KEY_PLACEHOLDER_2", 
		"AES_KEY_PLACEHOLDER_3", 
		"AES_KEY_PLACEHOLDER_4", 
		"AES_KEY_PLACEHOLDER_5", 
		"AES_KEY_PLACEHOLDER_6", 
		"AES_KEY_PLACEHOLDER_7",
		"AES_KEY_PLACEHOLDER_8",
		"AES_KEY_PLACEHOLDER_9"
	};

	public readonly bool PacketEncrypt = false;	// false: the keys above are placeholders, so packets go plain (as web data does with no CryptographyKey)

	public string LoginUrl
	{
		get;
		set;
	}
	public int SendMessageCount
	{
		get{ return _sendDataQueue.Count; }
	}
	public int SentMessageCount
	{
		get{ return _sentMessageQueue.Count; }
	}

	/// <summary>
	/// Creates the socket for a server type on first use and reuses it afterwards. Returns the
	/// socket's own Connect result, or false when the socket is already connected. Each server type
	/// is given its own close handler from the region at the bottom.
	/// </summary>
	public bool Connect(ServerType serverType, string ip, int port)
	{
		ClientSocket socket = null;
		if (false == _socketDic.TryGetValue(serverType, out socket))
		{
			socket = new ClientSocket(serverType);
			_socketDic.Add(serverType, socket);
		}

		if(null != socket && false == socket.IsConnected())
		{
			switch(serverType)
			{
			case ServerType.Game:
				return socket.Connect(ip, port, new ClientSocket.ClosedSocket(ClosedGameSocket));
			case ServerType.Chat_Normal:
				return socket.Connect(ip, port, new ClientSocket.ClosedSocket(ClosedChatNormalSocket));
			case ServerType.Chat_Guild:
				return socket.Connect(ip, port, new ClientSocket.ClosedSocket(ClosedChatGuildSocket));
			}
		}
		return false;
	}
	
	/// <summary>
	/// First drops the unsent requests for this server. For the game server it then closes
	/// everything, including both chat sockets, empties both queues and returns to the Login scene.
	/// For a chat server it closes only that socket with false and resumes sending whatever remains
	/// in the queue.
	/// </summary>
	public void Reconnect(ServerType serverType)
	{
		Debug.LogWarning("Reconnect:" + serverType);
		
		ClientSocket socket = null;
		_socketDic.TryGetValue(serverType, out socket);
		if(null != socket)
		{
			List<SendData> removeDataList = new List<SendData>();
			for (int intI = 0; intI < _sendDataQueue.Count; intI++)
			{
				if (serverType == _sendDataQueue[intI].ServerType)
				{
					removeDataList.Add(_sendDataQueue[intI]);
				}
			}
			for (int intI = 0; intI < removeDataList.Count; intI++)
			{
				_sendDataQueue.Remove(removeDataList[intI]);
			}
			removeDataList.Clear();

			// Clearing this lets the NextSendData calls below, and later SendPacket calls, start a
			// new send even though a reply was still pending.
			_IsSentPacket = false;

			switch(serverType)
			{
			case ServerType.Game:
				socket.Close(true);
				//판과 연맹이 붙어있으므로 같이 끊어진다.
				Singleton<NetworkManager>.Instance.Disconnect(NetworkManager.ServerType.Chat_Normal);
				Singleton<NetworkManager>.Instance.Disconnect(NetworkManager.ServerType.Chat_Guild);
				_sendDataQueue.Clear();
				_sentMessageQueue.Clear();
				Singleton<SceneManager>.Instance.LoadScene("Login", null, true);
				break;
			case ServerType.Chat_Guild:
				socket.Close(false);
				NextSendData();
				break;
			case ServerType.Chat_Normal:
				socket.Close(false);
				NextSendData();
				break;
			}
		}
	}

	/// <summary>
	/// The socket stays in the dictionary, so a later Connect reuses it.
	/// </summary>
	public void Disconnect(ServerType serverType)
	{
		ClientSocket socket = null;
		_socketDic.TryGetValue(serverType, out socket);
		if(null != socket)
		{
			socket.Close(true);
		}
	}

	public bool IsConnected(ServerType serverType)
	{
		ClientSocket socket = null;
		_socketDic.TryGetValue(serverType, out socket);
		if(null != socket)
		{
			return socket.IsConnected();
		}
		return false;
	}
	
	// Download
    public delegate void WWWImageReceiveMessage(string url, Texture2D image);
	/// <summary>
	/// Relative paths are appended to WEB_URL unless fullUrl is set. The callback receives the URL
	/// actually requested, and a null texture when the request failed.
	/// </summary>
	public void WWW_Image(string url, WWWImageReceiveMessage wwwReceiveMessage, bool fullUrl = false)
	{
		if(!fullUrl)
		{
			StartCoroutine(RequestWWW_Image(WEB_URL + url, wwwReceiveMessage));
		}
		else
		{
			StartCoroutine(RequestWWW_Image(url, wwwReceiveMessage));
		}
	}
	IEnumerator RequestWWW_Image(string url, WWWImageReceiveMessage wwwReceiveMessage)
	{
		WWW www = new WWW(url);
		yield return www;

		Texture2D texture = null;
		if (string.IsNullOrEmpty(www.error))
		{
			texture = www.texture;
		}

		if(null != wwwReceiveMessage)
		{
			wwwReceiveMessage(url, texture);
		}
	}

	//얻어온 데이터 입력
	public delegate void WWWReceiveMessage(string text);
	/// <summary>
	/// Fetches text from the web. With a non-null key the body is AES-decrypted; otherwise it is
	/// read as UTF-8. The callback gets an empty string on error or when the body is empty.
	/// </summary>
	public void WWW(string url, string key, WWWReceiveMessage wwwReceiveMessage, bool fullUrl = false)
	{
		if(!fullUrl)
		{
			StartCoroutine(RequestWWW(WEB_URL + url, key, wwwReceiveMessage));
		}
		else
		{
			StartCoroutine(RequestWWW(url, key, wwwReceiveMessage));
		}
	}
	IEnumerator RequestWWW(string url, string key, WWWReceiveMessage wwwReceiveMessage)
	{
		WWW www = new WWW(url);
		yield return www;

		string result = string.Empty;
		if (string.IsNullOrEmpty(www.error))
		{
			if(0 < www.bytes.Length)
			{
				if(null != key)
				{
					result = Util.AES256Cipher.AES_decrypt(www.bytes, key);
				}
				else
				{
					result = System.Text.Encoding.UTF8.GetString(www.bytes);
				}
			}
		}

		if(null != wwwReceiveMessage)
		{
			wwwReceiveMessage(result);
		}
	}

    public delegate void WWWByteReceiveMessage(byte[] data);
	/// <summary>
	/// Byte counterpart of WWW: the callback gets the raw or AES-decrypted bytes, or null on error
	/// or when the body is empty.
	/// </summary>
	public void WWW_Byte(string url, string key, WWWByteReceiveMessage wwwByteReceiveMessage, bool fullUrl = false)
	{
		if(!fullUrl)
		{
			StartCoroutine(RequestWWW_Byte(WEB_URL + url, key, wwwByteReceiveMessage));
		}
		else
		{
			StartCoroutine(RequestWWW_Byte(url, key, wwwByteReceiveMessage));
		}
	}
	IEnumerator RequestWWW_Byte(string url, string key, WWWByteReceiveMessage wwwByteReceiveMessage)
	{
		WWW www = new WWW(url);
		yield return www;

		byte[] result = null;
		if (string.IsNullOrEmpty(www.error))
		{
			if(0 < www.bytes.Length)
			{
				if(null != key)
				{
					result = Util.AES256Cipher.AES_decrypt_byte(www.bytes, key);
				}
				else
				{
					result = www.bytes;
				}
			}
		}

		if(null != wwwByteReceiveMessage)
		{
			wwwByteReceiveMessage(result);
		}
	}

    public delegate void WWWReceiveData(WWWBase recvData);
	public void WWW_Data(WWWBase wwwData, WWWReceiveData wwwReceiveData)
	{
		StartCoroutine(RequestWWW_Data(wwwData, wwwReceiveData));
	}
	/// <summary>
	/// The URL is LoginUrl followed by the request's own part, so LoginUrl must be set first. Error
	/// is recorded on wwwData on every completion, but SetRecvData runs only on success and only
	/// when a callback was given.
	/// </summary>
	IEnumerator RequestWWW_Data(WWWBase wwwData, WWWReceiveData wwwReceiveData)
	{
		string url = LoginUrl + wwwData.GetSendDataUrl();

		WWW www = new WWW(url);
		yield return www;

		string result = string.Empty;
		wwwData.Error = !string.IsNullOrEmpty(www.error);
		if (!wwwData.Error)
		{
			if(0 < www.bytes.Length)
			{
				result = System.Text.Encoding.UTF8.GetString(www.bytes);
			}
		}

		if(null != wwwReceiveData)
		{
			if (!wwwData.Error)
			{
				wwwData.SetRecvData(result);
			}

			wwwReceiveData(wwwData);
		}
	}

	public delegate void NetReceiveMessage(PacketBase packet);
	/// <summary>
	/// Routes by packet id: the listed chat ids go to the normal or guild chat server, and every
	/// other id goes to the game server. When that server is connected, the request is queued and
	/// sent at once if nothing is outstanding. Otherwise it is dropped, and for the game server
	/// only, a popup offers reconnect or quit.
	/// </summary>
	public void SendPacket(PacketBase packet, NetReceiveMessage recvDelegate = null, bool errorHandle = false)
	{
		ServerType serverType = ServerType.Game;
		switch (packet.PacketId)
		{
		case PacketID.SendChatMsg:
		case PacketID.ChatRoomJoin:
		case PacketID.ChatRoomLeave:
		case PacketID.SendChatBattleSupport:
		case PacketID.SetChatUserLeaderCard:
			serverType = ServerType.Chat_Normal;
			break;
		case PacketID.SendGuildChatMsg:
		case PacketID.GuildChatJoin:
		case PacketID.GuildChatLeave:
		case PacketID.SendGuildChatBattleSupport:
		case PacketID.SetGuildChatUserLeaderCard:
			serverType = ServerType.Chat_Guild;
			break;
		default:
			serverType = ServerType.Game;
			break;
		}

		if (IsServerConnected(serverType))
		{
			SendData sendData = new SendData()
			{
				ServerType = serverType,
				Packet = packet,
				RecvDelegate = recvDelegate,
				ErrorHandle = errorHandle
			};
			
			_sendDataQueue.Add(sendData);
			if(false == _IsSentPacket)
			{
				NextSendData();
			}
		}
		else
		{
			Debug.Log("SendPacket IsServerConnected False");
			switch (serverType)
			{
			case ServerType.Game:
				Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Server_Disconnected,
				(bool yes) =>
				{
					if (yes)
					{
						Singleton<NetworkManager>.Instance.Reconnect(ServerType.Game);
					}
					else
					{
						Application.Quit();
					}
				}
				);
				break;
			}
			
			Debug.LogError("Not ServerConnect (SendPacket) : " + serverType);
		}
	}

	/// <summary>
	/// True only when a socket exists for the type and reports itself connected.
	/// </summary>
	private bool IsServerConnected(ServerType serverType)
	{
		bool isServerConnected = true;
		ClientSocket socket = null;
		_socketDic.TryGetValue(serverType, out socket);
		return (null != socket) && (isServerConnected == socket.IsConnected());
	}

	private void StartTimeOutCheck()
	{
		_timeoutCheck = true;
		_timeCheckValue = 0;
	}
	private void EndTimeOutCheck()
	{
		_timeoutCheck = false;
		_timeCheckValue = 0;
	}

	/// <summary>
	/// Sends the oldest queued request: starts the timeout and loading animation, serialises the
	/// packet to UTF-8 JSON and, if posting succeeds, moves it to the sent queue and marks a
	/// request outstanding. With an empty queue it stops the timer and hides the animation instead.
	/// PostSendPacket calls back into this on failure, so a failed entry is skipped and the next
	/// one is tried.
	/// </summary>
	private void NextSendData()
	{
		if (0 < _sendDataQueue.Count)
		{
			StartTimeOutCheck();
			Singleton<LoadingAnimationManager>.Instance.Show(0f);

			SendData sendData = _sendDataQueue[0];
			_sendDataQueue.RemoveAt(0);

			string jsonString = sendData.Packet.GetSendDataJson();
			byte[] bodyData = System.Text.Encoding.UTF8.GetBytes(jsonString);

			if (PostSendPacket(sendData.ServerType, (ushort)sendData.Packet.PacketId, bodyData))
			{
				_sentMessageQueue.Enqueue(sendData);
				_IsSentPacket = true;
			}
		}
		else
		{
			EndTimeOutCheck();
			Singleton<LoadingAnimationManager>.Instance.Hide();
		}
	}

	/// <summary>
	/// Hides the loading animation only if its manager still exists, then closes every socket with
	/// true.
	/// </summary>
	public override void OnDestroy()
	{
		base.OnDestroy();

		if(null != LoadingAnimationManager.Instance)
		{
			EndTimeOutCheck();
			Singleton<LoadingAnimationManager>.Instance.Hide();
		}

		foreach (var socket in _socketDic)
		{
			socket.Value.Close(true);
		}
	}

	/// <summary>
	/// Pumps the sockets every frame, then advances the timeout. On timeout, the oldest sent
	/// request is removed to learn its server, with Game used when none is left. A game timeout
	/// asks the user to reconnect or quit; a chat timeout reconnects that chat directly.
	/// </summary>
	void Update ()
	{
		ReadAndSendPacket();

		if(_timeoutCheck)
		{
			_timeCheckValue += Time.unscaledDeltaTime;
			if(10f < _timeCheckValue)
			{
				ServerType type = ServerType.Game;
				if(0 < _sentMessageQueue.Count)
				{
					SendData sendData = _sentMessageQueue.Dequeue();
					type = sendData.ServerType;
				}

				EndTimeOutCheck();

				if(ServerType.Game == type)
				{
					Debug.Log("Update timeoutCheck Game");
					Singleton<PopupManager>.Instance.ShowMessage("Connection timed out due to network latency. please try again later.", PopupTitle.Inbox, PopupType.YesOrNo,
					(bool yes) =>
					{
						if(yes)
						{
							NetworkManager.Instance.Reconnect(ServerType.Game);
						}
						else
						{
							Application.Quit();
						}
					});
				}
				else
				{
					Singleton<LoadingAnimationManager>.Instance.Hide(true);
					Reconnect(type);
				}
			}
		}
	}

	/// <summary>
	/// Frames a packet as packet id (2 bytes), option (4), key index (4), body length (2), then the
	/// body, with each number in BitConverter's machine byte order. A 300-byte body gives a
	/// 312-byte frame. The length is cast to ushort, so a 70000-byte body would be recorded as
	/// 4464.
	/// </summary>
	private bool PostSendPacket(ServerType serverType, ushort packetID, byte[] bodyData)
	{
		uint packetOption = 0;
		uint aesKeyIndex = 0;
		
		try
		{
			if (PacketEncrypt)
			{
				packetOption = PACKET_OPTION_ENCRYPTION;
				// Random.Range with ints excludes the upper bound, so the index is 0 to 9 for the
				// ten entries; the chosen index goes into the header.
				aesKeyIndex = (uint)UnityEngine.Random.Range(0, _aesKeyList.Length);
				bodyData = Util.AES256Cipher.AES_encrypt_byte(bodyData, _aesKeyList[aesKeyIndex]);
			}
		}
		catch(Exception ex)
		{
			Debug.LogError("Error Encrypt (PostSendPacket) : " + ex);

			// The next queued request is tried, and returning false keeps this one out of the sent
			// queue.
			NextSendData();
			return false;
		}

		List<byte> sendData = new List<byte>();
		sendData.AddRange(BitConverter.GetBytes(packetID));
		sendData.AddRange(BitConverter.GetBytes(packetOption));
		sendData.AddRange(BitConverter.GetBytes(aesKeyIndex));
		sendData.AddRange(BitConverter.GetBytes((ushort)bodyData.Length));
		sendData.AddRange(bodyData);
	
		ClientSocket socket = null;
		_socketDic.TryGetValue(serverType, out socket);
		if(null != socket && socket.IsConnected())
		{
			socket.SendPacket(sendData);
		}
		else
		{
			Debug.LogError("Not ServerConnect (PostSendPacket) : " + serverType);

			NextSendData();
			return false;
		}
		return true;
	}

	/// <summary>
	/// For each socket, flushes outgoing data, then reads at most one packet per call and decodes
	/// it by its option. An encrypted packet is decrypted with the key picked by DataCRC, an error
	/// option is handled as a dropped connection, and anything else is read as plain UTF-8.
	/// Exceptions are logged per socket, so one failing socket does not stop the others.
	/// </summary>
	private void ReadAndSendPacket()
	{
		_serverEnumerator = _socketDic.Values.GetEnumerator();
		while(_serverEnumerator.MoveNext())
		{
			try
			{
				_serverEnumerator.Current.NetSendPacket();
			}
			catch(Exception e)
			{
				Singleton<DebugManager>.Instance.LogError("ReadAndSendPacket NetSendPacket : " + e.ToString());
			}
			
			try
			{
				ClientSocket.PacketData packet = _serverEnumerator.Current.NetReadPacket();
				if (null != packet)
				{
					string jsonString = string.Empty;
					switch (packet.PacketOption)
					{
					case PACKET_OPTION_ENCRYPTION:
						jsonString = System.Text.Encoding.UTF8.GetString(Util.AES256Cipher.AES_decrypt_byte(packet.JsonFormatData, _aesKeyList[packet.DataCRC]));
						break;
					case PACKET_OPTION_ERROR:
					{
						switch (_serverEnumerator.Current.ServerType)
						{
						case ServerType.Chat_Normal:
						case ServerType.Chat_Guild:
							{
								Reconnect(_serverEnumerator.Current.ServerType);
							}
							// continue moves on to the next socket, skipping dispatch for this
							// packet.
							continue;

						case ServerType.Game:
							Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Server_Disconnected,
							(bool yes) =>
							{
								if (yes)
								{
									Singleton<NetworkManager>.Instance.Reconnect(ServerType.Game);
								}
								else
								{
									Application.Quit();
								}
                            });
							// return ends this frame's pass, so sockets later in the dictionary
							// are not read until the next Update.
							return;
						}
                    }
                    break;
					default:
						jsonString = System.Text.Encoding.UTF8.GetString(packet.JsonFormatData);
						break;
					}

					switch((PacketID)packet.PacketID)
					{
					// Server-pushed message: it is not matched against the sent queue and does not
					// clear _IsSentPacket, so any outstanding request keeps waiting.
					case PacketID.RecvMsg:
					{
						SendData recvData = new SendData();
						recvData.Packet = new PacketRecvMsg();
						recvData.Packet.SetRecvData(jsonString);

						PacketRecvMsg packetRecvMsg = recvData.Packet as PacketRecvMsg;
						if ((int)ResultID.Succeed == packetRecvMsg.Recv.Result)
						{
							// A successful ForceLogout, Kick or UpdateUserInfo is handled here and
							// returns. Every other message, including failed ones, falls through
							// to the log and purchase managers.
							switch (packetRecvMsg.Recv.MsgId)
							{
							case (int)Type_MsgId.ForceLogout:
								Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Connection_Restricted,
								(bool yes) =>
								{
									Application.Quit();
								});
								return;
							case (int)Type_MsgId.Kick:
								//다른기기 서버, 계정
								Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Connection_Kick,
																			 (bool yes) =>
								{
									Singleton<NetworkManager>.Instance.Reconnect(ServerType.Game);
								});
								return;
							case (int)Type_MsgId.UpdateUserInfo:
								LogManager.Instance.RecvMsg(recvData.Packet);
								UserData userData = packetRecvMsg.Recv.GetData<UserData>();
								UserManager.Instance.UserData.Diamond = userData.Diamond;
								UserManager.Instance.UserData.Gold = userData.Gold;
								UserManager.Instance.UserData.Level = userData.Level;
								UserManager.Instance.UserData.Exp = userData.Exp;
								UserManager.Instance.UserData.Gp = userData.Gp;
								UserManager.Instance.UserData.Bp = userData.Bp;
								UserManager.Instance.UserData.ChargeBp = userData.ChargeBp;
								UserManager.Instance.UserData.Medal = userData.Medal;
								UserManager.Instance.UserData.GuildStuff = userData.GuildStuff;
								// Only the Lobby scene is told to refresh. DontRequireReceiver
								// keeps BroadcastMessage from raising an error when no component
								// handles the message.
								if ("Lobby" == Singleton<SceneManager>.Instance.CurrentSceneName)
								{
									Singleton<SceneManager>.Instance.CurrentScene.BroadcastMessage(MessageID.LobbyMsg.UpdateUserData.ToString(), SendMessageOptions.DontRequireReceiver);
								}
								return;
							}
                        }
                        LogManager.Instance.RecvMsg(recvData.Packet);
						PurchaseManager.Instance.RecvMsg(recvData.Packet);
						break;
					}
					// Reply to a request: sent entries are dequeued until one with the same packet
					// id is found, and each mismatched entry met on the way is logged and
					// discarded. For example, with sent ids [A, B] and a reply for B, A is dropped
					// and B is delivered. An empty queue makes Dequeue throw, which the catch
					// below handles. Afterwards the next queued request is sent.
					default:
					{
						_packetMessageQueueDequeue = false;
						do
						{
							SendData sentData = _sentMessageQueue.Dequeue();
							if ((int)sentData.Packet.PacketId == packet.PacketID)
							{
								NetRecvPacket(packet.PacketID, jsonString, sentData);
								break;
							}
							Debug.Log("sentData.Packet.PacketId["+ sentData.Packet.PacketId +"] != (PacketID)packet.PacketID["+ (PacketID)packet.PacketID +"]");
						}while(0 < _sentMessageQueue.Count);
						_packetMessageQueueDequeue = true;

						_IsSentPacket = false;
						NextSendData();
					}
					break;
					}
				}
			}
			catch(Exception e)
			{
				Singleton<DebugManager>.Instance.LogError("ReadAndSendPacket : " + e.ToString());
				Singleton<DebugManager>.Instance.SendBug(string.Format("PacketReadException"), 0, e.ToString());
				// Drops one sent entry unless the matching loop had completed, then resumes
				// sending if no request is outstanding.
				if(false == _packetMessageQueueDequeue && 0 < _sentMessageQueue.Count)
				{
					_sentMessageQueue.Dequeue();
				}

				if(false == _IsSentPacket)
				{
					NextSendData();
				}
			}
		}
	}

	private void NetRecvPacket(int packetId, string result, SendData sentData)
	{
		StartCoroutine(NetRecvPacket_Coroutine(packetId, result, sentData));
	}

	/// <summary>
	/// Delivers the reply one frame later: fills the packet from the JSON and calls the callback.
	/// It then shows an error popup for a non-success result unless ErrorHandle was set. If
	/// anything throws, the error is reported and the callback is called with null.
	/// </summary>
	private IEnumerator NetRecvPacket_Coroutine(int packetId, string result, SendData sentData)
	{
        yield return null;

        if (null != sentData)
        {
            try
            {
                sentData.Packet.SetRecvData(result);

                if (null != sentData.RecvDelegate)
                {
                    sentData.RecvDelegate(sentData.Packet);
                }

                if (false == sentData.ErrorHandle)
                {
                    if ((int)ResultID.Succeed != sentData.Packet.RecvBase.Result)
                    {
                        Singleton<PopupManager>.Instance.ShowErrorMessage((PacketID)packetId, sentData.Packet.RecvBase.Result);
                    }
                }
            }
            catch (Exception e)
            {
                Singleton<DebugManager>.Instance.LogError("NetRecvPacket_Coroutine : " + e.ToString());
                Singleton<DebugManager>.Instance.SendBug(string.Format("PacketException"), 0, e.ToString());
                if (null != sentData.RecvDelegate)
                {
                    sentData.RecvDelegate(null);
                }
            }
		}
		else
		{
			Singleton<DebugManager>.Instance.SendBug(string.Format("PacketData Null"), 0, "PacketId:" + packetId.ToString());
		}
	}

#region Packet Receive Callback
	/// <summary>
	/// Acts only when destroy is false: pending sent requests are forgotten and the user chooses
	/// between reconnecting and quitting.
	/// </summary>
	private void ClosedGameSocket(bool destroy)
	{
		if (false == destroy)
		{
            _sentMessageQueue.Clear();
			Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Server_Disconnected,
				                                         (bool yes) =>
			{
				if (yes)
				{
					Singleton<NetworkManager>.Instance.Reconnect(ServerType.Game);
				}
				else
				{
					Application.Quit();
				}
			});
		}
	}

	/// <summary>
	/// On a close with destroy false, rejoins the user's chat room; the guild handler below does
	/// the same for guild chat.
	/// </summary>
	private void ClosedChatNormalSocket(bool destroy)
	{
		Debug.Log("ClosedChatNormalSocket:" + destroy);
		if (false == destroy)
		{
			LogManager.Instance.JoinChatRoom(LogManager.Instance.UserChatId, true);
		}
	}

	private void ClosedChatGuildSocket(bool destroy)
	{
		Debug.Log("ClosedChatGuildSocket:" + destroy);
		if (false == destroy)
		{
			LogManager.Instance.JoinGuildChat();
		}
	}
#endregion
}
