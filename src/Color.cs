/*
 * Colors 0 to 15 in listed order, so each fits in four bits.
 */
namespace HQMFileConverter
{
    public enum Color : byte
    {
        Black = 0, Blue, Green, Cyan, Red, Purple, Orange, LightGray, Gray, LightBlue, Lime, Turquoise, Pink, Magenta, Yellow, White
    }
}
