/*
 * Modes choosing what drives ball speed and how the snake is oriented, each defaulting to zero.
 */
namespace SnakeBalls
{
    public enum EBallSpeedMode
    {
        ByScore = 0,
        ByDistance = 1,
        ByBallCount = 2
    }

    public enum ESnakeOrientationMode
    {
        None = 0,
        LookNextBall = 1,
        FollowTangent = 2
    }
}
