/*
 * Quest trigger modes cast from the stream; TaskCount also carries a task count.
 */
namespace HQMFileConverter
{
    public enum TriggerType : byte
    {
        Normal = 0, Trigger, TaskCount, ReverseTrigger
    }
}
