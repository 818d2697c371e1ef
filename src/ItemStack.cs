/*
 * Holds one item stack with optional NBT data and exposes the display name stored at display/Name
 * in that NBT. Reading NameTag walks NBT, RootTag, the display compound and its Name string,
 * yielding null when any link is missing.
 */
using fNbt;

namespace HQMFileConverter
{
    public sealed class ItemStack
    {
        public string ItemId { get; set; }
        public int? Size { get; set; }
        public int Damage { get; set; }
        public NbtWrapper NBT { get; set; } = null;
        public string NameTag
        {
            get => this.NBT?.RootTag?.Get<NbtCompound>("display")?.Get<NbtString>("Name")?.Value;
            set
            {
                // The setter builds each missing level on demand, then flags the wrapper as
                // Changed.
                var nbt = this.NBT ?? (this.NBT = new NbtWrapper());
                var rootTag = nbt.RootTag ?? (nbt.RootTag = new NbtCompound());
                var display = rootTag.Get<NbtCompound>("display");
                if (display == null)
                {
                    display = new NbtCompound("display");
                    rootTag.Add(display);
                }
                var nameTag = display.Get<NbtString>("Name");
                if (nameTag == null)
                {
                    nameTag = new NbtString("Name", string.Empty);
                    display.Add(nameTag);
                }
                nbt.Changed = true;
                nameTag.Value = value;
            }
        }
    }
}
