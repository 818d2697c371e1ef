/*
 * A named reputation and its markers, which default to an empty array.
 */
namespace HQMFileConverter
{
    public sealed class Reputation
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public ReputationMarker[] Markers { get; set; } = System.Array.Empty<ReputationMarker>();
    }
}
