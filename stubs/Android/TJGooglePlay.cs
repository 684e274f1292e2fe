// Stands in for the Java side of the Google Play games plug-in (com.tj.sdk.TJGooglePlay): sign-in
// succeeds and each leaderboard keeps its best submitted score.
using System.Collections.Generic;
using com.unity3d.player;
using UnityEngine;

namespace com.tj.sdk
{
    public static class TJGooglePlay
    {
        public static bool Connected;

        /// <summary>Best score per leaderboard id, for tests to read.</summary>
        public static readonly Dictionary<string, long> Best = new Dictionary<string, long>();

        public static void Init()
        {
        }

        public static bool IsConnected()
        {
            return Connected;
        }

        public static void Connect()
        {
            Connected = true;
            Engine.LogOutput?.Invoke("[googleplay] signed in");
            UnityPlayer.UnitySendMessage("TJSDK", "TJGooglePlay_OnConnectResult", "|onConnected");
        }

        /// <summary>Dropped while signed out, like the real service.</summary>
        public static void SubmitScore(string id, long score)
        {
            if (!Connected)
                return;
            long best;
            if (!Best.TryGetValue(id, out best) || score > best)
                Best[id] = score;
            Engine.LogOutput?.Invoke("[googleplay] score " + score + " to " + id);
        }

        public static void ShowLeaderboards(string id)
        {
            long best;
            Engine.LogOutput?.Invoke("[leaderboard] " + id + ": " + (Best.TryGetValue(id, out best) ? "best " + best : "no score"));
        }
    }
}
