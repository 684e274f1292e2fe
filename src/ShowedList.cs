using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The end screen's row of skins, built from SkinConfig like ShopItems. The skin in use comes
/// first, so EndView's preselection of skins[0] keeps it.
/// </summary>
public class ShowedList : MonoBehaviour
{
    public static ShowedList _instance;

    public Skin skinPrefab;
    public Transform skinParentTrans;
    public Skin[] skins;
    public int selectedTempSkin;

    void Awake()
    {
        _instance = this;
        List<SkinInfo> infos = new List<SkinInfo>(SkinConfig.Instance.Infos);
        int current = infos.FindIndex(i => i.skinIndex == PrefData.GetCurrentSkin());
        if (current > 0)
        {
            SkinInfo info = infos[current];
            infos.RemoveAt(current);
            infos.Insert(0, info);
        }
        skins = new Skin[infos.Count];
        for (int i = 0; i < infos.Count; i++)
        {
            skins[i] = Instantiate(skinPrefab, skinParentTrans);
            skins[i].Init(infos[i].skinIndex, infos[i].skinPrice, infos[i].skinDes, infos[i].skinGetWay, infos[i].skinKind, infos[i].bodyElementCount, infos[i].skinType);
        }
    }
}
