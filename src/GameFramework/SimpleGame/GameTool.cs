namespace GameFramework.SimpleGame
{
    public static class GameTool
    {
        /// <summary>
        /// Set just before a scene reload so that the reloaded scene starts a new round at once.
        /// </summary>
        public static bool IsReplay;
    }
}
