/*
 * Checks Crc32 against the well-known CRC-32 check value for "123456789", and expects zero for
 * empty input.
 */
using System.Text;
using NullFX.Security;
using Xunit;

public class CrcTests
{
    [Fact]
    public void ChecksumIsTheStandardCrc32()
    {
        var crc = new Crc32();
        Assert.Equal(0xCBF43926u, crc.ComputeChecksum(Encoding.ASCII.GetBytes("123456789")));
        Assert.Equal(0u, crc.ComputeChecksum(new byte[0]));
    }
}
