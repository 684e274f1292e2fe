using System;
using UnityEngine;

namespace GameFramework.SimpleGame
{
    /// <summary>
    /// Score of the current run and the best score, saved as PlayerPrefs "BestScore".
    /// </summary>
    public class ScoreManager : GameBehaviour
    {
        public static ScoreManager Instance;

        /// <summary>
        /// Raised each time the run's score goes past the saved best, after the new best is saved.
        /// </summary>
        public static event Action onBestScoreChange;

        public int Score { get; private set; }

        public int BestScore
        {
            get { return PlayerPrefs.GetInt("BestScore", 0); }
        }

        protected override void OnAwake()
        {
            Instance = this;
        }

        protected override void OnGameStart()
        {
            Score = 0;
        }

        public void AddScore(int n)
        {
            Score += n;
            if (Score > BestScore)
            {
                PlayerPrefs.SetInt("BestScore", Score);
                if (onBestScoreChange != null)
                {
                    onBestScoreChange();
                }
            }
        }
    }
}
