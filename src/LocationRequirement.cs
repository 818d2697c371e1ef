/*
 * Data for one place that a location task names; XamlLocationRequirement mirrors its property
 * names, with Icon as XamlItemStack.
 */
namespace HQMFileConverter
{
    public sealed class LocationRequirement
    {
        public ItemStack Icon { get; set; } = null;
        public string Name { get; set; }
        public int XPos { get; set; }
        public int YPos { get; set; }
        public int ZPos { get; set; }
        public int Radius { get; set; }
        public Visibility Visibility { get; set; }
        public int DimensionId { get; set; }
    }
}
