// Stands in for the Java side of the screen receiver (com.tj.sdk.TJScreenBroadcastReceiver): the
// player turns the screen off through ScreenOff.
using com.unity3d.player;
using UnityEngine;

namespace com.tj.sdk
{
    public static class TJScreenBroadcastReceiver
    {
        public static void Init()
        {
        }

        public static void Register()
        {
        }

        /// <summary>The system's screen-off broadcast.</summary>
        public static void ScreenOff()
        {
            Engine.LogOutput?.Invoke("[screen] off");
            UnityPlayer.UnitySendMessage("TJSDK", "TJScreenBroadcastReceiver_OnReceive", "ACTION_SCREEN_OFF");
        }
    }
}
