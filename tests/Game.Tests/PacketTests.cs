/*
 * Checks CRC16 against the standard check value for "123456789".
 */
using Xunit;

public class PacketTests
{
	[Fact]
	public void Crc16MatchesTheArcCheckValue()
	{
		byte[] bytes = System.Text.Encoding.ASCII.GetBytes("123456789");
		Assert.Equal(0xBB3D, new CRC16().ComputeChecksum(bytes));
	}
}
