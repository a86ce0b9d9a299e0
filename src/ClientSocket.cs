/*
 * Keeps one TCP connection to a server and moves packets between it and the caller. Connect opens
 * the socket and starts a background thread that runs NetworkReadProcess. That thread polls
 * Receive every 10 ms, feeds the bytes into a PacketBufferManager, splits them into framed
 * packets, parses a 12-byte header from each and queues a PacketData under a lock on the receive
 * queue. The caller takes packets one at a time with NetReadPacket, and sends by queueing bytes
 * with SendPacket and flushing one entry per NetSendPacket call. Close tears down the socket and
 * thread state under the same lock and reports through the ClosedSocket callback given to Connect.
 */
using UnityEngine;
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

public class ClientSocket
{
    /// <summary>
    /// Invoked by Close with its own destroy argument, after the socket and queues have been torn
    /// down.
    /// </summary>
    public delegate void ClosedSocket(bool destroy);

    /// <summary>
    /// Id the read thread gives, with no payload, to a packet it queues itself when a receive
    /// yields no bytes; NetReadPacket hands it out like any server packet.
    /// </summary>
    public const int PACKET_ID_DISCONNECTED = 1;

    /// <summary>
    /// Set in the constructor; only the Game type makes an exception on the read thread close the
    /// connection.
    /// </summary>
    public NetworkManager.ServerType ServerType;

    /// <summary>
    /// Remembered by Connect so ReConnect can dial the same endpoint; before any Connect the port
    /// is 0 and ReConnect refuses.
    /// </summary>
    private string _ip;
    private int _port;
    private Socket _sock;
    private PacketBufferManager _packetBuffer;
    /// <summary>
    /// Loop condition of the read thread; set by CreateThread and cleared by Close.
    /// </summary>
    private bool _isNetworkThreadRunning;
    private Thread _networkReadThread;
    private ClosedSocket _closedSocket;
    /// <summary>
    /// One 8 KB buffer reused by every Receive, so a returned segment is only valid until the next
    /// Receive; the read thread copies it into the packet buffer straight away.
    /// </summary>
    private byte[] _readBuffer = new byte[1024 * 8];
    /// <summary>
    /// Set by a successful Connect so that NetReadPacket closes the socket once, the first time it
    /// finds the connection gone, then clears it.
    /// </summary>
    private bool _connectCheck;

    /// <summary>
    /// One parsed packet: the header fields sit at offsets 0, 2, 6 and 10 of the framed packet and
    /// the payload starts at offset 12.
    /// </summary>
    public class PacketData
    {
        public UInt16 PacketID;
        public UInt32 PacketOption;
        public UInt32 DataCRC;
        public UInt16 DataSize;
        public byte[] JsonFormatData;
    }

    private Queue<byte[]> _sendPacketQueue = new Queue<byte[]>();
    /// <summary>
    /// Shared by the read thread and the caller; every access, and all of Close, runs inside lock
    /// on this queue.
    /// </summary>
    private Queue<PacketData> _recvPacketQueue = new Queue<PacketData>();
    /// <summary>
    /// Read 및 Send 가능 여부
    /// </summary>
    private bool _readsendCheck = true;

    public ClientSocket(NetworkManager.ServerType serverType)
    {
        this.ServerType = serverType;
    }

    /// <summary>
    /// Returns false with no change if already connected. The ip must parse as an address for the
    /// IPv4 socket created here; the connect is synchronous and blocks the caller. Any exception,
    /// such as a malformed ip or a refused connection, is logged and gives false.
    /// </summary>
    public bool Connect(string ip, int port, ClosedSocket closedSocket)
    {
        if (IsConnected() == true)
        {
            return false;
        }

        try
        {
            _ip = ip;
            _port = port;
            var address = IPAddress.Parse(ip);
            var endPoint = new IPEndPoint(address, port);

            // Close and ReConnect null the socket, so a fresh one is made after either.
            if (null == _sock)
            {
                _sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            }
            _sock.Connect(endPoint);

            if (null == _sock || _sock.Connected == false)
            {
                Singleton<DebugManager>.Instance.LogError("Connect Error");
                return false;
            }

            CreateThread();

            _closedSocket = closedSocket;
            _connectCheck = true;
            _readsendCheck = true;
        }
        catch (Exception e)
        {
            Singleton<DebugManager>.Instance.LogError("[Exception] Connect:" + e.ToString());
            return false;
        }

        return true;
    }

    /// <summary>
    /// A still-connected socket is shut down and dropped so Connect builds a new one, then Connect
    /// runs with the stored address and callback.
    /// </summary>
    public bool ReConnect()
    {
        if (string.Empty != _ip && 0 < _port)
        {
            if (null != _sock && _sock.Connected == true)
            {
                _sock.Shutdown(SocketShutdown.Both);
                _sock.Close();
                _sock = null;
            }

            return Connect(_ip, _port, _closedSocket);
        }

        return false;
    }

    /// <summary>
    /// Returns at once while a read thread is flagged running. Otherwise a new packet buffer
    /// replaces the old one, so bytes left from an earlier connection are dropped, and a thread is
    /// started only if none is recorded.
    /// </summary>
    void CreateThread()
    {
        if (_isNetworkThreadRunning == true)
        {
            return;
        }
        _isNetworkThreadRunning = true;

        _packetBuffer = new PacketBufferManager();
        _packetBuffer.Init(1024 * 6, 12, 1024 * 2);

        if (null == _networkReadThread)
        {
            _networkReadThread = new Thread(NetworkReadProcess);
            _networkReadThread.Start();
        }
    }

    /// <summary>
    /// Blocking read into _readBuffer. Gives a segment over the bytes read, or a default segment
    /// with Count 0 when the peer closed (0 bytes read) or an exception was logged.
    /// </summary>
    public ArraySegment<byte> Receive()
    {
        try
        {
            var readByte = _sock.Receive(_readBuffer, 0, _readBuffer.Length, 0);
            if (readByte == 0)
            {                
                return default(ArraySegment<byte>);
            }

            return new ArraySegment<byte>(_readBuffer, 0, readByte);
        }
        catch (Exception e)
        {
            Singleton<DebugManager>.Instance.LogError("[Exception] Receive:" +  e.ToString());
        }

        return default(ArraySegment<byte>);
    }

    /// <summary>
    /// Writes the whole array synchronously when connected and drops it otherwise; exceptions are
    /// logged, not thrown.
    /// </summary>
    public void Send(byte[] sendData)
    {
        try
        {
            if (null != _sock && _sock.Connected == true)
            {
                _sock.Send(sendData, 0, sendData.Length, SocketFlags.None);
            }
        }
        catch (Exception e)
        {
            Singleton<DebugManager>.Instance.LogError("[Exception] Send:" +  e.ToString());
        }
    }

    /// <summary>
    /// Returns at once unless both a socket and a read thread are recorded, so a second call does
    /// nothing. Clearing _networkReadThread makes the read loop break at its next check, and that
    /// check runs under the same lock, so it cannot interleave with the queues being cleared. The
    /// callback runs while the lock is still held.
    /// </summary>
    public void Close(bool destroy = false)
    {
        lock (_recvPacketQueue)
        {
            if (null == _sock || null == _networkReadThread)
            {
                return;
            }

            if (null != _networkReadThread)
            {
                // No Thread.Abort: the read thread stops once it is no longer _networkReadThread (below).
                _networkReadThread = null;
            }

            _sendPacketQueue.Clear();
            _recvPacketQueue.Clear();

            if (null != _sock && _sock.Connected == true)
            {
                _sock.Shutdown(SocketShutdown.Both);
                _sock.Close();
            }

            _isNetworkThreadRunning = false;
            _sock = null;
            _readsendCheck = false;

            if (null != _closedSocket)
            {
                _closedSocket(destroy);
            }
        }
    }

    public bool IsConnected()
    {
        return (null != _sock && _sock.Connected == true);
    }

    /// <summary>
    /// Copies the list into an array immediately, so later changes to dataSource do not alter the
    /// queued bytes.
    /// </summary>
    public void SendPacket(List<byte> dataSource)
    {
        _sendPacketQueue.Enqueue(dataSource.ToArray());
    }

    /// <summary>
    /// Sends at most one queued packet per call; with three queued, three calls are needed to flush
    /// them.
    /// </summary>
    public void NetSendPacket()
    {
        if (_readsendCheck == false)
            return;

        if (IsConnected() == false)
            return;

        if (_sendPacketQueue.Count > 0)
        {
            var sendData = _sendPacketQueue.Dequeue();
            Send(sendData);        
        }
    }

    void NetworkReadProcess()
    {
        try
        {
            while (_isNetworkThreadRunning)
            {
                if (IsConnected() == false)
                {

                }
                else
                {
                    // Sleeps 10 ms before each blocking Receive.
                    Thread.Sleep(10);
                    ArraySegment<byte> data = Receive();

                    lock (_recvPacketQueue)
                    {
                        // After Close has nulled _networkReadThread, this thread leaves the loop
                        // here without touching the cleared queues.
                        if (Thread.CurrentThread != _networkReadThread) break;
                        if (data.Count > 0)
                        {
                            _packetBuffer.Write(data.Array, data.Offset, data.Count);

                            while (true)
                            {
                                // Read is called until it yields an empty segment, so one receive
                                // can produce no packet (partial frame) or several.
                                var packet = _packetBuffer.Read();
                                if (packet.Count < 1)
                                {
                                    break;
                                }

                                
                                var recvPacketData = new PacketData();
                                // Fields are read with BitConverter, so in the machine's byte
                                // order.
                                recvPacketData.PacketID = BitConverter.ToUInt16(packet.Array, packet.Offset);
                                recvPacketData.PacketOption = BitConverter.ToUInt32(packet.Array, packet.Offset + 2);
                                recvPacketData.DataCRC = BitConverter.ToUInt32(packet.Array, packet.Offset + 6);
                                recvPacketData.DataSize = BitConverter.ToUInt16(packet.Array, packet.Offset + 10);
                                // The payload array is sized by the DataSize field and filled with
                                // every byte after the 12-byte header.
                                recvPacketData.JsonFormatData = new byte[recvPacketData.DataSize];
                                Buffer.BlockCopy(packet.Array, packet.Offset + 12, recvPacketData.JsonFormatData, 0, packet.Count - 12);
                                _recvPacketQueue.Enqueue(recvPacketData);
                            }                        
                        }
                        else
                        {
                            // A receive with no bytes, from a closed peer or a logged exception,
                            // becomes a disconnect packet; the loop itself keeps running.
                            var recvPacketData = new PacketData();
                            recvPacketData.PacketID = PACKET_ID_DISCONNECTED;
                            recvPacketData.DataSize = 0;
                            _recvPacketQueue.Enqueue(recvPacketData);
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
            Singleton<DebugManager>.Instance.LogError("[Exception] NetworkReadProcess:" + e.ToString());

            // Only Game connections are closed here; for other types the thread just ends.
            if (NetworkManager.ServerType.Game == this.ServerType)
            {
                Close();
            }
        }
    }

    /// <summary>
    /// Returns the oldest queued packet, or null when there is none. The first time the connection
    /// is seen gone after Connect, Close runs, clearing the queue and firing the callback, so that
    /// call and later ones return null.
    /// </summary>
    public PacketData NetReadPacket()
    {
        if (_readsendCheck == false)
            return null;

        if (_connectCheck == true && IsConnected() == false)
        {
            Close();
            _connectCheck = false;
        }

        PacketData packetData = null;
        lock (_recvPacketQueue)
        {
            if (_recvPacketQueue.Count > 0)
            {                
                packetData = _recvPacketQueue.Dequeue();
            }
        }        
        return packetData;
    }
}
