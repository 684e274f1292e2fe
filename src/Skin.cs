using SnakeBalls;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A shop item: the NiuDanSkin snake preview with a price, a lock and a selection border. The first
/// tap selects it; a tap on the selected item uses it (equip, buy or share).
/// </summary>
public class Skin : NiuDanSkin
{
    public int SkinPrice;
    public GameObject nameBg;
    public Text SkinPriceText;
    public GameObject Board;
    public GameObject LockImg;

    public new void Init(int SkinIndex, int SkinPrice, string SkinDes, SkinGetWay skinGetWay, SkinKind SkinKind, int ElementCount, SkinType skinType)
    {
        base.Init(SkinIndex, SkinPrice, SkinDes, skinGetWay, SkinKind, ElementCount, skinType);
        this.SkinPrice = SkinPrice;
        IsLocked = PrefData.IsLockedSkin(SkinIndex);
        LockImg.SetActive(IsLocked);
        // Only a locked coin skin shows its price.
        SkinPriceText.text = SkinPrice.ToString();
        SkinPriceText.gameObject.SetActive(IsLocked && skinGetWay == SkinGetWay.coin);
    }

    /// <summary>
    /// The item's button.
    /// </summary>
    public void OnClick()
    {
        if (UISceneManager.Instance.SelectedItem == this)
        {
            DoubleClick();
        }
        else
        {
            OnItemSelect(this);
        }
    }

    /// <summary>
    /// Borders the chosen item among this item's siblings and makes it the selected one; a skin of
    /// the end screen's row also scrolls that row.
    /// </summary>
    public void OnItemSelect(Skin skin)
    {
        foreach (Skin item in transform.parent.GetComponentsInChildren<Skin>())
        {
            item.Board.SetActive(item == skin);
        }
        UISceneManager.Instance.SelectedItem = skin;
        if (EndView.Instance != null && ShowedList._instance != null && System.Array.IndexOf(ShowedList._instance.skins, skin) >= 0)
        {
            EndView.Instance.OnItemSelect(skin);
        }
    }

    /// <summary>
    /// Equips an owned skin, buys a coin skin the player can afford or asks for coins, and shares
    /// for a share skin.
    /// </summary>
    public void DoubleClick()
    {
        if (!IsLocked)
        {
            PrefData.UpdateCurrentSkin(SkinIndex);
            BallSnake.Instance.UpdataSkin();
        }
        else if (skinGetWay == SkinGetWay.coin)
        {
            if (PrefData.GetCoins() >= SkinPrice)
            {
                UISceneManager.Instance.ConfirmBought(this);
            }
            else
            {
                UISceneManager.Instance.PromitDifeCoin();
            }
        }
        else if (skinGetWay == SkinGetWay.share)
        {
            UISceneManager.Instance.Share();
        }
    }

    public void BeBought()
    {
        IsLocked = false;
        LockImg.SetActive(false);
        SkinPriceText.gameObject.SetActive(false);
        PrefData.UpdateCurrentSkin(SkinIndex);
        BallSnake.Instance.UpdataSkin();
    }
}
