/*
 * Quest task whose only payload is a death count.
 */
namespace HQMFileConverter
{
    public sealed class DeathQuestTask : QuestTask
    {
        public int DeathCount { get; set; }
    }
}
