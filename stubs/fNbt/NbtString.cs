// Stands in for the fNbt library, which the package registry does not serve.
using System.IO;

namespace fNbt
{
    public sealed class NbtString : NbtTag
    {
        public NbtString(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }

        public string Value { get; set; }

        internal override byte TagType => 8;

        internal override void WritePayload(Stream stream) => WriteString(stream, this.Value);
    }
}
