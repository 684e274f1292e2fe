// Stands in for the Java side of the app plug-in (com.tj.sdk.TJAPP): toasts and the review page print a line.
using UnityEngine;

namespace com.tj.sdk
{
    public static class TJAPP
    {
        public static void ShowMessage(string msg)
        {
            Engine.LogOutput?.Invoke("[toast] " + msg);
        }

        public static void ReviewApp()
        {
            Engine.LogOutput?.Invoke("[review] store page opened to rate the app");
        }
    }
}
