/*
 * Names five tiers, Basic to Legendary, matching the order of the tier weights.
 */
namespace HQMFileConverter
{
    public enum Tier : byte
    {
        Basic = 0, Good, Greater, Epic, Legendary
    }
}
