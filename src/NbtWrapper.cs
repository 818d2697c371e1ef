/*
 * Pairs a parsed NBT root with raw bytes and a Changed flag, which the NameTag setter sets.
 */
using fNbt;

namespace HQMFileConverter
{
    public sealed class NbtWrapper
    {
        public NbtCompound RootTag { get; set; }
        public byte[] OriginalData { get; set; } = System.Array.Empty<byte>();
        public bool Changed { get; set; }
    }
}
