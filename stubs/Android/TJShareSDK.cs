// Stands in for the Java side of the share plug-in (com.tj.sdk.TJShareSDK): every share completes.
using com.unity3d.player;
using UnityEngine;

namespace com.tj.sdk
{
    public static class TJShareSDK
    {
        public static void Share(string key, string title, string text, string image, string url)
        {
            Engine.LogOutput?.Invoke("[share] " + title + " " + url);
            UnityPlayer.UnitySendMessage("TJSDK", "TJShareSDK_OnShareResult", "onComplete|" + key);
        }
    }
}
