// Stands in for the fNbt library, which the package registry does not serve.
using System.IO;
using System.IO.Compression;

namespace fNbt
{
    /// <summary>
    /// Only GZip exists here, and both methods ignore it; fNbt also offers None, ZLib and
    /// AutoDetect.
    /// </summary>
    public enum NbtCompression
    {
        GZip
    }

    // An NBT compound held as gzip bytes.
    public sealed class NbtFile
    {
        public NbtFile()
        {
        }

        public NbtFile(NbtCompound rootTag)
        {
            this.RootTag = rootTag;
        }

        public NbtCompound RootTag { get; set; }

        public void LoadFromBuffer(byte[] buffer, NbtCompression compression)
        {
            using (var input = new GZipStream(new MemoryStream(buffer), CompressionMode.Decompress))
            using (var data = new MemoryStream())
            {
                input.CopyTo(data);
                var position = 0;
                this.RootTag = (NbtCompound)NbtTag.Read(data.ToArray(), ref position);
            }
        }

        public byte[] SaveToBuffer(NbtCompression compression)
        {
            var output = new MemoryStream();
            using (var gzip = new GZipStream(output, CompressionMode.Compress))
                this.RootTag.Write(gzip);
            return output.ToArray();
        }
    }
}
