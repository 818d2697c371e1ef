/*
 * Data for one item that a task asks for; XamlItemRequirement mirrors it by property name.
 */
namespace HQMFileConverter
{
    public sealed class ItemRequirement
    {
        public ItemStack ItemStack { get; set; }
        public ItemType Type { get; set; }
        public int Amount { get; set; }
        public string PrecisionId { get; set; }
    }
}
