/*
 * Axis selectors for 2D (X, Y) and 3D (X, Y, Z) space.
 */
namespace UniUtilities
{
    public enum E2DSpaceAxis
    {
        X = 0,
        Y = 1
    }

    public enum E3DSpaceAxis
    {
        X = 0,
        Y = 1,
        Z = 2
    }
}
