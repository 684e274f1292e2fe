/*
 * Builds the skin shop grid once, when the object wakes, with one Skin instance per entry in
 * SkinConfig.Instance.Infos, in config order. It then styles each item and marks the currently
 * used skin. It records the lowest price among locked skins through PrefData.SetPriceMin and
 * scrolls the list to the row holding the current skin. isCreate guards against building twice.
 */
using DG.Tweening;
using SnakeBalls;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShopItems : MonoBehaviour
{
    public List<Skin> priceList = new List<Skin>();

    public static ShopItems _instance;

    public int ItemCount { get; private set; }

    public bool isCreate;

    public Skin skinPrefab;
    Skin skinTmp;

    public Transform skinParentTrans;

    public Skin[] skins;

    public ScrollRect scroll;

    private void Awake()
    {
        
       
        _instance = this;
        CreateItems();
    }
   
 
   
    
    private void CreateItems()
    {
        if (isCreate)
            return;
        
        skins = new Skin[SkinConfig.Instance.Infos.Count];
        for (int i = 0; i < SkinConfig.Instance.Infos.Count; i++)
        {
            skins[i] = Instantiate(skinPrefab, skinParentTrans);
            skins[i].Init(SkinConfig.Instance.Infos[i].skinIndex, SkinConfig.Instance.Infos[i].skinPrice,SkinConfig.Instance.Infos[i].skinDes, SkinConfig.Instance.Infos[i].skinGetWay,SkinConfig.Instance.Infos[i].skinKind,SkinConfig.Instance.Infos[i].bodyElementCount,SkinConfig.Instance.Infos[i].skinType);

        }
        for(int i = 0;i < skins.Length; i++)
        {
            Color colorTmp = skins[i].nameBg.GetComponent<Image>().color;
            skins[i].SkinPriceText.transform.localPosition = new Vector3(0, 55.2F, 0);
            skins[i].nameBg.GetComponent<Image>().color = new Color(colorTmp.r, colorTmp.g, colorTmp.b, 0.5F);
            // For the current skin, the board and selection are applied only when it is unlocked,
            // while DoubleClick is called either way.
            if (skins[i].SkinIndex == PrefData.GetCurrentSkin())
            {
                if(!skins[i].IsLocked)
                {
                    skins[i].Board.SetActive(true);
                    skins[i].OnItemSelect(skins[i]);
                }
                skins[i].DoubleClick();
            }
        }
        // The minimum is seeded with the first locked price, and the next loop lowers it; with no
        // locked skin it stays 0.
        int minLockedPrice = 0;
        for (int i = 0; i < skins.Length; i++)
        {
            if (skins[i].IsLocked)
            {
                minLockedPrice = skins[i].SkinPrice;
                break;
            }
        }
        for (int i = 0; i < skins.Length; i++)
        {
            if (skins[i].IsLocked && skins[i].SkinPrice <= minLockedPrice)
                minLockedPrice = skins[i].SkinPrice;
        }
        PrefData.SetPriceMin(minLockedPrice);
        isCreate = true;
        int skinSelectIndex = SkinConfig.Instance.Infos.FindIndex(info => info.skinIndex == PrefData.GetCurrentSkin());
        // Rows hold three items, so index 7 gives a row start of 6, and with 12 skins the scroll
        // value is 1 - 6/11, about 0.45. A skin that is not found gives -1, and because -1 % 3 is
        // -1 in C#, the row start becomes 0, which is the top.
        int rowStartIndex = skinSelectIndex - skinSelectIndex % 3;
        scroll.verticalNormalizedPosition = 1 - (float)rowStartIndex / (skins.Length - 1);
    }

   
}
