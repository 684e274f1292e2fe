// Stands in for the Facebook SDK for Unity (Facebook.Unity): FB.Init, login (answers not signed in) and share (answers cancelled), each printing one line.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    /// <summary>
    /// Empty here, so it has no AccessToken, unlike the SDK's ILoginResult.
    /// </summary>
    public interface ILoginResult : IResult { }
    public interface IShareResult : IResult { }

    public static class FB
    {
        /// <summary>
        /// onHideUnity is never called and authResponse is ignored, and onInitComplete runs before
        /// Init returns.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            Debug.Log("[Facebook] Init");
            onInitComplete?.Invoke();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            Debug.Log("[Facebook] LogInWithReadPermissions: not signed in");
            callback?.Invoke(new Result("not signed in", false, "{\"error\":\"not signed in\"}"));
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Debug.Log("[Facebook] ShareLink " + contentURL + ": cancelled");
            callback?.Invoke(new Result(null, true, "{\"cancelled\":true}"));
        }

        sealed class Result : ILoginResult, IShareResult
        {
            public Result(string error, bool cancelled, string raw) { Error = error; Cancelled = cancelled; RawResult = raw; }
            public string Error { get; }
            public bool Cancelled { get; }
            public string RawResult { get; }
        }
    }
}
