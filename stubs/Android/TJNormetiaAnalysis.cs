// Stands in for the Java side of the Normetia analytics plug-in (com.tj.sdk.TJNormetiaAnalysis):
// each call prints one line.
using UnityEngine;

namespace com.tj.sdk
{
    public static class TJNormetiaAnalysis
    {
        public static void Init(string productId, string channelId)
        {
            Engine.LogOutput?.Invoke("[normetia] Init " + productId + " " + channelId);
        }

        public static void SetPlayer(string playerId)
        {
            Engine.LogOutput?.Invoke("[normetia] SetPlayer " + playerId);
        }

        public static void GuestLogin()
        {
            Engine.LogOutput?.Invoke("[normetia] GuestLogin");
        }

        public static void FacebookLogin(string openId, string openToken)
        {
            Engine.LogOutput?.Invoke("[normetia] FacebookLogin " + openId);
        }

        public static void LogPayment(string data, string signature)
        {
            Engine.LogOutput?.Invoke("[normetia] LogPayment " + data);
        }

        public static void Log(string key)
        {
            Engine.LogOutput?.Invoke("[normetia] Log " + key);
        }

        public static void Log(string key, string value)
        {
            Engine.LogOutput?.Invoke("[normetia] Log " + key + " = " + value);
        }

        public static void Count(string key)
        {
            Engine.LogOutput?.Invoke("[normetia] Count " + key);
        }
    }
}
