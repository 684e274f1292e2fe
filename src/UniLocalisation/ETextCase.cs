/*
 * Casing modes for text: left free, or forced to upper or lower case.
 */
namespace UniLocalisation
{
    public enum ETextCase
    {
        Free = 0,
        UpperCase = 1,
        LowerCase = 2
    }
}
