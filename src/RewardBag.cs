/*
 * Reward bag with a tier id, item rewards and a Limit that stays null when absent.
 */
namespace HQMFileConverter
{
    public sealed class RewardBag
    {
        public int Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public int TierId { get; set; }
        public ItemStack[] Rewards { get; set; } = System.Array.Empty<ItemStack>();
        public int? Limit { get; set; }
    }
}
