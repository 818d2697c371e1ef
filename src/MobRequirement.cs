/*
 * One mob kill requirement; Icon stays null unless the HQM stream flags one, and both strings
 * start empty.
 */
namespace HQMFileConverter
{
    public sealed class MobRequirement
    {
        public ItemStack Icon { get; set; } = null;
        public string MobName { get; set; } = string.Empty;
        public string MobID { get; set; } = string.Empty;
        public int Amount { get; set; }
        public bool IsExact { get; set; }
    }
}
