using UnityEngine;

namespace GameFramework
{
    /// <summary>
    /// Base of the scripts that follow the game flow. Awake and Start are taken here, so
    /// subclasses override OnAwake and OnStart instead of declaring them.
    /// </summary>
    public abstract class GameBehaviour : MonoBehaviour, IGameBehaviour
    {
        /// <summary>
        /// True while the first scene of the process loads, through its Start phase; false in
        /// every scene loaded after it.
        /// </summary>
        protected bool firstLevelLoad
        {
            get { return Game.FirstLevelLoad; }
        }

        void Awake()
        {
            Game.Register(this);
            OnAwake();
        }

        void Start()
        {
            OnStart();
        }

        public void NotifyLoadGame()
        {
            OnLoadGame();
        }

        public void NotifyLoadGameEnd()
        {
            OnLoadGameEnd();
        }

        public void NotifyGameStart()
        {
            OnGameStart();
        }

        public void NotifyGameOver()
        {
            OnGameOver();
        }

        protected virtual void OnAwake()
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnLoadGame()
        {
        }

        protected virtual void OnLoadGameEnd()
        {
        }

        protected virtual void OnGameStart()
        {
        }

        protected virtual void OnGameOver()
        {
        }
    }
}
