using System;

/// <summary>
/// Collects the bytes read from a socket and hands them back one whole packet at a time. A packet
/// is a header of headerSize bytes, ending with the body size (u16, little-endian), then the body.
/// The buffer grows when a write does not fit.
/// </summary>
public class PacketBufferManager
{
	private byte[] _buffer;
	private int _headerSize;
	private int _readPos;
	private int _writePos;

	public bool Init(int bufferSize, int headerSize, int maxPacketSize)
	{
		_buffer = new byte[bufferSize];
		_headerSize = headerSize;
		_readPos = 0;
		_writePos = 0;
		return true;
	}

	public bool Write(byte[] data, int offset, int count)
	{
		if (_buffer.Length - _writePos < count)
		{
			// Moves the unread bytes to the front, into a larger buffer when they still don't fit.
			int used = _writePos - _readPos;
			byte[] target = _buffer;
			if (_buffer.Length < used + count)
			{
				target = new byte[Math.Max(_buffer.Length * 2, used + count)];
			}
			Buffer.BlockCopy(_buffer, _readPos, target, 0, used);
			_buffer = target;
			_readPos = 0;
			_writePos = used;
		}

		Buffer.BlockCopy(data, offset, _buffer, _writePos, count);
		_writePos += count;
		return true;
	}

	/// <summary>
	/// The next whole packet (header and body), or an empty segment when none is complete yet.
	/// The segment points into the buffer and stays valid until the next Write.
	/// </summary>
	public ArraySegment<byte> Read()
	{
		int used = _writePos - _readPos;
		if (used < _headerSize)
		{
			return default(ArraySegment<byte>);
		}

		int bodySize = _buffer[_readPos + _headerSize - 2] | (_buffer[_readPos + _headerSize - 1] << 8);
		int packetSize = _headerSize + bodySize;
		if (used < packetSize)
		{
			return default(ArraySegment<byte>);
		}

		ArraySegment<byte> packet = new ArraySegment<byte>(_buffer, _readPos, packetSize);
		_readPos += packetSize;
		return packet;
	}
}
