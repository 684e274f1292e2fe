/*
 * Enums choosing how post data is supplied and how a result comes back.
 */
namespace DotNet.Utilities
{
    public enum PostDataType
    {
        String = 0,
        Byte = 1,
        FilePath = 2
    }

    public enum ResultType
    {
        String = 0,
        Byte = 1
    }
}
