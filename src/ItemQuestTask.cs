/*
 * Item-based quest task whose Requirements list starts as an empty array.
 */
namespace HQMFileConverter
{
    public sealed class ItemQuestTask : QuestTask
    {
        public ItemRequirement[] Requirements { get; set; } = System.Array.Empty<ItemRequirement>();
    }
}
