/*
 * Decodes a bit-packed stream: ReadInt32 takes bits from a cached byte and fills the result from
 * bit 0 up, and the other readers build on it, so strings and NBT need not start on a byte
 * boundary.
 */
using fNbt;
using System.IO;
using System.Text;

namespace HQMFileConverter
{
    /// <summary>
    /// Reads the HQM bit stream: bits are taken least significant first, a byte at a time.
    /// </summary>
    public sealed class BitStreamReader
    {
        private readonly BinaryReader reader;
        /// <summary>
        /// Carried between calls, so reads of any width share one position in the stream.
        /// </summary>
        private int currentByte;
        private int bitsLeft;

        public BitStreamReader(BinaryReader reader)
        {
            this.reader = reader;
        }

        public int ReadInt32(int bits)
        {
            var value = 0;
            for (var i = 0; i < bits; ++i)
            {
                if (this.bitsLeft == 0)
                {
                    this.currentByte = this.reader.ReadByte();
                    this.bitsLeft = 8;
                }
                // With bitsLeft 8 this takes bit 0, and a 32-bit read fills the sign bit.
                value |= ((this.currentByte >> (8 - this.bitsLeft)) & 1) << i;
                --this.bitsLeft;
            }
            return value;
        }

        public bool ReadBoolean() => this.ReadInt32(1) == 1;

        public string ReadString(int bits)
        {
            var length = this.ReadInt32(bits);
            // A zero length gives null, not an empty string.
            return length == 0 ? null : Encoding.ASCII.GetString(this.ReadBytes(length));
        }

        public NbtWrapper ReadNBT()
        {
            if (!this.ReadBoolean())
                return null;
            var data = this.ReadBytes(this.ReadInt32(15));
            var file = new NbtFile();
            file.LoadFromBuffer(data, NbtCompression.GZip);
            // The raw gzip bytes are kept so that unchanged NBT can be written back as read.
            return new NbtWrapper { OriginalData = data, RootTag = file.RootTag };
        }

        private byte[] ReadBytes(int count)
        {
            var bytes = new byte[count];
            for (var i = 0; i < count; ++i)
                bytes[i] = (byte)this.ReadInt32(8);
            return bytes;
        }
    }
}
