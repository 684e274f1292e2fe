using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GameFramework
{
    /// <summary>
    /// Holds the game state of the loaded scene and passes load, start and game over on to every
    /// live GameBehaviour, in the order they woke.
    /// </summary>
    public class Game : MonoBehaviour
    {
        public static Game Instance;

        public bool IsPause;

        public EGameState State { get; set; }

        public EGameRestartMode RestartMode = EGameRestartMode.HardSceneReload;

        private static readonly List<GameBehaviour> behaviours = new List<GameBehaviour>();

        /// <summary>
        /// Made once the first scene has run its Start phase and kept across scene loads, so it is
        /// missing only while the first scene of the process loads.
        /// </summary>
        private static GameObject firstLoadDone;

        internal static bool FirstLevelLoad
        {
            get { return firstLoadDone == null; }
        }

        internal static void Register(GameBehaviour behaviour)
        {
            behaviours.Add(behaviour);
        }

        void Awake()
        {
            Instance = this;
        }

        void Update()
        {
            if (firstLoadDone == null)
            {
                firstLoadDone = new GameObject("FirstLoadDone");
                DontDestroyOnLoad(firstLoadDone);
            }
        }

        /// <summary>
        /// Destroyed behaviours are dropped first; the loop runs over a copy, so a behaviour woken
        /// by a notification is told from the next one on.
        /// </summary>
        private void Notify(Action<IGameBehaviour> notify)
        {
            behaviours.RemoveAll(b => b == null);
            foreach (GameBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour != null)
                {
                    notify(behaviour);
                }
            }
        }

        public void CallFirstLoadGame()
        {
            State = EGameState.Cover;
            Notify(b => b.NotifyLoadGame());
            Notify(b => b.NotifyLoadGameEnd());
        }

        public void GameStart()
        {
            State = EGameState.Play;
            Notify(b => b.NotifyGameStart());
        }

        public void GameOver()
        {
            State = EGameState.GameOver;
            Notify(b => b.NotifyGameOver());
        }

        public void PauseGame()
        {
            IsPause = true;
            Time.timeScale = 0;
        }

        /// <summary>
        /// A hard restart reloads the active scene, which builds every object anew. A managed
        /// restart keeps the scene and replays the load notifications.
        /// </summary>
        public void Restart()
        {
            switch (RestartMode)
            {
                case EGameRestartMode.HardSceneReload:
                    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                    break;
                case EGameRestartMode.ManagedRestart:
                    CallFirstLoadGame();
                    break;
            }
        }
    }
}
