// Stands in for the Java side of the Google Play billing plug-in (com.tj.sdk.TJGooglePurchase):
// purchases fail unless a test has set PayForTests; a paid one answers Purchased, then
// "key|LogPayment|Purchased|<purchase json>|<signature>".
using System.Collections.Generic;
using com.unity3d.player;
using UnityEngine;

namespace com.tj.sdk
{
    public static class TJGooglePurchase
    {
        /// <summary>Set only by a test: purchases then go through.</summary>
        public static bool PayForTests;

        /// <summary>Products bought through this stand-in, kept for Restore.</summary>
        public static readonly HashSet<string> Owned = new HashSet<string>();

        static string[] restoreList;
        static int orders;

        public static void Init(string base64PublicKey)
        {
        }

        /// <summary>Products that Restore reports back (the others are consumed); none (or empty) means all owned.</summary>
        public static void SetRestoreList(int type, string[] list)
        {
            restoreList = list;
        }

        public static void Dispose()
        {
        }

        public static void Purchase(string pid, string key)
        {
            Engine.LogOutput?.Invoke("[billing] purchase " + pid + (PayForTests ? ": paid" : ": not paid"));
            if (!PayForTests)
            {
                UnityPlayer.UnitySendMessage("TJSDK", "TJGooglePurchase_OnPayResult", key + "|Purchase|Failed");
                return;
            }
            Owned.Add(pid);
            orders++;
            UnityPlayer.UnitySendMessage("TJSDK", "TJGooglePurchase_OnPayResult", key + "|Purchase|Purchased");
            UnityPlayer.UnitySendMessage("TJSDK", "TJGooglePurchase_OnPayResult", key + "|LogPayment|Purchased|{\"orderId\":\"GPA.0000-" + orders
                + "\",\"productId\":\"" + pid + "\",\"purchaseState\":0}|c3RhbmQtaW4tc2lnbmF0dXJl");
        }

        public static void Restore()
        {
            foreach (string pid in Owned)
            {
                if (restoreList == null || restoreList.Length == 0 || System.Array.IndexOf(restoreList, pid) >= 0)
                {
                    Engine.LogOutput?.Invoke("[billing] restored " + pid);
                    UnityPlayer.UnitySendMessage("TJSDK", "TJGooglePurchase_OnPayResult", pid + "|Purchase|Restored");
                }
            }
            UnityPlayer.UnitySendMessage("TJSDK", "TJGooglePurchase_OnPayResult", "|Restore|Completed");
        }
    }
}
