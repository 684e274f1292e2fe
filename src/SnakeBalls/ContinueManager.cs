/*
 * Takes a rewarded ad's outcome through the static Instance set in Awake. Only a success revives
 * BallSnake and puts the game back into Play.
 */
using GameFramework;
using UnityEngine;

namespace SnakeBalls
{
    /// <summary>
    /// Resumes a snake run after a rewarded revive.
    /// </summary>
    public class ContinueManager : MonoBehaviour
    {
        public static ContinueManager Instance;

        void Awake()
        {
            Instance = this;
        }

        public void OnRewardedAdEnd(bool success)
        {
            // A failed or skipped ad leaves the game state as it was.
            if (success)
            {
                BallSnake.Instance.Revive();
                Game.Instance.State = EGameState.Play;
            }
        }
    }
}
