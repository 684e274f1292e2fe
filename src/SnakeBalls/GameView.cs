using GameFramework.SimpleGame;
using UnityEngine;
using UnityEngine.UI;

namespace SnakeBalls
{
    /// <summary>
    /// The HUD of a snake run (Scenes/GameView). A new one is made for each run, so hasRevive starts
    /// false.
    /// </summary>
    public class GameView : MonoBehaviour
    {
        public static GameView Instance;

        public bool hasRevive;
        public Text scoreText;

        void Awake()
        {
            Instance = this;
        }

        void Update()
        {
            scoreText.text = ScoreManager.Instance.Score.ToString();
        }

        /// <summary>
        /// Counts finished normal runs.
        /// </summary>
        public void SetGameTime()
        {
            PlayerPrefs.SetInt("GameTimes", PlayerPrefs.GetInt("GameTimes", 0) + 1);
        }
    }
}
