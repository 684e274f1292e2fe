// Stands in for the Java side of the AppsFlyer plug-in (com.tj.sdk.TJAppsFlyer): each call prints one line.
using System.Globalization;
using UnityEngine;

namespace com.tj.sdk
{
    public static class TJAppsFlyer
    {
        public static void Init(string devKey)
        {
            Engine.LogOutput?.Invoke("[appsflyer] Init");
        }

        public static void PurchaseEvent(string pid, float price)
        {
            Engine.LogOutput?.Invoke("[appsflyer] purchase " + pid + " " + price.ToString(CultureInfo.InvariantCulture));
        }
    }
}
