/*
 * Persistent SDK component that records when it woke, reports the seconds since then, and on Start
 * logs two login events. The second event carries a snapshot of the device id, best score, coins,
 * owned skins and unlocked theme count. Instance finds an existing component or spawns one from a
 * Resources prefab.
 */
using UnityEngine;
using System;

public class TJSDK : MonoBehaviour
{
    private static TJSDK instance;
    /// <summary>
    /// Set in Awake, so GetLoginTime measures time since this component woke, not since app launch.
    /// </summary>
    private long loadTime;

    /// <summary>
    /// 单件模式
    /// </summary>
    public static TJSDK Instance
    {
        get
        {
            // Lookup order is the cached field, then any loaded component, then a new one added to
            // the TJSDK prefab from Resources and kept across scene loads.
            if (instance == null)
            {
                instance = (TJSDK)FindObjectOfType(typeof(TJSDK));
                if (instance == null)
                {
                    GameObject go = GameObject.Instantiate(Resources.Load("TJSDK") as GameObject);
                    go.name = "TJSDK";
                    instance = go.AddComponent<TJSDK>();
                    DontDestroyOnLoad(go);
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Setup()
    {
    }

    void Awake()
    {
        loadTime = DateTime.Now.Ticks;
    }

    public int GetLoginTime()
    {
        // Ticks are 100 ns units, so dividing by TicksPerSecond gives seconds. For example, 125,000,000
        // ticks gives 12, with the fraction dropped.
        return (int)((DateTime.Now.Ticks - loadTime) / TimeSpan.TicksPerSecond);
    }

    void Start()
    {
        LoginSuccess();
    }

    void LoginSuccess()
    {
        TJNormetiaAnalysis.Log("T01");

        var loginInfo = new System.Collections.Generic.Dictionary<string, object>();
        loginInfo.Add("U", SystemInfo.deviceUniqueIdentifier);
        loginInfo.Add("S", PlayerPrefs.GetInt("BestScore", 0));
        loginInfo.Add("C", PrefData.GetCoins());
        loginInfo.Add("T", PrefData.GetSkinHave());
        loginInfo.Add("V", PrefData.GetUnLockGameThemeCount());
        // R is sent as a constant 0.
        loginInfo.Add("R", 0);
        TJNormetiaAnalysis.Log("T05", loginInfo);
    }
}
