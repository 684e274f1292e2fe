/*
 * Sells and restores the remove-ads purchase. Awake hides the button once PrefData reports that
 * ads are already removed. NoAd registers handlers for each purchase result, shows a loading
 * overlay and starts the purchase. Recovery asks the store to restore past purchases.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using SnakeBalls;

public class NoAdButton : MonoBehaviour
{
    void Awake()
    {
        if (PrefData.IsNoAD())
        {
            gameObject.SetActive(false);
        }
    }
    public void NoAd()
    {
        CallBackInfo callBackInfo = new CallBackInfo();
        callBackInfo.Add(CallBackManager.PayResult.成功, delegate
        {
            PrefData.RemoveAD();
            TJAD.BannerAD(false, "GAME_BANNER");
            TJAPP.ShowMessage("购买成功");
            // On success the button slides 120 units right and up over half a second, after a
            // 0.3-second delay.
            transform.DOBlendableLocalMoveBy(new Vector3(120, 120f, 0f), 0.5f).SetEase(Ease.Linear).SetDelay(0.3f);
        });
        callBackInfo.Add(CallBackManager.PayResult.失败, delegate
        {
            TJAPP.ShowMessage("购买失败");
            UISceneManager.Instance.PromitMsg("去除广告失败");
        });
        callBackInfo.Add(CallBackManager.PayResult.错误, delegate
        {
            TJAPP.ShowMessage("购买错误");
            UISceneManager.Instance.PromitMsg("去除广告错误");
        });
        // A second handler per result hides the loading overlay that is shown just before the
        // purchase starts.
        callBackInfo.Add(CallBackManager.PayResult.成功, delegate { ShowLoading.Instance.ShowLoad(false); });
        callBackInfo.Add(CallBackManager.PayResult.失败, delegate { ShowLoading.Instance.ShowLoad(false); });
        callBackInfo.Add(CallBackManager.PayResult.错误, delegate { ShowLoading.Instance.ShowLoad(false); });
        ShowLoading.Instance.ShowLoad(true);
        TJIAP.Purchase(TJIAP.PurchaseType.移除广告, callBackInfo);
        TJNormetiaAnalysis.Log("T06", "home_noads");
        TJGA.Event("home_noads");
    }
    public void NoAdInGame()
    {
        NoAd();
    }
    public void Recovery()
    {
        CallBackInfo callBackInfo = new CallBackInfo();
        // This restore handler is keyed by the remove-ads product ID rather than by a result
        // value.
        callBackInfo.Add(TJIAP.GetPID(TJIAP.PurchaseType.移除广告), delegate
        {
            TJAPP.ShowMessage("移除广告");
            PrefData.HuiFuAD();
            TJAD.BannerAD(false, "GAME_BANNER");
            gameObject.SetActive(true);
        });
        callBackInfo.Add(CallBackManager.RestoreResult.成功, delegate { TJAPP.ShowMessage("Restore Success"); });
        callBackInfo.Add(CallBackManager.RestoreResult.失败, delegate { TJAPP.ShowMessage("Restore Failed"); });
        TJIAP.Restore(callBackInfo);
    }
}
