/*
 * Reputation task variant that adds a kill count, read after its requirements.
 */
namespace HQMFileConverter
{
    public sealed class ReputationKillQuestTask : ReputationTargetQuestTask
    {
        public int KillCount { get; set; }
    }
}
