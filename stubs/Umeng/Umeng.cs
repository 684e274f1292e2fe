// Stands in for the Umeng analytics SDK for Unity (Umeng.Analytics, Umeng.GA): each call prints one line.
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) => Debug.Log("[Umeng] StartWithAppKeyAndChannelId " + appKey + " " + channelId);
        public static void Event(string eventId) => Debug.Log("[Umeng] Event " + eventId);
        public static void PageBegin(string pageName) => Debug.Log("[Umeng] PageBegin " + pageName);
        public static void PageEnd(string pageName) => Debug.Log("[Umeng] PageEnd " + pageName);
        public static void onPause() => Debug.Log("[Umeng] onPause");
        public static void onResume() => Debug.Log("[Umeng] onResume");
        public static void onKillProcess() => Debug.Log("[Umeng] onKillProcess");
    }

    public static class GA
    {
        public enum BonusSource { 玩家赠送 = 1 }

        public static void StartLevel(string level) => Debug.Log("[Umeng] StartLevel " + level);
        public static void FinishLevel(string level) => Debug.Log("[Umeng] FinishLevel " + level);
        public static void FailLevel(string level) => Debug.Log("[Umeng] FailLevel " + level);
        public static void SetUserLevel(int level) => Debug.Log("[Umeng] SetUserLevel " + level);
        public static void Use(string item, int amount, double price) => Debug.Log("[Umeng] Use " + item + " " + amount + " " + price);
        public static void Bonus(string item, int amount, double price, BonusSource source) => Debug.Log("[Umeng] Bonus " + item + " " + amount + " " + price + " " + source);
    }
}
