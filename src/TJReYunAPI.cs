/*
 * Sends analytics events as JSON POSTs to one REST endpoint, with the event name appended to the
 * base URL. A scene component sets the static Instance in Awake, and every public static method
 * returns silently until that has happened. Each method then builds a payload dictionary holding
 * appid from the inspector, usually who, and a context dictionary with the device id. MiniJSON
 * serialises it, and Request runs as a coroutine on Instance, so sends stop if that object is
 * destroyed. Calls don't wait and report nothing back; failures are only logged.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class TJReYunAPI : MonoBehaviour
{
    /// <summary>
    /// Set by the latest Awake, so a second component replaces the first.
    /// </summary>
    private static TJReYunAPI Instance;

    private const string Url = "http://log.reyun.com/receive/rest/";

    /// <summary>
    /// Inspector value sent as appid in every payload.
    /// </summary>
    public string AppID;

    /// <summary>
    /// The same device identifier that the context also carries as deviceid.
    /// </summary>
    private static string Who
    {
        get
        {
            return SystemInfo.deviceUniqueIdentifier;
        }
    }

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Supplying a body makes WWW send a POST; the yield resumes once the request finishes or
    /// fails, and the handle is disposed either way.
    /// </summary>
    private static IEnumerator Request(string api, string data)
    {
        WWW www = new WWW(Url + api, System.Text.Encoding.UTF8.GetBytes(data));
        yield return www;

        if (!String.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
        }
        www.Dispose();
    }

    /// <summary>
    /// 新用户安装app
    /// </summary>
    public static void Install()
    {
        // Unity's bool test on the component is false when it was never assigned or its object was
        // destroyed, so calls made before Awake are dropped, not queued.
        if (!Instance)
        {
            return;
        }

        Dictionary<string, object> d = new Dictionary<string, object>();
        // Nested dictionary that MiniJSON writes as an object under context, e.g.
        // {"appid":"...","context":{"deviceid":"..."}}.
        Dictionary<string, object> f = new Dictionary<string, object>(); // Context

        d["appid"] = Instance.AppID;
        d["context"] = f;

        // Filled after being placed in d; d holds the dictionary by reference, so this entry still
        // appears when serialised.
        f["deviceid"] = SystemInfo.deviceUniqueIdentifier;

        Instance.StartCoroutine(Request("install", Json.Serialize(d)));
    }

    /// <summary>
    /// 新用户启动APP
    /// </summary>
    public static void Startup()
    {
        if (!Instance)
        {
            return;
        }

        // Same payload as Install, also without who; only the path segment differs.
        Dictionary<string, object> d = new Dictionary<string, object>();
        Dictionary<string, object> f = new Dictionary<string, object>(); // Context

        d["appid"] = Instance.AppID;
        d["context"] = f;

        f["deviceid"] = SystemInfo.deviceUniqueIdentifier;

        Instance.StartCoroutine(Request("startup", Json.Serialize(d)));
    }

    /// <summary>
    /// 用户注册
    /// </summary>
    public static void Register()
    {
        if (!Instance)
        {
            return;
        }

        // From here on every payload also carries who.
        Dictionary<string, object> d = new Dictionary<string, object>();
        Dictionary<string, object> f = new Dictionary<string, object>(); // Context

        d["appid"] = Instance.AppID;
        d["who"] = Who;
        d["context"] = f;

        f["deviceid"] = SystemInfo.deviceUniqueIdentifier;

        Instance.StartCoroutine(Request("register", Json.Serialize(d)));
    }

    /// <summary>
    /// 用户登录
    /// </summary>
    public static void Loggedin()
    {
        if (!Instance)
        {
            return;
        }

        Dictionary<string, object> d = new Dictionary<string, object>();
        Dictionary<string, object> f = new Dictionary<string, object>(); // Context

        d["appid"] = Instance.AppID;
        d["who"] = Who;
        d["context"] = f;

        f["deviceid"] = SystemInfo.deviceUniqueIdentifier;

        Instance.StartCoroutine(Request("loggedin", Json.Serialize(d)));
    }

    /// <summary>
    /// 用户充值
    /// </summary>
    public static void Payment()
    {
        if (!Instance)
        {
            return;
        }

        Dictionary<string, object> d = new Dictionary<string, object>();
        Dictionary<string, object> f = new Dictionary<string, object>(); // Context

        d["appid"] = Instance.AppID;
        d["who"] = Who;
        d["context"] = f;

        f["deviceid"] = SystemInfo.deviceUniqueIdentifier;
        // The method takes no arguments, so each of these keys goes out with an empty value.
        f["currencyAmount"] = String.Empty;
        f["currencytype"] = String.Empty;
        f["iapamount"] = String.Empty;
        f["iapname"] = String.Empty;
        f["paymenttype"] = String.Empty;
        f["transactionid"] = String.Empty;
        // 成功支付后返回给玩家的虚拟币数量
        f["virtualcoinamount"] = String.Empty;

        Instance.StartCoroutine(Request("payment", Json.Serialize(d)));
    }

    /// <summary>
    /// 用户消费
    /// </summary>
    public static void Economy()
    {
        if (!Instance)
        {
            return;
        }

        Dictionary<string, object> d = new Dictionary<string, object>();
        Dictionary<string, object> f = new Dictionary<string, object>(); // Context

        d["appid"] = Instance.AppID;
        d["who"] = Who;
        d["context"] = f;

        f["deviceid"] = SystemInfo.deviceUniqueIdentifier;
        // As in Payment, these item keys are sent empty because nothing is passed in.
        f["itemamount"] = String.Empty;
        f["itemname"] = String.Empty;
        f["itemtotalprice"] = String.Empty;

        Instance.StartCoroutine(Request("economy", Json.Serialize(d)));
    }

    /// <summary>
    /// 任务类型
    /// </summary>
    public static void Quest()
    {
        if (!Instance)
        {
            return;
        }

        Dictionary<string, object> d = new Dictionary<string, object>();
        Dictionary<string, object> f = new Dictionary<string, object>(); // Context

        d["appid"] = Instance.AppID;
        d["who"] = Who;
        d["context"] = f;

        f["deviceid"] = SystemInfo.deviceUniqueIdentifier;
        f["questid"] = String.Empty;
        f["queststatus"] = String.Empty;
        f["questtype"] = String.Empty;

        Instance.StartCoroutine(Request("quest", Json.Serialize(d)));
    }

    /// <summary>
    /// 自定义事件
    /// </summary>
    public static void Event(string id)
    {
        if (!Instance)
        {
            return;
        }

        Dictionary<string, object> d = new Dictionary<string, object>();
        Dictionary<string, object> f = new Dictionary<string, object>(); // Context

        d["appid"] = Instance.AppID;
        d["who"] = Who;
        // The caller's id is sent as what; it is the only caller-supplied value in any payload
        // here.
        d["what"] = id;
        d["context"] = f;

        f["deviceid"] = SystemInfo.deviceUniqueIdentifier;

        Instance.StartCoroutine(Request("event", Json.Serialize(d)));
    }

    /// <summary>
    /// Send a heartbeat.
    /// </summary>
    public static void Heartbeat()
    {
        if (!Instance)
        {
            return;
        }

        Dictionary<string, object> d = new Dictionary<string, object>();
        Dictionary<string, object> f = new Dictionary<string, object>(); // Context

        d["appid"] = Instance.AppID;
        d["who"] = Who;
        d["context"] = f;

        f["deviceid"] = SystemInfo.deviceUniqueIdentifier;

        // Carries the same fields as Loggedin; nothing in this class repeats it, so any timing is
        // up to the caller.
        Instance.StartCoroutine(Request("heartbeat", Json.Serialize(d)));
    }
}
