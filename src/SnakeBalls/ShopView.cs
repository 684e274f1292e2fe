/*
 * Drives the coin and skin shop screen. It shows the balance, offers three coin packs bought
 * through TJIAP, a rewarded ad worth 20 coins up to watchAdTimes times, and an unlock-all
 * purchase, and it switches between skin and theme tabs. Start moves PKListener.State into a shop
 * state that depends on whether the shop was opened from the start screen or the end screen, and
 * BackButtonClick and OnDestroy use that state to return. Start subscribes to PrefData.CoinChange
 * and OnDestroy unsubscribes, so the balance text follows coin changes. Purchases and ads report
 * through CallBackInfo handlers, whose success handlers add coins and log analytics events.
 */
using DG.Tweening;
using SnakeBalls;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SnakeBalls
{
    public class ShopView : MonoBehaviour
    {
        public static int adShow = -1;
        public Text coinText;
        /// <summary>
        /// This is the limit on rewarded ads; WatchAds stops requesting once PrefData.ADTimes
        /// reaches it.
        /// </summary>
        public const int watchAdTimes = 3;
        public Text Times;
        public GameObject[] buyItems;
        public GameObject allUnlock;
        public static ShopView Instance;
        public Text shopTitle;
        public Text shopPrice0;
        public Text shopPrice1;
        public Text shopPrice2;
        public Text watchAdAndDown;
        public Text watchAdPrice;
        public Text unlockAll;
        public Text unlockAllPrice;

        public GameObject skinShopView;
        public GameObject themeShopView;

        public Image skinButtonImage;
        public Image themeButtonImage;

        public Text skinButtonText;
        public Text themeButtonText;

        private bool _isSkinShop;

        /// <summary>
        /// Tick count taken at the end of Start; OnDestroy compares against it to tell how long the
        /// shop was open.
        /// </summary>
        private long ERROREXIT_Time;

        /// <summary>
        /// The setter does nothing when the value is unchanged. The backing field starts false, so
        /// the assignment of true in Start is what first applies the tab colours and view
        /// visibility.
        /// </summary>
        private bool isSkinShop
        {
            get { return _isSkinShop; }
            set
            {
                if (_isSkinShop != value)
                {
                    _isSkinShop = value;
                    if (_isSkinShop == true)
                    {
                        // The selected tab's image is fully opaque and the other is fully
                        // transparent; only alpha differs.
                        skinButtonImage.color = new Color(Color.white.r, Color.white.g, Color.white.b, 1);
                        themeButtonImage.color = new Color(Color.white.r, Color.white.g, Color.white.b, 0);
                    }
                    else
                    {
                        skinButtonImage.color = new Color(Color.white.r, Color.white.g, Color.white.b, 0);
                        themeButtonImage.color = new Color(Color.white.r, Color.white.g, Color.white.b, 1);
                    }
                    skinShopView.SetActive(_isSkinShop);
                    themeShopView.SetActive(!_isSkinShop);
                }
            }
        }

        void Awake()
        {
            Instance = this;
            Localization();

            // When everything is already unlocked, the unlock-all offer is removed before it is
            // shown.
            if (PrefData.IsUnlockAllSkin())
            {
                Destroy(allUnlock);
            }
        }

        private void Localization()
        {
            shopTitle.text = ZHLocalization.GetString("key_014");
            shopPrice0.text = ZHLocalization.GetString("key_015") + "$0.99";
            shopPrice1.text = ZHLocalization.GetString("key_015") + "$1.99";
            shopPrice2.text = ZHLocalization.GetString("key_015") + "$2.99";
            watchAdAndDown.text = ZHLocalization.GetString("key_016");
            watchAdPrice.text = "+20" + ZHLocalization.GetString("key_022");
            unlockAll.text = ZHLocalization.GetString("key_009");
            unlockAllPrice.text = ZHLocalization.GetString("key_015") + "$9.99";
            skinButtonText.text = ZHLocalization.GetString("key_050");
            themeButtonText.text = ZHLocalization.GetString("key_043");
        }

        void Start()
        {
            // Opening from the start screen (OnStart) gives OnStore, and opening from the end
            // screen (OnEnd) gives OnStoreSecond. Other states are left as they are, and the later
            // logs and BackButtonClick branch on this.
            if (PKListener.State == GameState.OnStart)
                PKListener.State = GameState.OnStore;
            else if (PKListener.State == GameState.OnEnd)
                PKListener.State = GameState.OnStoreSecond;
            coinText.text = PrefData.GetCoins().ToString();
            Times.text = PrefData.ADTimes + "/" + watchAdTimes;
            shopTitle.text = ZHLocalization.GetString("key_014");
            // The amounts 200, 500 and 900 are repeated as coinCount in BuyCoin for the same
            // buyItems slots; changing one without the other makes the label and the grant differ.
            buyItems[0].transform.Find("Text_1").GetComponent<Text>().text = "+" + 200;
            buyItems[1].transform.Find("Text_1").GetComponent<Text>().text = "+" + 500;
            buyItems[2].transform.Find("Text_1").GetComponent<Text>().text = "+" + 900;
            // Prices come from TJIAP at runtime, unlike the fixed dollar strings set in
            // Localization.
            buyItems[0].transform.Find("Text_2").GetComponent<Text>().text = ZHLocalization.GetString("key_015") + TJIAP.GetPrice(TJIAP.PurchaseType._200金币);
            buyItems[1].transform.Find("Text_2").GetComponent<Text>().text = ZHLocalization.GetString("key_015") + TJIAP.GetPrice(TJIAP.PurchaseType._500金币);
            buyItems[2].transform.Find("Text_2").GetComponent<Text>().text = ZHLocalization.GetString("key_015") + TJIAP.GetPrice(TJIAP.PurchaseType._900金币);

            Dictionary<string, object> additionParams = new Dictionary<string, object>();
            additionParams.Add("S", PKListener.State == GameState.OnStore ? "shop_mian" : "shop_settlement");
            additionParams.Add("T", ChallengeManager.CustomChallengeModel ? "shop_challenge" : "shop_normal");
            TJNormetiaAnalysis.Log("T0C", additionParams);

            // Paired with the removal in OnDestroy; without it, the event would keep calling
            // CoinChange on a destroyed shop.
            PrefData.CoinChange += CoinChange;

            this.isSkinShop = true;
            this.ERROREXIT_Time = System.DateTime.Now.Ticks;
        }

        private void OnDestroy()
        {
            PrefData.CoinChange -= CoinChange;
            // A tick is 100 nanoseconds, so 30000000 ticks is 3 seconds. This T0G event is logged
            // only when the shop closes within 3 seconds of Start.
            if ((System.DateTime.Now.Ticks - ERROREXIT_Time) < 30000000L)
            {
                Dictionary<string, object> additionParams = new Dictionary<string, object>();
                additionParams.Add("G", 0);
                additionParams.Add("S", PKListener.State == GameState.OnStore ? "shop_mian" : "shop_settlement");
                additionParams.Add("T", ChallengeManager.CustomChallengeModel ? "shop_challenge" : "shop_normal");
                additionParams.Add("D", 3);
                TJNormetiaAnalysis.Log("T0G", additionParams);
            }
            // Gone back to the start menu: its state again, once the line above has been logged.
            if (PKListener.State == GameState.OnStore)
                PKListener.State = GameState.OnStart;
        }

        private void CoinChange()
        {
            coinText.text = PrefData.GetCoins().ToString();
        }

        public void BackButtonClick()
        {
            // From the start-screen shop it returns to the start view. From the end-screen shop it
            // restores OnEnd first and then hides this scene. Any other state does nothing.
            if (PKListener.State == GameState.OnStore)
            {
                UISceneManager.Instance.ShowStartView();
            }
            else if (PKListener.State == GameState.OnStoreSecond)
            {
                PKListener.State = GameState.OnEnd;
                UISceneManager.Instance.HideScene(true);
            }
        }

        public void ShopImageAni()
        {
            // Killing running tweens and resetting the scale first keeps repeated calls from
            // stacking punches and leaving the text at a wrong size.
            coinText.transform.DOKill();
            coinText.transform.localScale = Vector3.one;
            coinText.transform.DOPunchScale(Vector3.one * 0.3f, 1.4f, 10).OnComplete(delegate { coinText.transform.localScale = Vector3.one; });
        }

        public void WatchAds()
        {
            // Once the limit is reached, no ad is requested.
            if (PrefData.ADTimes >= watchAdTimes)
                return;
            CallBackInfo callBackInfo = new CallBackInfo();
            // On the 发放奖励 result WatchAdSuc grants the coins; the other result only shows a
            // message.
            callBackInfo.Add(CallBackManager.ADResult.发放奖励, delegate ()
            {
                TJAPP.ShowMessage("发放奖励");
                WatchAdSuc();
            });
            callBackInfo.Add(CallBackManager.ADResult.不发奖励, delegate ()
            {
                TJAPP.ShowMessage("不发奖励");
                UISceneManager.Instance.PromitMsg("暂无广告");
            });
            TJAD.RewardAD(callBackInfo, "GAME_BONUS");
        }

        public void WatchAdSuc()
        {
            // The count is saved to PlayerPrefs under ADTimes right away. The balance logged as A
            // is read after AddCoins, so it includes the 20 coins.
            PrefData.ADTimes++;
            Times.text = PrefData.ADTimes + "/" + watchAdTimes;
            PlayerPrefs.SetInt("ADTimes", PrefData.ADTimes);
            PrefData.AddCoins(20);

            Dictionary<string, object> additionParams = new Dictionary<string, object>();
            additionParams.Add("U", SystemInfo.deviceUniqueIdentifier);
            additionParams.Add("T", 0);
            additionParams.Add("G", 0);
            additionParams.Add("E", "shop_ads");
            additionParams.Add("I", "coin");
            additionParams.Add("C", 20);
            additionParams.Add("A", PrefData.GetCoins());
            additionParams.Add("O", "0");
            TJNormetiaAnalysis.Log("T0G", additionParams);

            coinText.text = PrefData.GetCoins().ToString();

            UISceneManager.Instance.PromitMsg("获取金币成功");
        }

        public void BuyCoin(GameObject obj)
        {
            // These are the defaults when obj is none of the three buyItems: the 200-coin product
            // with a count of 0, so a success would add no coins.
            var type = TJIAP.PurchaseType._200金币;
            var itemId = "pay_200coins";
            var coinCount = 0;
            if (obj == buyItems[0])
            {
                type = TJIAP.PurchaseType._200金币;
                itemId = "pay_200coins";
                coinCount = 200;
            }
            else if (obj == buyItems[1])
            {
                type = TJIAP.PurchaseType._500金币;
                itemId = "pay_500coins";
                coinCount = 500;
            }
            else if (obj == buyItems[2])
            {
                type = TJIAP.PurchaseType._900金币;
                itemId = "pay_900coins";
                coinCount = 900;
            }
            // T0D is logged when the purchase is attempted, and T0E only in the 成功 handler.
            Dictionary<string, object> shopOpenParams = new Dictionary<string, object>();
            shopOpenParams.Add("S", PKListener.State == GameState.OnStore ? "shop_mian" : "shop_settlement");
            shopOpenParams.Add("T", ChallengeManager.CustomChallengeModel ? "shop_challenge" : "shop_normal");
            shopOpenParams.Add("I", itemId);
            TJNormetiaAnalysis.Log("T0D", shopOpenParams);
            CallBackInfo callBackInfo = new CallBackInfo();

            // Each result gets two entries. The first shows a message and grants coins or reports
            // failure. The second, added below, hides the loading indicator.
            callBackInfo.Add(CallBackManager.PayResult.成功, delegate ()
            {
                TJAPP.ShowMessage("购买成功");
                Dictionary<string, object> additionParams = new Dictionary<string, object>();
                additionParams.Add("S", PKListener.State == GameState.OnStore ? "shop_mian" : "shop_settlement");
                additionParams.Add("T", ChallengeManager.CustomChallengeModel ? "shop_challenge" : "shop_normal");
                additionParams.Add("I", itemId);
                additionParams.Add("M", TJIAP.GetPrice(type));
                additionParams.Add("C", PrefData.GetCoins());
                additionParams.Add("U", SystemInfo.deviceUniqueIdentifier);
                TJNormetiaAnalysis.Log("T0E", additionParams);
                // coinCount is captured by this delegate, so the amount granted is the one chosen
                // for obj when BuyCoin ran.
                BoughtCoinCallback(coinCount, true);
            });
            callBackInfo.Add(CallBackManager.PayResult.失败, delegate ()
            {
                TJAPP.ShowMessage("购买失败");
                UISceneManager.Instance.PromitMsg("支付未成功");
            });
            callBackInfo.Add(CallBackManager.PayResult.错误, delegate ()
            {
                TJAPP.ShowMessage("购买错误");
                UISceneManager.Instance.PromitMsg("支付未成功");
            });
            callBackInfo.Add(CallBackManager.PayResult.成功, delegate ()
            {
                ShowLoading.Instance.ShowLoad(false);
            });
            callBackInfo.Add(CallBackManager.PayResult.失败, delegate ()
            {
                ShowLoading.Instance.ShowLoad(false);
            });
            callBackInfo.Add(CallBackManager.PayResult.错误, delegate ()
            {
                ShowLoading.Instance.ShowLoad(false);
            });

            // The loading indicator is shown before the purchase starts, and only the three result
            // handlers hide it.
            ShowLoading.Instance.ShowLoad(true);
            TJIAP.Purchase(type, callBackInfo);
            UISceneManager.Instance.PromitMsg("请等待支付结果");
        }

        public void BoughtCoinCallback(float coinNum, bool suc)
        {
            Debug.Log("Coin --->" + coinNum + "suc");
            // With suc false nothing happens; BuyCoin passes true.
            if (suc)
            {
                // The float amount is cast to int, so a fractional count is truncated; for
                // example, 200.7 becomes 200.
                PrefData.AddCoins((int)coinNum);

                Dictionary<string, object> additionParams = new Dictionary<string, object>();
                additionParams.Add("U", SystemInfo.deviceUniqueIdentifier);
                additionParams.Add("T", 0);
                additionParams.Add("G", 0);
                additionParams.Add("E", "shop");
                additionParams.Add("I", "coin");
                additionParams.Add("C", (int)coinNum);
                additionParams.Add("A", PrefData.GetCoins());
                additionParams.Add("O", "0");
                TJNormetiaAnalysis.Log("T0G", additionParams);

                coinText.text = PrefData.GetCoins().ToString();

                UISceneManager.Instance.PromitMsg("购买金币成功");
            }

        }

        /// <summary>
        /// Unlocks all.
        /// </summary>
        public void UnlockAll()
        {

            // UISceneManager performs the purchase itself. On success every skin in the child
            // ShopItems is marked bought and the offer is removed, and in the end-screen shop the
            // end view's own unlock-all button is hidden too.
            UISceneManager.Instance.UnlockAll(delegate (bool success)
            {
                if (success)
                {
                    var skins = GetComponentInChildren<ShopItems>().skins;
                    for (int i = 0; i < skins.Length; i++)
                    {
                        skins[i].BeBought();
                    }
                    Destroy(allUnlock);
                    if (PKListener.State == GameState.OnStoreSecond)
                    {
                        EndView.Instance.allUnlock.SetActive(false);
                    }
                }
            });


        }

        public void SkinButtonClick()
        {
            isSkinShop = true;
        }

        public void ThemeButtonClick()
        {
            isSkinShop = false;
        }
    }
}
