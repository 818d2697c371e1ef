/*
 * Loads NBT with every tag type through NbtFile and saves it again.
 */
using fNbt;
using Xunit;

namespace HQMFileConverter.Tests
{
    public class NbtTests
    {
        [Fact]
        public void EveryTagTypeIsReadAndWrittenBack()
        {
            var data = TestData.ItemNbt("Golden");
            var file = new NbtFile();
            file.LoadFromBuffer(TestData.GZip(data), NbtCompression.GZip);

            Assert.Equal("Golden", file.RootTag.Get<NbtCompound>("display").Get<NbtString>("Name").Value);
            // A missing name gives null.
            Assert.Null(file.RootTag.Get<NbtCompound>("missing"));
            // Compared uncompressed, since gzip output need not match the compressed input byte
            // for byte.
            Assert.Equal(data, TestData.GUnzip(file.SaveToBuffer(NbtCompression.GZip)));
        }
    }
}
