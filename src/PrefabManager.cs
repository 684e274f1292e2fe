/*
 * Caches prefabs from Resources by path. Init preloads every path listed one per line in the
 * "PrefabList" text asset. Load fills any missing path on demand, and New instantiates the cached
 * prefab.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class PrefabManager : MonoBehaviour
{
    public const string FileName = "PrefabList";
    public const string Filter = "prefab";

    private static Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
    private static bool isInit = false;

    void Awake()
    {
        Init();
    }

    public static void Init()
    {
        // The static flag limits the preload to once, even when several instances run Awake.
        if (isInit)
        {
            return;
        }
        string[] list = Resources.Load<TextAsset>(FileName).text.Split('\n');
        foreach (var path in list)
        {
            Prefabs[path] = Resources.Load<GameObject>(path);
        }
        isInit = true;
    }

    public static GameObject Load(string path)
    {
        if (!Prefabs.ContainsKey(path))
        {
            // A path that Resources cannot find is cached as null and is not retried.
            Prefabs[path] = Resources.Load<GameObject>(path);
        }
        return Prefabs[path];
    }

    public static GameObject New(string path)
    {
        return Instantiate(Load(path));
    }

}
