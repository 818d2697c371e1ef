/*
 * A named point on a reputation's scale, such as 100 in the tests.
 */
namespace HQMFileConverter
{
    public sealed class ReputationMarker
    {
        public string Name { get; set; }
        public int Value { get; set; }
    }
}
