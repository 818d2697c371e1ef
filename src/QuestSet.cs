/*
 * A named quest group that Quest.QuestSetId refers to; ReputationBars defaults to empty.
 */
namespace HQMFileConverter
{
    public sealed class QuestSet
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public ReputationBar[] ReputationBars { get; set; } = System.Array.Empty<ReputationBar>();
    }
}
