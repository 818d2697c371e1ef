/*
 * Reads a seven-byte buffer through one BitStreamReader, with each read starting where the last
 * one stopped.
 */
using System.IO;
using Xunit;

namespace HQMFileConverter.Tests
{
    public class BitStreamReaderTests
    {
        [Fact]
        public void ReadsLowBitFirstAcrossBytes()
        {
            var data = new byte[] { 0xA5, 0x3C, 0xFB, 0xFF, 0xFF, 0xFF, 0x00 };
            var r = new BitStreamReader(new BinaryReader(new MemoryStream(data)));

            Assert.Equal(0x5, r.ReadInt32(4));
            // Bits 4-7 of 0xA5 give A, and bits 0-3 of 0x3C give C.
            Assert.Equal(0xCA, r.ReadInt32(8));
            Assert.True(r.ReadBoolean());
            Assert.Equal(1, r.ReadInt32(3));
            Assert.Equal(-5, r.ReadInt32(32));
            Assert.Null(r.ReadString(8));
        }
    }
}
