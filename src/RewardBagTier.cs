/*
 * A bag tier with a name, a color and five weights; XAML stores it as it is, since it has no Xaml
 * form.
 */
namespace HQMFileConverter
{
    public sealed class RewardBagTier
    {
        public string Name { get; set; }
        public Color Color { get; set; }
        public int BasicWeight { get; set; }
        public int GoodWeight { get; set; }
        public int GreaterWeight { get; set; }
        public int EpicWeight { get; set; }
        public int LegendaryWeight { get; set; }
    }
}
