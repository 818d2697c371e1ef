/*
 * One reputation bar as a single signed int, -7 in the tests.
 */
namespace HQMFileConverter
{
    public sealed class ReputationBar
    {
        public int Data { get; set; }
    }
}
