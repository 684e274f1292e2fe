/*
 * Restart modes, the three game states, and the interface a behaviour implements to hear load,
 * start and game-over notifications.
 */
namespace GameFramework
{
    public enum EGameRestartMode
    {
        HardSceneReload = 0,
        ManagedRestart = 1
    }

    public enum EGameState
    {
        Cover = 0,
        Play = 1,
        GameOver = 2
    }

    public interface IGameBehaviour
    {
        void NotifyLoadGame();
        void NotifyLoadGameEnd();
        void NotifyGameStart();
        void NotifyGameOver();
    }
}
