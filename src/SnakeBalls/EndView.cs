/*
 * Drives the end-of-round screen. Start repositions the bottom buttons when ads were removed, then
 * ShowRevivePanel either runs the ShowCounter revive countdown (when GameView.hasRevive is false)
 * or shows a GAME_OVER interstitial. Both the countdown's end and that interstitial lead to
 * CoutinueClick, which opens the challenge view in custom challenge mode and otherwise ShowEndView
 * with skins, coins and shop buttons. Ad and purchase calls pass a CallBackInfo of result
 * handlers; before ads Time.timeScale is set to 0, and the handlers set it back to 1 before moving
 * on.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace SnakeBalls
{
public class EndView : MonoBehaviour {

    public GameObject reviveObj;
    public GameObject reviveBtnObj;
    public GameObject continueObj;
    public Text reviveTimesText;
    public Button reviveBtn;
    public Button continueBtn;
    public Image shadow;
    public Text continueText;
    public Transform removeAds;
    public Transform rank;
    public Transform rate;
    public Transform shop;
    public Transform feihuaPanel;
    public Transform endResult;
    public GameObject endPanel;
    public GameObject shareBtn;
    public Text coinText;
    public Text coinAddAnim;
    public Text coinAddHint;
    public GameObject coinTextGo;
    public GameObject skinsGo;
    public GameObject adWatchGo;
    private Vector3 endResultPos;
    private Vector3 continueTextPos;
    private Vector3 targetPosition;
    
    private Vector3 startPosition;
    public ScrollRect scroll;
    public GameObject allUnlock;

    /// <summary>
    /// Static handle set in Awake; a later EndView's Awake replaces it.
    /// </summary>
    public static EndView Instance;

    public Text endUnlockAll;
    public Text endUnlockAllPrice;
    public Text endRestart;
    public Text endBack;
    public Text endRevive;
    public Text endContinue;

    void Awake()
    {
        Instance = this;

        Localization();
    }

    void Localization()
    {
        endUnlockAll.text = ZHLocalization.GetString("key_009");
        endUnlockAllPrice.text = ZHLocalization.GetString("key_015") + "$9.99";
        endRestart.text = ZHLocalization.GetString("key_011");
        endBack.text = ZHLocalization.GetString("key_012");
        endRevive.text = ZHLocalization.GetString("key_007") + "\n" + ZHLocalization.GetString("key_008");
        endContinue.text = ZHLocalization.GetString("key_021");
    }

    void Start () {
        // With ads removed, the remove-ads button is hidden and the other three are placed at x =
        // -150, 0 and 150, the same layout HideRemoveAds animates to after a purchase.
        if (PrefData.IsNoAD())
        {
            removeAds.gameObject.SetActive(false);
            rank.localPosition = new Vector3(-150f, rank.localPosition.y, rank.localPosition.z);
            rate.localPosition = new Vector3(0f, rate.localPosition.y, rate.localPosition.z);
            shop.localPosition = new Vector3(150f, shop.localPosition.y, shop.localPosition.z);
        }
        ShowRevivePanel();
        // Subscribed here and removed in OnDestroy, so the static event never calls a destroyed
        // view.
        PrefData.CoinChange += CoinChange;
    }

    void OnDestroy()
    {
        PrefData.CoinChange -= CoinChange;
    }

    private void CoinChange()
    {
        coinText.text = PrefData.GetCoins().ToString();
    }

    private void ShowRevivePanel()
    {
        // hasRevive is set true below, so a second call while it is still true skips the countdown
        // and goes straight to the interstitial branch.
        if (!GameView.Instance.hasRevive)
        {
            reviveObj.SetActive(true);
            continueObj.SetActive(true);
            skinsGo.SetActive(false);
            endResult.gameObject.SetActive(false);
            endPanel.SetActive(false);

            GetComponent<CanvasGroup>().alpha = 0;
            DOTween.To(() => GetComponent<CanvasGroup>().alpha, x => GetComponent<CanvasGroup>().alpha = x, 1, 0.5f)
                .SetEase(Ease.Linear);
            shadow.color = new Color(shadow.color.r, shadow.color.g, shadow.color.b, 0);
            continueText.color = Color.white;
            continueText.DOFade(0.2f, 0.8f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
            GameView.Instance.hasRevive = true;
            StartCoroutine("ShowCounter");
        }
            else
            {
                // Pausing also halts scaled-time tweens and WaitForSeconds; each handler restores
                // timeScale to 1 before CoutinueClick, or the game would stay frozen.
                Time.timeScale = 0;
                CallBackInfo cbi = new CallBackInfo();
                cbi.Add(CallBackManager.ADResult.关闭, () =>
                {
                    Time.timeScale = 1;
                    CoutinueClick();
                });
                cbi.Add(CallBackManager.ADResult.没有广告, () =>
                {
                    Time.timeScale = 1;
                    CoutinueClick();
                });
                NormetiaAbtConfig<InsertAbt>.Get("GAME_OVER").CheckAndShow(cbi);
            
        }
    }

    private void ShowEndView()
    {
        GetComponent<CanvasGroup>().alpha = 0;
        DOTween.To(() => GetComponent<CanvasGroup>().alpha, x => GetComponent<CanvasGroup>().alpha = x, 1, 0.5f).SetEase(Ease.Linear).
        OnComplete(delegate
        {
            // Runs once the 0.5 s fade finishes: records the game time outside custom challenges,
            // then hides the previous scene.
            if(!ChallengeManager.CustomChallengeModel && GameView.Instance != null)
		    {
			    GameView.Instance.SetGameTime();
		    }
            UISceneManager.Instance.HidePreScene();
        });
        reviveObj.SetActive(false);
        continueObj.SetActive(false);
        skinsGo.SetActive(true);
        endResult.gameObject.SetActive(true);
        endPanel.SetActive(true);
        shadow.color = new Color(shadow.color.r, shadow.color.g, shadow.color.b, 50);
        endPanel.SetActive(true);
        shareBtn.GetComponent<RectTransform>().localScale = Vector3.one;
        shareBtn.transform.DOScale(0.9f, 0.5f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo).SetDelay(0.2f);
        scroll.gameObject.SetActive(true);
        coinTextGo.SetActive(true);
        coinText.gameObject.SetActive(true);
        coinText.text = PrefData.GetCoins().ToString();
        // The watch-ad button disappears once today's count reaches 5.
        if (PrefData.ADTimes >= 5)
        {
            adWatchGo.SetActive(false);
        }
        // Nothing left to sell, so the unlock-all offer is hidden.
        if (PrefData.IsUnlockAllSkin())
        {
            allUnlock.SetActive(false);
        }
    }

    private void HideEndView()
    {
        // Buttons are disabled first so nothing can be clicked while the view slides and fades out
        // over 0.3 s; the looping continue-text tween is killed when the fade completes.
        reviveBtn.enabled = false;
        continueBtn.enabled = false;
        endResult.DOLocalMove(endResultPos + Vector3.up * 150, 0.3f).SetEase(Ease.Linear);
        continueText.transform.DOLocalMove(continueTextPos + Vector3.down * 50, 0.3f).SetEase(Ease.Linear);
        DOTween.To(() => GetComponent<CanvasGroup>().alpha, x => GetComponent<CanvasGroup>().alpha = x, 0, 0.3f).SetEase(Ease.Linear).
        OnComplete(delegate
        {
            continueText.DOKill();
        });
    }

    public void UnlockAll()
    {
        
        // On a successful purchase every skin in ShowedList is marked bought and the offer hidden;
        // failure leaves the view as it is.
        UISceneManager.Instance.UnlockAll(delegate (bool success) {
            if (success)
            {
                for (int i = 0; i < ShowedList._instance.skins.Length; i++)
                {
                    ShowedList._instance.skins[i].BeBought();
                }
                allUnlock.SetActive(false);
            }
        });
    }

    public void OnItemSelect(Skin skin)
    {
        int index = -1;
        // Only reacts while the round is over; other states leave the scroll untouched.
        if (PKListener.State == GameState.OnEnd)
        {
            for (int i = 0; i < ShowedList._instance.skins.Length; i++)
            {
                if (ShowedList._instance.skins[i] == skin)
                {
                    index = i;
                }
            }

            // Maps the skin's position to a 0 to 1 scroll value: with 5 skins, index 2 gives 2 / 4
            // = 0.5, so the list scrolls halfway.
            float scrollPosition = index / (float)(ShowedList._instance.skins.Length - 1);
            DOTween.To(() => scroll.horizontalNormalizedPosition, x => scroll.horizontalNormalizedPosition =  x, scrollPosition, 0.5f);
            ShowedList._instance.selectedTempSkin = index;
        }
        
    }

    IEnumerator ShowCounter()
    {
        reviveObj.GetComponent<CanvasGroup>().alpha = 1;
        reviveBtnObj.GetComponent<RectTransform>().localScale = Vector3.one;
        reviveBtnObj.transform.DOScale(0.9f, 0.5f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo).SetDelay(0.2f);
        // Shows 3, 2, 1, 0 a second apart; at 0 it waits 0.5 s, disables revive and fades the
        // panel out, then waits one more second, so the interstitial follows about 4.5 s after the
        // start.
        for (int i = 3; i >= 0; i--)
        {
            reviveTimesText.text = i.ToString();
            if (i == 0)
            {
                yield return new WaitForSeconds(0.5f);
                reviveBtn.enabled = false;
                DOTween.To(() => reviveObj.GetComponent<CanvasGroup>().alpha, x => reviveObj.GetComponent<CanvasGroup>().alpha = x, 0, 0.3f)
                    .SetEase(Ease.Linear)
                    .OnComplete(() =>
                {
                    reviveObj.transform.DOKill();
                    reviveObj.SetActive(false);
                });
            }
            yield return new WaitForSeconds(1);
        }
        // Countdown expired: pause and show the GAME_TIME interstitial, continuing to the end view
        // when it closes or none is available.
        Time.timeScale = 0;
         CallBackInfo cbi = new CallBackInfo();
         cbi.Add(CallBackManager.ADResult.关闭, () =>
             {
                 Time.timeScale = 1;
                 CoutinueClick();
             });
         cbi.Add(CallBackManager.ADResult.没有广告, () =>
             {
                 Time.timeScale = 1;
                 CoutinueClick();
             });
         NormetiaAbtConfig<InsertAbt>.Get("GAME_TIME").CheckAndShow(cbi);
    }

    /// <summary>
    /// Shows a rewarded ad with time paused. A granted reward resumes play through BackScene and
    /// ReviveCallback(true); a refused reward continues to the end screen and reports false; with
    /// no ad only ReviveCallback(false) runs. 开始展示 only shows a message and leaves timeScale at 0.
    /// </summary>
    public void ReviveClick()
    {
        TJGA.Event("button_revive");
        TJNormetiaAnalysis.Log("T0Q", "button_revive");
        Time.timeScale = 0;
        CallBackInfo cbi = new CallBackInfo();
        cbi.Add(CallBackManager.ADResult.发放奖励, () =>
            {
                Time.timeScale = 1;
                TJAPP.ShowMessage("发放奖励");
                Debug.Log("state:1");
                UISceneManager.Instance.BackScene();
                UISceneManager.Instance.ReviveCallback(true);
            });
        cbi.Add(CallBackManager.ADResult.不发奖励, () =>
            {

                Time.timeScale = 1;
                TJAPP.ShowMessage("不发奖励");
                Debug.Log("state:0");
                CoutinueClick();
                UISceneManager.Instance.ReviveCallback(false);
            });
        cbi.Add(CallBackManager.ADResult.没有广告, () =>
             {

                 Time.timeScale = 1;
                 TJAPP.ShowMessage("没有广告");
                 Debug.Log("state:-1");
                 UISceneManager.Instance.ReviveCallback(false);
             });
        cbi.Add(CallBackManager.ADResult.开始展示, () => { TJAPP.ShowMessage("开始展示"); });
        TJAD.RewardAD(cbi, "GAME_RELIVE");
    }

    public void CoutinueClick()
    {
        // Stopping by name works because ShowCounter was started with its string name; this keeps
        // the countdown from opening a second interstitial after the player continues.
        StopCoroutine("ShowCounter");
        // Custom challenge runs switch to the challenge view and reopen the popup for the current
        // challenge instead of showing the end screen.
        if (ChallengeManager.CustomChallengeModel)
        {
            TJGA.Event("button_continue");
            UISceneManager.Instance.SwitchScene(UISceneManager.SceneName.ChanllengeView, true);
            ChallengePopUp popUp = ChallengePopUpManager.Instance.popUp;
            popUp.Open(ChallengeManager.curChallengeIndex);
        }
        else
        {
            ShowEndView();
            // Triggers DoubleClick and DoShake on the first listed skin once the end screen is
            // shown.
            ShowedList._instance.skins[0].DoubleClick();
            ShowedList._instance.skins[0].DoShake();
        }
        
    }

    public void WatchAd()
    {
        TJGA.Event("button_ads");
        TJNormetiaAnalysis.Log("T0Q", "button_ads");
        // The empty delegate means nothing extra happens here after the ad.
        UISceneManager.Instance.WatchAds(delegate
        {
        });
    }

    public void Share()
    {
        TJGA.Event("button_share");
        TJNormetiaAnalysis.Log("T0Q", "button_share");
        UISceneManager.Instance.Share();
    }

    public void Restart()
    {
        TJGA.Event("button_restart");
        TJNormetiaAnalysis.Log("T0Q", "button_restart");
        // Restart waits for the GAME_RESTART interstitial: on close or when no ad exists,
        // timeScale goes back to 1 and the round restarts.
        Time.timeScale = 0;
        CallBackInfo cbi = new CallBackInfo();
        cbi.Add(CallBackManager.ADResult.关闭, () =>
        {
            Debug.Log("guan bi");
            Time.timeScale = 1;
            UISceneManager.Instance.Restart();
        });
        cbi.Add(CallBackManager.ADResult.没有广告, () =>
        {
            Debug.Log("meiyou");
            Time.timeScale = 1;
            UISceneManager.Instance.Restart();
        });
        NormetiaAbtConfig<InsertAbt>.Get("GAME_RESTART").CheckAndShow(cbi);
    }

    public void Back()
    {
        TJGA.Event("button_back");
        TJNormetiaAnalysis.Log("T0Q", "button_back");
        UISceneManager.Instance.BackToHome();
    }

    public void Rank()
    {
        TJGA.Event("button_leaderboard");
        TJNormetiaAnalysis.Log("T0Q", "button_leaderboard");
        UISceneManager.Instance.ShowRank();
    }

    public void NoAds()
    {
        TJNormetiaAnalysis.Log("T0Q", "button_noads");
        // The loading overlay is shown before Purchase, and each of the three results both reports
        // the outcome and hides it; success also stores the ad-removal flag, hides the banner and
        // animates the button away.
        CallBackInfo cbi = new CallBackInfo();
        cbi.Add(CallBackManager.PayResult.成功, () => {
            PrefData.RemoveAD();
            TJAD.BannerAD(false, "GAME_BANNER");
            TJAPP.ShowMessage("购买成功");
            HideRemoveAds();
        });
        cbi.Add(CallBackManager.PayResult.失败, () =>
        {
            TJAPP.ShowMessage("购买失败");
            UISceneManager.Instance.PromitMsg("去除广告失败");
        });
        cbi.Add(CallBackManager.PayResult.错误, () =>
        {
            TJAPP.ShowMessage("购买错误");
            UISceneManager.Instance.PromitMsg("去除广告错误");
        });
        cbi.Add(CallBackManager.PayResult.成功, () => { ShowLoading.Instance.ShowLoad(false); });
        cbi.Add(CallBackManager.PayResult.失败, () => { ShowLoading.Instance.ShowLoad(false); });
        cbi.Add(CallBackManager.PayResult.错误, () => { ShowLoading.Instance.ShowLoad(false); });
        ShowLoading.Instance.ShowLoad(true);
        TJIAP.Purchase(TJIAP.PurchaseType.移除广告,cbi);
    }

    public void HideRemoveAds()
    {
        // After a 0.3 s delay the remove-ads button shrinks to nothing while the rest move to the
        // same x = -150, 0, 150 layout Start uses.
        removeAds.DOScale(0, 0.4f).SetDelay(0.3f);
        rank.DOLocalMoveX(-150f, 0.4f).SetDelay(0.3f).SetEase(Ease.InBack);
        rate.DOLocalMoveX(0, 0.4f).SetDelay(0.3f).SetEase(Ease.InBack);
        shop.DOLocalMoveX(150, 0.4f).SetDelay(0.3f).SetEase(Ease.InBack);
    }

    public void Rate()
    {
        UISceneManager.Instance.Evaluate();
    }

    public void Shop()
    {
        TJGA.Event("button_shop");
        TJNormetiaAnalysis.Log("T0Q", "button_shop");
        UISceneManager.Instance.ShowScene(UISceneManager.SceneName.ShopView, true);
    }
}
}
