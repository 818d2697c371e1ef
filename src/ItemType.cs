/*
 * Marks a requirement as item (0) or fluid (1), chosen by a stream flag.
 */
namespace HQMFileConverter
{
    public enum ItemType : byte
    {
        Item = 0, Fluid
    }
}
