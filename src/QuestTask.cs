/*
 * Common base of the task classes; TaskType records which kind a task is.
 */
namespace HQMFileConverter
{
    public abstract class QuestTask
    {
        public QuestTaskType TaskType { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
