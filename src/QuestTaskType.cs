/*
 * Task kinds 0 to 8; the test data writes each in four bits.
 */
namespace HQMFileConverter
{
    public enum QuestTaskType : byte
    {
        Consume = 0, Craft, Location, QDS, Detection, KillMobs, Deaths, Reputation, KillReputation
    }
}
