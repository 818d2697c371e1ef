/*
 * Repeat modes cast from the stream; Interval and Cooldown also carry an hour count.
 */
namespace HQMFileConverter
{
    public enum RepeatType : byte
    {
        None = 0, Instant, Interval, Cooldown
    }
}
