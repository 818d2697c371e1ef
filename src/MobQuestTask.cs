/*
 * Mob kill quest task whose Requirements list starts as an empty array.
 */
namespace HQMFileConverter
{
    public sealed class MobQuestTask : QuestTask
    {
        public MobRequirement[] Requirements { get; set; } = System.Array.Empty<MobRequirement>();
    }
}
