/*
 * Pairs a reputation id with the value a quest awards for it.
 */
namespace HQMFileConverter
{
    public sealed class ReputationReward
    {
        public int Id { get; set; }
        public int Value { get; set; }
    }
}
