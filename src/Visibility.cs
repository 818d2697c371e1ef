/*
 * Visibility of a location requirement, cast from the stream.
 */
namespace HQMFileConverter
{
    public enum Visibility : byte
    {
        FullyVisible = 0, ShowLocation, None
    }
}
