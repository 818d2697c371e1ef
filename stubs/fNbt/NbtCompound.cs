// Stands in for the fNbt library, which the package registry does not serve.
using System.Collections.Generic;
using System.IO;

namespace fNbt
{
    public sealed class NbtCompound : NbtTag
    {
        private readonly List<NbtTag> tags = new List<NbtTag>();

        public NbtCompound()
        {
        }

        public NbtCompound(string name)
        {
            this.Name = name;
        }

        internal override byte TagType => 10;

        public T Get<T>(string name) where T : NbtTag => this.tags.Find(t => t.Name == name) as T;

        /// <summary>
        /// Unlike fNbt, which rejects unnamed or duplicate-named tags, this Add accepts any tag.
        /// </summary>
        public void Add(NbtTag tag) => this.tags.Add(tag);

        internal override void WritePayload(Stream stream)
        {
            foreach (var tag in this.tags)
                tag.Write(stream);
            stream.WriteByte(0);
        }
    }
}
