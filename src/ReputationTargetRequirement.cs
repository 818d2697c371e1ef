/*
 * One reputation range condition; each bound stays null when the stream omits it.
 */
namespace HQMFileConverter
{
    public sealed class ReputationTargetRequirement
    {
        public int ReputationId { get; set; }
        public int? LowerBound { get; set; }
        public int? UpperBound { get; set; }
        public bool Inverted { get; set; }
    }
}
