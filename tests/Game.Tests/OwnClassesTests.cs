/*
 * Unit tests of two classes that run without the game: the packet buffer that reassembles frames
 * from socket writes, and the CSV reader.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class OwnClassesTests
{
	/// <summary>
	/// Builds a frame with a 12-byte header and then the UTF-8 body. The id takes the first two
	/// bytes in BitConverter's byte order, the body length takes bytes 10 and 11 low byte first,
	/// and the rest is zero.
	/// </summary>
	static byte[] Frame(ushort id, string body)
	{
		byte[] json = System.Text.Encoding.UTF8.GetBytes(body);
		byte[] frame = new byte[12 + json.Length];
		BitConverter.GetBytes(id).CopyTo(frame, 0);
		frame[10] = (byte)(json.Length & 0xff);
		frame[11] = (byte)(json.Length >> 8);
		json.CopyTo(frame, 12);
		return frame;
	}

	[Fact]
	public void PacketBufferGivesWholeFramesOnly()
	{
		PacketBufferManager buffer = new PacketBufferManager();
		buffer.Init(16, 12, 2048);
		byte[] first = Frame(1000, "{\"Result\":0}");
		// The first frame is 24 bytes (a 12-byte body). The second has a 71-byte body, making an
		// 83-byte frame.
		byte[] second = Frame(1210, "{\"Result\":0,\"CardIndexList\":[" + new string('1', 40) + "]}");

		// A frame split in two: nothing until its last byte arrives.
		buffer.Write(first, 0, 5);
		Assert.Equal(0, buffer.Read().Count);
		buffer.Write(first, 5, first.Length - 5);
		ArraySegment<byte> packet = buffer.Read();
		Assert.Equal(first.Length, packet.Count);
		Assert.Equal(1000, BitConverter.ToUInt16(packet.Array, packet.Offset));
		Assert.Equal(0, buffer.Read().Count);

		// Two frames joined in one write, past the first buffer size, come out one at a time.
		byte[] joined = new byte[second.Length + first.Length];
		second.CopyTo(joined, 0);
		first.CopyTo(joined, second.Length);
		buffer.Write(joined, 0, joined.Length);
		packet = buffer.Read();
		Assert.Equal(second.Length, packet.Count);
		Assert.Equal(1210, BitConverter.ToUInt16(packet.Array, packet.Offset));
		// The last byte matches, so the frame came out whole.
		Assert.Equal(second[second.Length - 1], packet.Array[packet.Offset + packet.Count - 1]);
		packet = buffer.Read();
		Assert.Equal(first.Length, packet.Count);
		Assert.Equal(0, buffer.Read().Count);
	}

	[Fact]
	public void CsvReaderKeepsQuotedDelimitersQuotesAndLineBreaks()
	{
		TextAsset asset = new TextAsset();
		// The text holds a quoted comma, doubled quotes, a trailing empty field, a quoted line
		// break and a CRLF ending. It also has an empty line that Ignore skips and a last row with
		// no line end.
		asset.text = "a,\"b,c\",\"say \"\"hi\"\"\",\n\"two\nlines\",x\r\n\nlast";
		List<string> row = new List<string>();
		using (CsvFileReader reader = new CsvFileReader(asset, EmptyLineBehavior.Ignore))
		{
			Assert.True(reader.ReadRow(row));
			Assert.Equal(new[] { "a", "b,c", "say \"hi\"", "" }, row);
			Assert.True(reader.ReadRow(row));
			Assert.Equal(new[] { "two\nlines", "x" }, row);
			Assert.True(reader.ReadRow(row));
			Assert.Equal(new[] { "last" }, row);
			Assert.False(reader.ReadRow(row));
		}
	}
}
