// Stands in for the Java side of the home-key receiver (com.tj.sdk.TJHomeWatcherReceiver): the
// player presses home through PressHome.
using com.unity3d.player;
using UnityEngine;

namespace com.tj.sdk
{
    public static class TJHomeWatcherReceiver
    {
        /// <summary>Whether the receiver listens; only then does PressHome reach the game.</summary>
        public static bool Registered;

        public static void Init()
        {
            Registered = true;
        }

        public static void RegisterHomeKeyReceiver()
        {
            Registered = true;
        }

        public static void UnregisterHomeKeyReceiver()
        {
            Registered = false;
        }

        /// <summary>The system's home-key broadcast; call it before the app is paused, which unregisters.</summary>
        public static void PressHome()
        {
            Engine.LogOutput?.Invoke("[home] home key" + (Registered ? "" : " (no receiver)"));
            if (Registered)
                UnityPlayer.UnitySendMessage("TJSDK", "TJHomeWatcherReceiver_OnReceive", "Homekey");
        }
    }
}
