using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One skin of the shop, as read from Resources/SkinConfig.txt.
/// </summary>
public class SkinInfo
{
    public int skinIndex;
    public int skinPrice;
    public string skinDes;
    public SkinGetWay skinGetWay;
    public SkinKind skinKind;
    public int bodyElementCount;
    public SkinType skinType;

    /// <summary>
    /// Read from the saved data on every call, so it never goes stale.
    /// </summary>
    public bool isLocked
    {
        get { return PrefData.IsLockedSkin(skinIndex); }
    }
}

/// <summary>
/// The skin list, loaded once from Resources/SkinConfig.txt: one skin a line, comma-separated
/// index, price, name, get way, kind, body element count and type; lines starting with # are
/// skipped.
/// </summary>
public class SkinConfig
{
    private static SkinConfig instance;

    public static SkinConfig Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SkinConfig();
            }
            return instance;
        }
    }

    public List<SkinInfo> Infos = new List<SkinInfo>();

    private SkinConfig()
    {
        foreach (string line in Resources.Load<TextAsset>("SkinConfig").text.Split('\n'))
        {
            string[] v = line.Trim().Split(',');
            if (v.Length < 7 || v[0].StartsWith("#"))
            {
                continue;
            }
            SkinInfo info = new SkinInfo();
            info.skinIndex = int.Parse(v[0]);
            info.skinPrice = int.Parse(v[1]);
            info.skinDes = v[2];
            info.skinGetWay = (SkinGetWay)Enum.Parse(typeof(SkinGetWay), v[3]);
            info.skinKind = (SkinKind)Enum.Parse(typeof(SkinKind), v[4]);
            info.bodyElementCount = int.Parse(v[5]);
            info.skinType = (SkinType)Enum.Parse(typeof(SkinType), v[6]);
            Infos.Add(info);
        }
    }
}
