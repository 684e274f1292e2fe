/*
 * Caches sprites from Resources by path. Init preloads every path listed one per line in the
 * "SpriteList" text asset. Load adds any path not seen before on demand.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class SpriteManager : MonoBehaviour
{
    public const string FileName = "SpriteList";
    public const string Filter = "jpg|png";

    private static Dictionary<string, Sprite> Sprites = new Dictionary<string, Sprite>();
    private static bool isInit = false;

    void Awake()
    {
        Init();
    }

    public static void Init()
    {
        if (isInit)
        {
            return;
        }
        // Every line becomes a dictionary key exactly as split, so later lookups must use the same
        // string.
        string[] list = Resources.Load<TextAsset>(FileName).text.Split('\n');
        foreach (var path in list)
        {
            Sprites[path] = Resources.Load<Sprite>(path);
        }
        isInit = true;
    }

    public static Sprite Load(string path)
    {
        if (!Sprites.ContainsKey(path))
        {
            Sprites[path] = Resources.Load<Sprite>(path);
        }
        return Sprites[path];
    }
}
