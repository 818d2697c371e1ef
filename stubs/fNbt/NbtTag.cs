// Stands in for the fNbt library, which the package registry does not serve.
using System;
using System.IO;
using System.Text;

namespace fNbt
{
    public abstract class NbtTag
    {
        public string Name { get; set; }

        internal abstract byte TagType { get; }

        internal abstract void WritePayload(Stream stream);

        internal void Write(Stream stream)
        {
            stream.WriteByte(this.TagType);
            WriteString(stream, this.Name);
            this.WritePayload(stream);
        }

        internal static NbtTag Read(byte[] data, ref int position)
        {
            var tagType = data[position++];
            var name = ReadString(data, ref position);
            switch (tagType)
            {
                case 8:
                    return new NbtString(name, ReadString(data, ref position));
                case 10:
                    var compound = new NbtCompound(name);
                    while (data[position] != 0)
                        compound.Add(Read(data, ref position));
                    ++position;
                    return compound;
                // Every type except String and Compound becomes a raw tag here that holds its
                // payload bytes, whereas fNbt builds a typed tag such as NbtInt or NbtList.
                default:
                    var start = position;
                    Skip(tagType, data, ref position);
                    var payload = new byte[position - start];
                    Array.Copy(data, start, payload, 0, payload.Length);
                    return new NbtRawTag(name, tagType, payload);
            }
        }

        internal static void WriteString(Stream stream, string value)
        {
            var bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            stream.WriteByte((byte)(bytes.Length >> 8));
            stream.WriteByte((byte)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }

        private static string ReadString(byte[] data, ref int position)
        {
            var length = data[position] << 8 | data[position + 1];
            var value = Encoding.UTF8.GetString(data, position + 2, length);
            position += 2 + length;
            return value;
        }

        private static int ReadInt32(byte[] data, int position) =>
            data[position] << 24 | data[position + 1] << 16 | data[position + 2] << 8 | data[position + 3];

        // Moves past one payload of the given tag type.
        private static void Skip(byte tagType, byte[] data, ref int position)
        {
            switch (tagType)
            {
                case 1: position += 1; break;
                case 2: position += 2; break;
                case 3: case 5: position += 4; break;
                case 4: case 6: position += 8; break;
                case 7: position += 4 + ReadInt32(data, position); break;
                case 8: ReadString(data, ref position); break;
                case 11: position += 4 + 4 * ReadInt32(data, position); break;
                case 9:
                    var elementType = data[position];
                    var count = ReadInt32(data, position + 1);
                    position += 5;
                    for (var i = 0; i < count; ++i)
                        Skip(elementType, data, ref position);
                    break;
                case 10:
                    while (data[position] != 0)
                    {
                        var innerType = data[position++];
                        ReadString(data, ref position);
                        Skip(innerType, data, ref position);
                    }
                    ++position;
                    break;
                default:
                    throw new InvalidDataException("Unknown NBT tag type " + tagType + ".");
            }
        }
    }

    // A tag that no caller looks into: its payload is kept as read and written back unchanged.
    internal sealed class NbtRawTag : NbtTag
    {
        private readonly byte tagType;
        private readonly byte[] payload;

        public NbtRawTag(string name, byte tagType, byte[] payload)
        {
            this.Name = name;
            this.tagType = tagType;
            this.payload = payload;
        }

        internal override byte TagType => this.tagType;

        internal override void WritePayload(Stream stream) => stream.Write(this.payload, 0, this.payload.Length);
    }
}
