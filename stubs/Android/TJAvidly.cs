// Stands in for the Java side of the TJAvidly ad plug-in (com.tj.sdk.TJAvidly): ads serve at once,
// A/B configs come from AbtConfig.json beside it.
using System;
using System.IO;
using System.Text.Json;
using com.unity3d.player;
using UnityEngine;

namespace com.tj.sdk
{
    public static class TJAvidly
    {
        static JsonDocument configs;

        /// <summary>The placement's entry of Android/AbtConfig.json in the output folder as JSON text, or "".</summary>
        public static string GetAbtConfig(string id)
        {
            if (configs == null)
                configs = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Android", "AbtConfig.json")));
            JsonElement config;
            return id != null && configs.RootElement.TryGetProperty(id, out config) ? config.GetRawText() : "";
        }

        public static void ShowBanner(bool show, string id, bool top)
        {
            Engine.LogOutput?.Invoke(show ? "[banner] show " + id : "[banner] hide");
        }

        /// <summary>Plays at once: start, reward and close.</summary>
        public static void ShowRewardVideo(string id, string key)
        {
            Engine.LogOutput?.Invoke("[ad] rewarded video " + id);
            UnityPlayer.UnitySendMessage("TJSDK", "TJAvidly_OnRewardVideoResult", key + "|onStart");
            UnityPlayer.UnitySendMessage("TJSDK", "TJAvidly_OnRewardVideoResult", key + "|onReward");
            UnityPlayer.UnitySendMessage("TJSDK", "TJAvidly_OnRewardVideoResult", key + "|onClose");
        }

        /// <summary>Shows and closes at once.</summary>
        public static void ShowInterstitial(string id, string key)
        {
            Engine.LogOutput?.Invoke("[ad] interstitial " + id);
            UnityPlayer.UnitySendMessage("TJSDK", "TJAvidly_OnInterstitialResult", key + "|onShow");
            UnityPlayer.UnitySendMessage("TJSDK", "TJAvidly_OnInterstitialResult", key + "|onClose");
        }
    }
}
