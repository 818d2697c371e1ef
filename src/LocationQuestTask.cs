/*
 * Location quest task whose Requirements list starts as an empty array.
 */
namespace HQMFileConverter
{
    public sealed class LocationQuestTask : QuestTask
    {
        public LocationRequirement[] Requirements { get; set; } = System.Array.Empty<LocationRequirement>();
    }
}
