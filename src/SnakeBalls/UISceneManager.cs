/*
 * Drives the game's UI flow. Each screen is a prefab loaded from Resources under "Scenes/" and
 * instantiated under Canvas/SceneParent. ShowScene stacks a screen over the current one, while
 * SwitchScene replaces it. At most one earlier screen is held in preSceneObj: HideScene and
 * BackScene bring it back, and HidePreScene or SwitchScene destroy it. Round methods move
 * PKListener.State between OnStart, Playing and OnEnd, time the round and log analytics events.
 * Ads, the unlock-all purchase, skin buying and sharing report through CallBackInfo handlers.
 * Restart and BackToHome reload the active Unity scene, so instance fields start over while static
 * ones such as DiedCount and isLogin persist.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using GameFramework;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameFramework.SimpleGame;
using UnityEngine.EventSystems;

namespace SnakeBalls
{
    public class UISceneManager : GameBehaviour
    {
        /// <summary>
        /// Each entry's ToString() is used as the prefab path "Scenes/&lt;name&gt;" in ShowScene
        /// and SwitchScene, so renaming an entry needs the Resources prefab renamed with it.
        /// </summary>
        public enum SceneName
        {
            StartView = 0,
            GameView,
            GameView2,
            EndView,
            EndView2,
            ShopView,
            PromitView,
            ChanllengeView,
            ChanllengeStartView,
        }

        /// <summary>
        /// Assigned in OnAwake only when null. A destroyed Unity object compares equal to null, so
        /// after a scene reload the new instance takes over.
        /// </summary>
        public static UISceneManager Instance;

        public static int reviveIndex = -1;

        /// <summary>
        /// Cleared in OnGameOver so a finished round leaves no skin selection behind.
        /// </summary>
        public Skin SelectedItem { get; set; }
        private Skin PreBoughtSkin;
        public static int DiedCount = 0;

        /// <summary>
        /// True while coins reach the lowest recorded skin price and the "UnlockAll" pref is not
        /// "true". It is set in OnStart, ShowRedAndShop and ShowEndView. Example: 150 coins against
        /// a minimum of 100 gives true.
        /// </summary>
        private bool isBuy = false;
        /// <summary>
        /// Timers advanced by Update while isBuy or isGameState holds. They reset at 2 s and 4.8 s
        /// respectively, and the round start methods and Restart clear both.
        /// </summary>
        private float timer1 = 0;
        private float timer2 = 0;
        public static int watchADCount = 0;
        private bool isGameState = false;
        /// <summary>
        /// Set by the best-score event and cleared once ShowEndView reports the score, so each new
        /// best is reported one time.
        /// </summary>
        public bool isChange;

        /// <summary>
        /// The screen on top. preSceneObj holds the one beneath it, kept by ShowScene until
        /// HideScene, BackScene or HidePreScene resolves it.
        /// </summary>
        public GameObject curSceneObj;
        public GameObject preSceneObj;
        /// <summary>
        /// Active for the length of each fade tween and turned off in its OnComplete.
        /// </summary>
        public GameObject sceneMask;
        private Transform sceneParent;
        private PromitView promitView;

        /// <summary>
        /// -1 marks "not yet computed". The ratio is cached on first read and never recomputed,
        /// even if the screen size changes later.
        /// </summary>
        private static float screenScale = -1;
        public static float ScreenScale
        {
            get
            {
                // Screen aspect relative to 16:9 portrait. For 1080x1920 this gives 1.0. For
                // 1125x2436 it gives about 2.165 / 1.778 ≈ 1.22.
                if (screenScale == -1)
                {
                    screenScale = (float)Screen.height / Screen.width /
                                  (16f / 9);
                }

                return screenScale;
            }
        }
        /// <summary>
        /// DateTime ticks of the last round start. CallStartSnake and CallStartBall write it, and
        /// OnGameOver reads it.
        /// </summary>
        private long startTime = 0;
        private SceneName curSceneName;
        /// <summary>
        /// Static, so the GAME_OPEN check in OnStart runs on the first delayed banner of the
        /// process only, not after every scene reload.
        /// </summary>
        private static bool isLogin = true ;
        public GameObject GetCurSceneObj()
        {
            return curSceneObj;
        }

        public SceneName GetCurSceneName()
        {
            return curSceneName;
        }
        /// <summary>
        /// Opens a screen on top of the current one and keeps the old one alive in preSceneObj for
        /// HideScene or BackScene. Only one level is remembered, so a second ShowScene replaces
        /// preSceneObj with the screen opened by the first.
        /// </summary>
        public void ShowScene(SceneName sceneName, bool showAni = true)
        {
            curSceneName = sceneName;
            Debug.Log("ShowScene:" + sceneName);
            preSceneObj = curSceneObj;
            if (sceneName == SceneName.ShopView)
            {
                TJAD.BannerAD(false,"GAME_BANNER");
            }
            // The prefab must carry a CanvasGroup, since the fade below reads it unguarded.
            curSceneObj = Instantiate(Resources.Load<GameObject>("Scenes/" + sceneName.ToString()), sceneParent);

            if (showAni)
            {
                curSceneObj.GetComponent<CanvasGroup>().alpha = 0;
                // The getter and setter read the curSceneObj field on every tween update, so if
                // another screen is shown mid-fade the tween drives the newer object.
                // SetUpdate(true) runs the fade on unscaled time, so it still plays while
                // Time.timeScale is 0 during a pause.
                DOTween.To(() => curSceneObj.GetComponent<CanvasGroup>().alpha, x => curSceneObj.GetComponent<CanvasGroup>().alpha = x, 1, 0.3f)
                    .SetEase(Ease.OutQuad)
                    .SetUpdate(true)
                    .OnStart(() =>
                    {
                        sceneMask.SetActive(true);
                    }).OnComplete(() =>
                    {
                        sceneMask.SetActive(false);
                    });
            }

            CloseBannerManager.Instance.SetAsLastSibling();
        }

        /// <summary>
        /// Removes the top screen and makes the stacked one current again. With showAni the removal
        /// waits for the 0.3 s fade-out, and the destroy acts on whatever curSceneObj is when the
        /// tween completes.
        /// </summary>
        public void HideScene(bool showAni = false)
        {
            if (showAni)
            {
                DOTween.To(() => curSceneObj.GetComponent<CanvasGroup>().alpha, x => curSceneObj.GetComponent<CanvasGroup>().alpha = x, 0, 0.3f)
                    .SetEase(Ease.OutQuad)
                    .SetUpdate(true)
                    .OnStart(() =>
                    {
                        sceneMask.SetActive(true);
                    }).OnComplete(() =>
                    {
                        sceneMask.SetActive(false);
                        Destroy(curSceneObj);
                        // With nothing stacked, curSceneObj keeps referring to the destroyed
                        // object.
                        if (preSceneObj != null)
                        {
                            curSceneObj = preSceneObj;
                            preSceneObj = null;
                        }
                    });
            }
            else
            {
                Destroy(curSceneObj);
                if (preSceneObj != null)
                {
                    curSceneObj = preSceneObj;
                    preSceneObj = null;
                }
            }
        }

        public void HidePreScene()
        {
            if (preSceneObj != null)
            {
                Destroy(preSceneObj);
                preSceneObj = null;
            }
        }

        /// <summary>
        /// Instant form of HideScene without fade. It does nothing when no screen is stacked, which
        /// keeps the current screen visible.
        /// </summary>
        public void BackScene()
        {
            if (preSceneObj != null)
            {
                Destroy(curSceneObj);
                curSceneObj = preSceneObj;
                preSceneObj = null;
            }
        }

        /// <summary>
        /// Replaces the current screen: the old one is destroyed after the fade-in finishes, or at
        /// once when showAni is false. Unlike ShowScene, this tween has no SetUpdate(true), so it
        /// follows Time.timeScale and would stall while the game is paused.
        /// </summary>
        public void SwitchScene(SceneName sceneName, bool showAni = true)
        {
            curSceneName = sceneName;
            Debug.Log("SwitchScene:" + sceneName);
            preSceneObj = curSceneObj;
            if (sceneName == SceneName.ShopView)
            {
                TJAD.BannerAD(false, "GAME_BANNER");
            }
            curSceneObj = Instantiate(Resources.Load<GameObject>("Scenes/" + sceneName.ToString()), sceneParent);

            if (showAni)
            {
                curSceneObj.GetComponent<CanvasGroup>().alpha = 0;
                DOTween.To(() => curSceneObj.GetComponent<CanvasGroup>().alpha, x => curSceneObj.GetComponent<CanvasGroup>().alpha = x, 1, 0.3f)
                    .SetEase(Ease.OutQuad)
                    .OnStart(() =>
                    {
                        sceneMask.SetActive(true);
                    }).OnComplete(() =>
                    {
                        sceneMask.SetActive(false);

                        if (preSceneObj != null)
                        {
                            Destroy(preSceneObj);
                            preSceneObj = null;
                        }
                    });

            }
            else
            {
                if (preSceneObj != null)
                {
                    Destroy(preSceneObj);
                    preSceneObj = null;
                }
            }

            if (CloseBannerManager.Instance != null)
            {
                CloseBannerManager.Instance.SetAsLastSibling();
            }
        }

        /// <summary>
        /// On loads other than the first (firstLevelLoad from the base class), StartView is stacked
        /// over the current screen.
        /// </summary>
        protected override void OnLoadGame()
        {
            if (!firstLevelLoad)
            {
                ShowScene(SceneName.StartView, true);
            }
        }

        /// <summary>
        /// Ends the round by showing the end screen and then logs event "T09" with skin, mode,
        /// challenge label, device id, duration, completion flag and theme.
        /// </summary>
        protected override void OnGameOver()
        {
            PKListener.State = GameState.OnEnd;
            SelectedItem = null;
            ShowEndView();
            string mode = "mode_normal";
            string challenge = "0";
            int playSeconds = 0;
            int challengeCompleted = -1;

            // Elapsed whole seconds since the last round start: DateTime ticks are 100 ns, so
            // dividing by TicksPerSecond gives seconds. A round of 95.4 s logs 95. If no round started
            // since load, startTime is 0 and the value is the whole tick count in seconds.
            playSeconds = (int)((DateTime.Now.Ticks - startTime) / TimeSpan.TicksPerSecond); 
            if (ChallengeManager.CustomChallengeModel)
            {
                // Challenge indices are zero-based but logged from 1: index 0 is sent as
                // "challenge1". Outside challenge mode, "P" stays -1 and "G" stays "0".
                challenge = "challenge" + (ChallengeManager.curChallengeIndex + 1);
                mode = "mode_challenge";
                challengeCompleted = (ChallengeManager.CompletedChallenge ? 1 : 0);
            }

            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            dictionary.Add("S",PrefData.GetCurrentSkin());
            dictionary.Add("T",mode);
            dictionary.Add("G",challenge);
            dictionary.Add("U",SystemInfo.deviceUniqueIdentifier);
            dictionary.Add("D",playSeconds);
            dictionary.Add("P",challengeCompleted);
            dictionary.Add("V", (int)PrefData.GetUseGameTheme());
            TJNormetiaAnalysis.Log("T09" , dictionary);
        }

        /// <summary>
        /// sceneParent must be looked up before the first SwitchScene, because Instantiate places
        /// the screen under it. The initial screen depends on whether challenge mode is active.
        /// </summary>
        protected override void OnAwake()
        {
            Application.targetFrameRate = 60;

            TJSDK.Instance.Setup();

            if(Instance == null)
            {
                Instance = this;
            }

            sceneParent = GameObject.Find("Canvas/SceneParent").transform;

            if (!ChallengeManager.CustomChallengeModel)
            {
                SwitchScene(SceneName.StartView, true);
            }
            else
            {
                SwitchScene(SceneName.ChanllengeStartView, true);
            }

            isChange = false;
            // Subscribed on every Awake and removed in OnDestroy, so a scene reload leaves no
            // subscriber behind.
            ScoreManager.onBestScoreChange += BestScoreChange;
            isBuy = false;
            isGameState = false;
        }

        void OnDestroy()
        {
            ScoreManager.onBestScoreChange -= BestScoreChange;
        }

        private void BestScoreChange()
        {
            isChange = true;
        }

        public void ShowStartView()
        {
            SwitchScene(UISceneManager.SceneName.StartView, true);
        }

        /// <summary>
        /// Restart sets GameTool.IsReplay before reloading the scene. This is where the flag is
        /// consumed, so a replay skips the start screen and begins a round at once.
        /// </summary>
        protected override void OnStart()
        {
            if (firstLevelLoad)
            {
                Game.Instance.CallFirstLoadGame();
            }
                
            if (GameTool.IsReplay)
            {
                GameTool.IsReplay = false;
                CallStartSnake();
            }

            // The very first launch only records the pref and shows no banner. Every later launch
            // shows the banner after a delay of 1 through Timer.DelayToDo.
            if (PlayerPrefs.GetInt("isFirstShowBanner",0) == 0)
            {
                PlayerPrefs.SetInt("isFirstShowBanner", 1);
            }
            else
            {
                Timer.DelayToDo(() =>
                {
                    TJAD.BannerAD(true, "GAME_BANNER");
                    if (isLogin)
                    {
                        isLogin = false;
                        NormetiaAbtConfig<InsertAbt>.Get("GAME_OPEN").CheckAndShow(null);
                    }
                }, 1);
            }

            if (PrefData.GetCoins() >= PrefData.GetPriceMin() && PlayerPrefs.GetString("UnlockAll") != "true")
            {
                isBuy = true;
            }
            else
            {
                isBuy = false;
            }
                
        }

        /// <summary>
        /// Same test as in OnStart, plus the requirement that the owned-skin count does not exceed
        /// the configured skin count.
        /// </summary>
        public void ShowRedAndShop()
        {
            if (PrefData.GetCoins() >= PrefData.GetPriceMin() && PlayerPrefs.GetString("UnlockAll") != "true" && PrefData.GetSkinHave() <= SkinConfig.Instance.Infos.Count)
            {
                isBuy = true;
                if (PKListener.State == GameState.OnStart)
                {
                }
                else if (PKListener.State == GameState.OnEnd)
                {
                }
            }
            else
            {
                if (PKListener.State == GameState.OnStart)
                {
                }
                else if (PKListener.State == GameState.OnEnd)
                {
                }
                isBuy = false;
            }
        }

        /// <summary>
        /// Runs the two timers only on the start or end screens and only while isBuy or isGameState
        /// is true. Each timer is zeroed when it passes its threshold, and hitting 4.8 s with isBuy
        /// also zeroes timer1.
        /// </summary>
        void Update()
        {
            if (PKListener.State == GameState.OnStart || PKListener.State == GameState.OnEnd)
            {

                if (isBuy || isGameState)
                {
                    timer1 += Time.deltaTime;
                    timer2 += Time.deltaTime;
                    if (timer1 >= 2f)
                    {
                        if (isBuy)
                        {
                            if (PKListener.State == GameState.OnStart)
                            {
                            }
                            else if (PKListener.State == GameState.OnEnd)
                            {
                            }

                        }
                        if (isGameState)
                        {
                        }

                        timer1 = 0;
                    }

                    if (timer2 >= 4.8f)
                    {
                        if (isBuy)
                        {
                            if (PKListener.State == GameState.OnStart)
                            {

                            }
                            else if (PKListener.State == GameState.OnEnd)
                            {

                            }
                            timer1 = 0;
                        }
                        if (isGameState)
                        {
                        }

                        timer2 = 0;

                    }
                }
                    
            }
        }

        /// <summary>
        /// Starts a snake round. The start time is stored for OnGameOver's duration, event "T08" is
        /// logged, and the state is set to Playing before Game.GameStart runs. GameView then
        /// replaces the current screen with no fade, so the previous screen is destroyed
        /// immediately.
        /// </summary>
        public void CallStartSnake()
        {
            startTime = DateTime.Now.Ticks;

            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            dictionary.Add("S",PrefData.GetCurrentSkin());
            dictionary.Add("T",(ChallengeManager.CustomChallengeModel ? "mode_challenge" : "mode_normal"));
            dictionary.Add("U", SystemInfo.deviceUniqueIdentifier);
            // In challenge mode the theme slot is logged as "0" instead of the theme index.
            dictionary.Add("V",(ChallengeManager.CustomChallengeModel ? "0" : ((int)PrefData.GetUseGameTheme()).ToString()));
            dictionary.Add("G",0);       
            TJNormetiaAnalysis.Log("T08" , dictionary);
            PKListener.State = GameState.Playing;
            Game.Instance.GameStart();
            timer1 = 0;
            timer2 = 0;
            SwitchScene(SceneName.GameView, false);
        }

        /// <summary>
        /// Ball-mode start: it logs "T08" with mode "home_ballbreaker" and switches to GameView2
        /// without calling Game.Instance.GameStart.
        /// </summary>
        public void CallStartBall()
        {
            startTime = System.DateTime.Now.Ticks;
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            dictionary.Add("S",PrefData.GetCurrentSkin());
            dictionary.Add("T","home_ballbreaker");
            dictionary.Add("U",SystemInfo.deviceUniqueIdentifier);
            dictionary.Add("V","0");
            dictionary.Add("G",0);
            TJNormetiaAnalysis.Log("T08" , dictionary);
            PKListener.State = GameState.Playing;
            SwitchScene(SceneName.GameView2, false);
        }
        /// <summary>
        /// The end screen is stacked with ShowScene, so the game screen stays in preSceneObj. A
        /// successful revive can then return to it through BackScene.
        /// </summary>
        public void ShowEndView()
        {
            
            ShowScene(SceneName.EndView, true);

            if (PrefData.GetCoins() >= PrefData.GetPriceMin() && PlayerPrefs.GetString("UnlockAll") != "true")
            {
                isBuy = true;
            }
            else
            {
                isBuy = false;
            }

            PKListener.State = GameState.OnEnd;

            if (isChange)
            {
                TJGame.ReportScore(ScoreManager.Instance.BestScore);
                isChange = false;
            }

            // Static, so the count keeps growing across scene reloads within one run.
            DiedCount++;
            if (DiedCount % 3 == 0)
            {
            }
        }

        /// <summary>
        /// Shows a rewarded ad. act receives 1, 0, -1 or -2 depending on which ADResult fires. The
        /// first three also settle the revive through ReviveCallback, while -2 only signals that
        /// the ad began showing.
        /// </summary>
        public void ReviveBtnClick(Action<int> act)
        {
            CallBackInfo callbackInfo = new CallBackInfo();
            callbackInfo.Add(CallBackManager.ADResult.发放奖励, () =>
            {
                TJAPP.ShowMessage("发放奖励");
                act(1);
                ReviveCallback(true);
            });

            callbackInfo.Add(CallBackManager.ADResult.不发奖励, () =>
            {
                TJAPP.ShowMessage("不发奖励");
                act(0);
                ReviveCallback(false);
            });

            callbackInfo.Add(CallBackManager.ADResult.没有广告, () =>
            {
                TJAPP.ShowMessage("没有广告");
                act(-1);
                ReviveCallback(false);
            });

            callbackInfo.Add(CallBackManager.ADResult.开始展示, () =>
            {
                TJAPP.ShowMessage("开始展示");
                act(-2);
            });

            TJAD.RewardAD(callbackInfo, "GAME_RELIVE");
        }

        /// <summary>
        /// On success the board is cleared of blocks, ContinueManager resumes, and BackScene
        /// destroys the end screen to restore the stacked game screen. On failure the state stays
        /// at OnEnd.
        /// </summary>
        public void ReviveCallback(bool success)
        {
            if (success)
            {
                PKListener.State = GameState.Playing;
                ClearAllBlock();
                ContinueManager.Instance.OnRewardedAdEnd(true);
                BackScene();
            }
            else
            {
                PKListener.State = GameState.OnEnd;
            }
                
        }

        public void CallContinue()
        {
            Game.Instance.Restart();
        }

        /// <summary>
        /// Buys "unlock all" through TJIAP. Each PayResult gets a second handler that hides the
        /// loading overlay shown just before the purchase starts. act receives true only on the
        /// success result.
        /// </summary>
        public void UnlockAll(Action<bool> act)
        {
            CallBackInfo callbackInfo = new CallBackInfo();
            callbackInfo.Add(CallBackManager.PayResult.成功, () =>
            {            
                TJAPP.ShowMessage("购买成功");
                UnLockAllCallback(9.99f, true) ;
                act(true);
            });
            callbackInfo.Add(CallBackManager.PayResult.失败, () =>
            {
                TJAPP.ShowMessage("购买失败");
                PromitMsg("支付未成功");
                
                act(false);
            });
            callbackInfo.Add(CallBackManager.PayResult.错误, () =>
            {
                TJAPP.ShowMessage("购买错误");
                PromitMsg("支付未成功");
                act(false);
            });
               
            callbackInfo.Add(CallBackManager.PayResult.成功, () =>
            {
                ShowLoading.Instance.ShowLoad(false);
            });
            callbackInfo.Add(CallBackManager.PayResult.失败, () =>
            {
                ShowLoading.Instance.ShowLoad(false);
            });
            callbackInfo.Add(CallBackManager.PayResult.错误, () =>
            {
                ShowLoading.Instance.ShowLoad(false);
            });
            ShowLoading.Instance.ShowLoad(true);

            TJIAP.Purchase(TJIAP.PurchaseType.全部解锁, callbackInfo);

            PromitMsg("请等待支付结果");
        }
        /// <summary>
        /// The only caller passes the literal 9.99f, so the exact float comparison matches.
        /// </summary>
        private void UnLockAllCallback(float coinNum, bool suc)
        {
            Debug.Log("skill all --->" + coinNum + "suc");
            if (suc && coinNum == 9.99f)
            {
                PrefData.UnlockAllSkin();
                PromitMsg("解锁全部皮肤成功");
            }
        }

        /// <summary>
        /// From the start screen the shop replaces it. From the end screen it is stacked on top, so
        /// closing it can return to the end view. In any other state nothing happens.
        /// </summary>
        public void OnBuyCoinView()
        {
            if (PKListener.State == GameState.OnStart)
                SwitchScene(SceneName.ShopView, true);
            else if (PKListener.State == GameState.OnEnd)
                ShowScene(SceneName.ShopView, true);
        }

        public void OnNuyCoinCloseClick()
        {

        }
        public void PromitDifeCoin()
        {
            ShowPromitView().ShowDeficCoin();
        }

        public void PromitDificCoin2()
        {
        }

        public Image lastLockImg;

        public void UpdateSkins()
        {
        }

        /// <summary>
        /// Records the price of the first locked skin in SkinConfig order, which is not necessarily
        /// the cheapest. With no locked skin the stored minimum is left unchanged.
        /// </summary>
        public void CoinPriceMin()
        {
            for (int i = 0; i < SkinConfig.Instance.Infos.Count; i++)
            {
                if (SkinConfig.Instance.Infos[i].isLocked)
                {
                    PrefData.SetPriceMin(SkinConfig.Instance.Infos[i].skinPrice);
                    break;
                }
            }
        }

        public void PauseGame()
        {
            Game.Instance.PauseGame();
        }

        /// <summary>
        /// Resetting timeScale to 1 before the reload keeps the reloaded scene from starting frozen
        /// after a pause.
        /// </summary>
        public void BackToHome()
        {
            Game.Instance.IsPause = false;
            PKListener.State = GameState.OnStart;
            Time.timeScale = 1;
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        
        /// <summary>
        /// Reloads the scene with IsReplay set, so OnStart in the new scene starts a snake round
        /// directly.
        /// </summary>
        public void Restart()
        {
            Game.Instance.IsPause = false;
            Time.timeScale = 1;
            timer1 = 0;
            timer2 = 0;
            GameTool.IsReplay = true;
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

        public void ConfirmBought(Skin skin)
        {
            PreBoughtSkin = skin;
            Bought();
        }

        /// <summary>
        /// Requires PreBoughtSkin to be set, as ConfirmBought does. It marks the skin owned,
        /// deducts its price, logs "T0G" with the remaining coin balance and "O" set to "1", and
        /// then updates the skin itself.
        /// </summary>
        public void Bought()
        {
            PrefData.BoughtSkin(PreBoughtSkin.SkinIndex);
            PrefData.ReduceCoins(PreBoughtSkin.SkinPrice);
            Dictionary<string,object> dictionary = new Dictionary<string, object>();
            dictionary.Add("U",SystemInfo.deviceUniqueIdentifier);
            dictionary.Add("T",0);
            dictionary.Add("G",0);
            dictionary.Add("E","buy_skin");
            dictionary.Add("I","coin");
            dictionary.Add("C",PreBoughtSkin.SkinPrice);
            dictionary.Add("A",PrefData.GetCoins());
            dictionary.Add("O","1");
            TJNormetiaAnalysis.Log("T0G",dictionary);
            PreBoughtSkin.BeBought();
        }

        public void PromitMsg(string msg)
        {
            ShowPromitView().Toast(msg);
        }

        /// <summary>
        /// Created on first use and reused afterwards. Moving it to last sibling each call draws it
        /// above any screen opened since.
        /// </summary>
        private PromitView ShowPromitView()
        {
            if (promitView == null)
            {
                promitView = Instantiate(Resources.Load<GameObject>("Scenes/PromitView"), sceneParent).GetComponent<PromitView>();
            }
            promitView.transform.SetAsLastSibling();
            return promitView;
        }

        /// <summary>
        /// GetComponentsInChildren skips inactive objects by default, so only active blocks under
        /// ObjectRoot/BlockRoot are killed.
        /// </summary>
        public void ClearAllBlock()
        {
            Transform root = GameObject.Find("ObjectRoot/BlockRoot").transform;
            Block[] blocks = root.GetComponentsInChildren<Block>();
            for(int i = 0 ; i < blocks.Length ; i ++)
            {
                blocks[i].Kill(true);
            }
        }

        /// <summary>
        /// The ad count is reloaded from PlayerPrefs each call. At 3 or more the method returns
        /// without calling act, so callers must not wait on a reply.
        /// </summary>
        public void WatchAds(Action<bool> act)
        {
            PrefData.ADTimes = PlayerPrefs.GetInt("ADTimes", 0);
            if (PrefData.ADTimes >= 3)
            {
                return;
            }

            CallBackInfo callbackInfo = new CallBackInfo();
            callbackInfo.Add(CallBackManager.ADResult.发放奖励, () =>
            {
                TJAPP.ShowMessage("发放奖励");
                WatchAdSuc();
                act(true);
            });
            callbackInfo.Add(CallBackManager.ADResult.不发奖励, () =>
            {
                TJAPP.ShowMessage("不发奖励");
                act(false);
            });
            TJAD.RewardAD(callbackInfo, "GAME_BONUS");
        }

        /// <summary>
        /// Adds one to the persisted ad count and grants 20 coins. The "T0G" event carries "O" as
        /// "0", which separates it from the coin spend logged by Bought.
        /// </summary>
        public void WatchAdSuc()
        {
            PrefData.ADTimes++;
            if (PrefData.ADTimes >= 5)
            {
            }
            PlayerPrefs.SetInt("ADTimes", PrefData.ADTimes);
            PrefData.AddCoins(20);
            Dictionary<string,object> dictionary = new Dictionary<string, object>();
            dictionary.Add("U",SystemInfo.deviceUniqueIdentifier);
            dictionary.Add("T",(ChallengeManager.CustomChallengeModel ? "mode_challenge" : "mode_normal"));
            dictionary.Add("G",0);
            dictionary.Add("E",(ChallengeManager.CustomChallengeModel ? "challenge" : "normal"));
            dictionary.Add("I","coin");
            dictionary.Add("C",20);
            dictionary.Add("A",PrefData.GetCoins());
            dictionary.Add("O","0");

            TJNormetiaAnalysis.Log("T0G",dictionary);
        }

        /// <summary>
        /// The share image is encoded to JPG and written to persistentDataPath as shareimg.jpg
        /// before TJShare.Share is called.
        /// </summary>
        public void Share()
        {
            Texture2D shareTexture = (Texture2D)Resources.Load("Share/ShareImg");
            byte[] bytes = shareTexture.EncodeToJPG();
            string filepath = string.Format("{0}/shareimg.jpg", Application.persistentDataPath);
            System.IO.File.WriteAllBytes(filepath, bytes);
            string title = "强烈安利 Snake Dash 这款游戏，全新的玩法，超好玩，简直有毒啊!";
            string target = "https://itunes.apple.com/cn/app/id0000000000?mt=8";
            Debug.Log("share:" + title + target);
            CallBackInfo callbackInfo = new CallBackInfo();
            callbackInfo.Add(CallBackManager.ShareResult.成功, () =>
            {
                TJAPP.ShowMessage("分享成功");
                ShareCallback(true);
            });
            callbackInfo.Add(CallBackManager.ShareResult.失败, () =>
            {
                TJAPP.ShowMessage("分享失败");
                ShareCallback(false);
            });

            TJShare.Share(callbackInfo);
        }

        /// <summary>
        /// FindGameObjectsWithTag returns active objects only, so only skin items present and
        /// active at callback time are unlocked and lose their lock image.
        /// </summary>
        public void ShareCallback(bool success)
        {
            if (success)
            {
                GameObject[] gos = GameObject.FindGameObjectsWithTag("SkinItem");

                for (int i = 0; i < gos.Length; i++)
                {
                    if (gos[i].GetComponent<Skin>().skinGetWay == SkinGetWay.share)
                    {
                        gos[i].GetComponent<Skin>().IsLocked = false;
                        gos[i].GetComponent<Skin>().LockImg.SetActive(false);
                    }
                }
            }
            else
            {
                PromitMsg("分享失败");
            }
        }

        public void ShowRank()
        {
            Debug.Log("rank");
            TJGame.ShowLeaderboard();
        }

        public void Evaluate()
        {
            TJAPP.ReviewApp();
        }

        public void Chanllenge()
        {
            Debug.Log("挑战模式");
            SwitchScene(SceneName.ChanllengeView, true);
        }


        public void PromitShare()
        {
        }

        }
}
