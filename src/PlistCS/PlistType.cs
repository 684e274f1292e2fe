/*
 * Plist formats: binary, XML, or Auto as the zero default.
 */
namespace PlistCS
{
    public enum plistType
    {
        Auto = 0,
        Binary = 1,
        Xml = 2
    }
}
