/*
 * Unsealed reputation task, so the kill variant can inherit its requirements list.
 */
namespace HQMFileConverter
{
    public class ReputationTargetQuestTask : QuestTask
    {
        public ReputationTargetRequirement[] Requirements { get; set; } = System.Array.Empty<ReputationTargetRequirement>();
    }
}
