// One short test a job of PLAN.md, each through the main scene as the player builds it.
using System.IO;
using System.Linq;
using GameFramework;
using GameFramework.SimpleGame;
using SnakeBalls;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test starts on GameTest's fresh data folder; a later Boot with no prefs skips
    /// Engine.Reset, so it relaunches the game on the same saves and acts like a player restarting
    /// the app.
    /// </summary>
    public class JobTests : GameTest
    {
        [Fact]
        public void Job01_LaunchSeedsDefaultsAndLocksBallModeBelow150()
        {
            Boot();
            // The -1 default fails the check unless launch itself wrote Coins, so this proves the
            // default is seeded, not just read back as zero.
            Assert.Equal(0, PlayerPrefs.GetInt("Coins", -1));
            Assert.Equal("false", PlayerPrefs.GetString("IsAdRemove"));
            Assert.Equal("Christmas", PlayerPrefs.GetString("GameTheme"));
            Assert.NotNull(GameObject.Find("TJSDK").GetComponent<TJGooglePurchase>());
            Assert.True(On(Start + "/christmasSnow"));
            Assert.Equal("TitleName", Get<Image>(Start + "/titleName").sprite.name);
            Assert.True(On(Start + "/chanllengeBtn/chanllengeRedDot"));
            Assert.False(On(Start + "/shopBtn/shopRedDot"));
            Assert.True(On(Start + "/ballStartBtn/Lock"));
            // While the lock shows, the command runner reports the click as ignored instead of
            // calling StartBallButtonClick.
            Assert.Contains("click ignored", Click(Start + "/ballStartBtn", "StartBallButtonClick"));

            // The second Boot passes no prefs, so the folder is not reset and this best score of
            // 150 is there when the start menu is rebuilt.
            PlayerPrefs.SetInt("BestScore", 150);
            Boot();
            Assert.False(On(Start + "/ballStartBtn/Lock"));
            Click(Start + "/ballStartBtn", "StartBallButtonClick");
            Assert.True(On(Ball));
        }

        [Fact]
        public void Job02_SnakeRunSteersScoresAndEnds()
        {
            Boot();
            Click(Start + "/snakeStartBtn", "StartSnakeButtonClick");
            Assert.Equal(EGameState.Play, GameFramework.Game.Instance.State);
            Assert.True(On(Parent + "GameView(Clone)"));
            var head = GameObject.Find("ObjectRoot/BallSnake/Head").transform;
            // Dragging the pointer from mid-screen to 0.3 of the width steers the head left; two
            // frames let the move apply.
            Run("press 0.5 0.5", "move 0.3 0.5", "frames 2");
            // With precision 1 both values are rounded to one decimal, so any x that rounds to
            // -2.0 passes.
            Assert.Equal(-2.03f, head.position.x, 1);
            Wait(1);
            var root = GameObject.Find("ObjectRoot/BlockRoot");
            Assert.NotEmpty(root.GetComponentsInChildren<Block>());
            Assert.NotEmpty(root.GetComponentsInChildren<BallPickup>());
            WaitFor(() => On(End));
            Assert.Equal(EGameState.GameOver, GameFramework.Game.Instance.State);
            Assert.True(ScoreManager.Instance.Score > 0);
            // The data folder starts empty, so the first run's score becomes the best score
            // unchanged.
            Assert.Equal(ScoreManager.Instance.Score, PlayerPrefs.GetInt("BestScore"));
            Assert.Equal(ScoreManager.Instance.Score.ToString(), TextAt(Parent + "GameView(Clone)/scoreText"));
        }

        [Fact]
        public void Job03_EndScreenRevivesByRewardedAdOnceARun()
        {
            Boot();
            RunSnakeToEnd();
            // The end screen opens on the revive offer with a countdown that starts at 3.
            Assert.Equal("3", TextAt(End + "/reviveObj/reviveTimesText"));
            Mark();
            Click(End + "/reviveObj/reviveBtn", "ReviveClick");
            Run("frames 2");
            Assert.True(Logged("[ad] rewarded video GAME_RELIVE"));
            Assert.False(On(End));
            Assert.Equal(EGameState.Play, GameFramework.Game.Instance.State);
            // A revive resumes the same run at the starting snake length and normal time scale,
            // rather than starting over.
            Assert.Equal(BallSnake.StartLength, BallSnake.Instance.length);
            Assert.Equal(1f, Time.timeScale);

            // The second death of the run skips the offer: an interstitial, then the results.
            Mark();
            // The second death shows no revive offer, so waiting for the results panel is enough;
            // the interstitial tagged GAME_OVER comes first.
            WaitFor(() => On(End + "/endPanel"));
            Assert.True(Logged("[ad] interstitial GAME_OVER"));
            Assert.False(On(End + "/reviveObj"));
        }

        [Fact]
        public void Job03_EndScreenCountsDownToResultsWithCoinsByAdRemoveAdsUnpaidAndHome()
        {
            Boot();
            RunSnakeToEnd();
            Mark();
            WaitFor(() => On(End + "/endPanel"));
            // Letting the revive countdown run out, instead of dying twice, shows the interstitial
            // tagged GAME_TIME.
            Assert.True(Logged("[ad] interstitial GAME_TIME"));
            Assert.False(On(End + "/reviveObj"));
            Assert.Equal("0", TextAt(End + "/coinTextGo/coinText"));

            Click(End + "/endPanel/adWatchGo", "WatchAd");
            // Three frames give the rewarded ad time to pay out: coins go from 0 to 20 and the
            // label on screen follows.
            Run("frames 3");
            Assert.Equal(20, PrefData.GetCoins());
            Assert.Equal("20", TextAt(End + "/coinTextGo/coinText"));

            Mark();
            // The fixture turns PayForTests off, so the store declines this purchase; the toast,
            // the hidden loading overlay and an unchanged no-ads flag are the expected results.
            Click(End + "/endPanel/removeAds", "NoAds");
            Run("frames 2");
            Assert.True(Logged("[toast] 购买失败"));
            Assert.Equal("去除广告失败", TextAt(Parent + "PromitView(Clone)/ToastObj/ToastText"));
            Assert.False(On("Canvas/ShowLoading/overlay"));
            Assert.False(PrefData.IsNoAD());

            Click(End + "/endPanel/endBack", "Back");
            Assert.True(On(Start));
            // Back returns to the start menu and PKListener's state must follow, since other
            // screens read it.
            Assert.Equal(GameState.OnStart, PKListener.State);
        }

        [Fact]
        public void Job03_EndScreenRestartStartsANewRun()
        {
            Boot();
            RunSnakeToEnd();
            // The continue button leaves the countdown for the results panel, where the restart
            // button lives.
            Click(End + "/continueObj/continueBtn", "CoutinueClick");
            Mark();
            Click(End + "/endPanel/endRestart", "Restart");
            Run("frames 3");
            // Restart goes through a scene switch to GameView and the new run starts at score 0.
            Assert.True(Logged("SwitchScene:GameView"));
            Assert.False(On(End));
            Assert.Equal(EGameState.Play, GameFramework.Game.Instance.State);
            Assert.Equal(0, ScoreManager.Instance.Score);
        }

        [Fact]
        public void Job04_ChallengeRunReachingTheGoalIsSavedAsCompleted()
        {
            const string view = Parent + "ChanllengeView(Clone)", popUp = view + "/list/popUp";
            // Seed 4 makes the first challenge run reach its goal of 10 points.
            Boot(seed: 4);
            Click(Start + "/chanllengeBtn", "ChanllengeButtonClick");
            // Counts list entries by their Text children named with a number, skipping the
            // template, so the list must hold 50 challenges.
            Assert.Equal(50, Shown(view + "/list").GetComponentsInChildren<Text>().Count(t => t.name != "itemTemplate" && int.TryParse(t.name, out _)));
            // The argument 0 opens the first challenge, whose pop-up then names its goal and shows
            // it as not done.
            Click(view + "/list", "OpenChallenge", 0);
            Assert.Equal("一局得到10分", TextAt(popUp + "/missionText"));
            Assert.Equal("未完成", TextAt(popUp + "/stateText"));

            Click(popUp, "Play");
            Assert.Equal("一局得到10分", TextAt(Parent + "ChanllengeStartView(Clone)/titleText"));
            Click(Parent + "ChanllengeStartView(Clone)", "ClickStart");
            WaitFor(() => On(End));
            Assert.True(ScoreManager.Instance.Score >= 10);
            // Reaching the goal saves challenge 0 as completed before the player leaves the end
            // screen.
            Assert.True(ChallengeCompletionSave.GetChallengeCompleted(0));

            Click(End + "/continueObj/continueBtn", "CoutinueClick");
            Assert.Equal("已完成", TextAt(popUp + "/stateText"));
            // The first entry's label, numbered from 1, gains a check mark once the challenge is
            // saved as done.
            Assert.Equal("1 ✓", TextAt(view + "/list/1"));
            Click(view, "BackButtonClick");
            Assert.True(On(Start));
            // Going back clears the challenge flag, so the next run from the start menu is an
            // ordinary one.
            Assert.False(ChallengeManager.CustomChallengeModel);
        }

        /// <summary>
        /// Each box becomes row/column/hp and the strings are sorted, so two boards compare equal
        /// regardless of list order.
        /// </summary>
        static string Boxes() => string.Join(" ", GameView2.Instance.boxes.Select(b => b.Y + "/" + b.X + "/" + b.hp).OrderBy(x => x));

        [Fact]
        public void Job05_BallModeShootsSavesResumesEndsAndRevives()
        {
            const string end2 = Parent + "EndView2(Clone)";
            // StartBallMode adds a best score of 150 to the prefs, the threshold that unlocks ball
            // mode.
            StartBallMode();
            Assert.True(On(Ball + "/NewPlayControl"));
            int rowHp = GameView2.Instance.boxes.Where(b => b.Y == 1).Sum(b => b.hp);
            // This aim hits the first row, so its total hp must drop; the end of the turn moves
            // passRow to 2 and adds row 2.
            Shoot(0.4167f, 0.567f);
            Assert.True(GameView2.Instance.boxes.Where(b => b.Y == 1).Sum(b => b.hp) < rowHp);
            Assert.Equal(2, GameView2.Instance.passRow);
            Assert.Contains(GameView2.Instance.boxes, b => b.Y == 2);
            // The control shown to a new player is gone after the first shot.
            Assert.False(On(Ball + "/NewPlayControl"));

            string saved = Boxes();
            // A relaunch and a second start of ball mode must restore the saved turn and board
            // exactly, and skip the new-player control.
            Boot();
            Click(Start + "/ballStartBtn", "StartBallButtonClick");
            Run("frames 2");
            Assert.Equal(2, GameView2.Instance.passRow);
            Assert.Equal(saved, Boxes());
            Assert.False(NewPlayControl.NewPlayer);

            // At most 12 more shots; each ends its turn, and the loop stops as soon as the
            // ball-mode end screen shows.
            for (int i = 0; i < 12 && !On(end2); i++)
                Shoot();
            WaitFor(() => On(end2));
            Assert.Equal(GameView2.Round.ToString(), TextAt(end2 + "/roundText"));
            Assert.Equal(GameView2.Round, PlayerPrefs.GetInt("BallBestScore"));
            // Game over deletes the saved progress, so the next ball run starts fresh.
            Assert.False(File.Exists(Path.Combine(Dir, "GameProgress")));

            Click(end2 + "/reviveBtn", "Revive");
            Run("frames 2");
            Assert.False(On(end2));
            Assert.True(GameView2.Instance.revived && GameView2.Instance.enabled);
            // The revive leaves the lowest boxes fewer than 6 rows down, so the next shot ends its
            // turn without another game over.
            Assert.True(GameView2.Instance.BoxHeightDelta < 6);
            int row = GameView2.Instance.passRow;
            Shoot();
            Assert.Equal(row + 1, GameView2.Instance.passRow);
            Assert.False(On(end2));
        }

        [Fact]
        public void Job06_PausePanelContinuesRestartsAndGoesHome()
        {
            StartBallMode();
            Shoot(0.4167f, 0.567f);
            Click(Hud, "Pause");
            Assert.True(On(Hud + "/pausePanel"));
            // Pause stops time with a time scale of 0 and Continue sets it back to 1.
            Assert.Equal(0f, Time.timeScale);
            Click(Hud + "/pausePanel", "Continue");
            Assert.False(On(Hud + "/pausePanel"));
            Assert.Equal(1f, Time.timeScale);

            Click(Hud, "Pause");
            Click(Hud + "/pausePanel", "Restart");
            Run("frames 2");
            // Restart must replace the old board rather than add a second GameView2, and must
            // begin again at row 1.
            Assert.Single(GameObject.Find("Canvas/SceneParent").GetComponentsInChildren<GameView2>());
            Assert.Equal(1, GameView2.Instance.passRow);
            Assert.Equal(1f, Time.timeScale);

            Shoot();
            Click(Hud, "Pause");
            Click(Hud + "/pausePanel", "MainMenu");
            // Thirty frames let the switch back to the start menu finish; leaving by Main Menu
            // writes the GameProgress file.
            Run("frames 30");
            Assert.True(On(Start));
            Assert.False(On(Ball));
            Assert.Equal(1f, Time.timeScale);
            Assert.True(File.Exists(Path.Combine(Dir, "GameProgress")));
        }

        /// <summary>The bonus of the given type has been applied: props in the rows, a power ball, or berserk balls.</summary>
        static void AssertBonus(int type, int propsBefore)
        {
            var v = GameView2.Instance;
            // Only props at or above ClearRow in the enum count, so the check needs at least one
            // new action prop in the rows.
            if (type == 0) Assert.True(v.props.Count(p => p.propType >= Prop.PropType.ClearRow) > propsBefore);
            if (type == 1) Assert.True(v.balls[0].isPower);
            if (type == 2) Assert.True(v.berserker);
        }

        static int ActionProps() => GameView2.Instance.props.Count(p => p.propType >= Prop.PropType.ClearRow);

        [Theory]
        [InlineData(1, false)]
        [InlineData(5, true)]
        public void Job07_RewardButtonGivesABonusByAdOrFreeWithoutAds(int seed, bool noAds)
        {
            // The pref holds "true" or "false"; seed 1 runs with ads and seed 5 runs with ads
            // removed.
            StartBallMode(seed, ("IsAdRemove", noAds.ToString().ToLower()));
            for (int i = 0; i < 4; i++)
                Shoot();
            int type = GameView2.Instance.adRewardType, props = ActionProps();
            Assert.True(On(Hud + "/adRewardCG/adRewardGO" + (type + 1)));
            Mark();
            Click(Hud + "/adRewardCG/adRewardGO" + (type + 1), "RewardButton", type);
            Run("frames 2");
            // The rewarded video is logged only with ads on; with ads removed the bonus is given
            // straight away.
            Assert.Equal(!noAds, Logged("[ad] rewarded video GAME_BONUS"));
            AssertBonus(type, props);
            Assert.Equal(1, GameView2.Instance.adRewardCount);
            // After one bonus the same button ignores clicks and the counter stays at 1.
            Assert.Contains("click ignored", Click(Hud + "/adRewardCG/adRewardGO" + (type + 1), "RewardButton", type));
            Assert.Equal(1, GameView2.Instance.adRewardCount);
        }

        [Fact]
        public void Job07_BoughtBonusPackGivesPropsPowerBallAndBerserk()
        {
            // A saved run that has had its two ad bonuses: the third offer is the pack of three.
            Directory.CreateDirectory(Dir);
            // These files stand for a saved run that has already had its two ad bonuses, as the
            // comment above says.
            File.WriteAllText(Path.Combine(Dir, "GameProgress"), "5\n0|-385\n1\nFalse\n2\n");
            File.WriteAllText(Path.Combine(Dir, "GameProgressBox"), "3|0|40|40\n4|6|40|40\n5|0|40|40\n");
            StartBallMode();
            Shoot();
            Shoot();
            // After two turns the offer is button 0, the pack of three, not one of the single
            // bonuses.
            Assert.True(On(Hud + "/adRewardCG/adRewardGO0"));
            com.tj.sdk.TJGooglePurchase.PayForTests = true;
            // With PayForTests on, the store accepts the purchase; -1 is the type this button
            // sends.
            Click(Hud + "/adRewardCG/adRewardGO0", "RewardButton", -1);
            Run("frames 3");
            Assert.Equal(7, GameView2.Instance.rewardUseCount);
            for (int type = 0; type < 3; type++)
            {
                int props = ActionProps();
                // Each of the three bonus buttons then applies its bonus and hides itself.
                Click(Hud + "/adRewardCG/adRewardGO" + (type + 1), "RewardButton", type);
                AssertBonus(type, props);
                Assert.False(On(Hud + "/adRewardCG/adRewardGO" + (type + 1)));
            }
            Assert.Equal(0, GameView2.Instance.rewardUseCount);
        }

        [Fact]
        public void Job08_ShopSelectsBuysEquipsAsksForCoinsAndGoesBack()
        {
            const string items = Shop + "/skinShopView/scroll/skinParentTrans/SkinItem(Clone)";
            // Starting with 300 coins makes the shop's red dot show on the start menu.
            Boot(1, ("Coins", 300));
            Assert.True(On(Start + "/shopBtn/shopRedDot"));
            Click(Start + "/shopBtn", "ShopButtonClick");
            Assert.Equal(GameState.OnStore, PKListener.State);
            Assert.Equal("300", TextAt(Shop + "/coinText"));

            // The first click only selects an item and moves the Board highlight to it; a second
            // click on it buys it.
            Click(items + "[3]", "OnClick");
            Assert.True(On(items + "[3]/Board"));
            Assert.False(On(items + "[0]/Board"));
            Click(items + "[3]", "OnClick");
            // Buying skin 3 costs 150 of the 300 coins, unlocks it and makes it the current skin.
            Assert.Equal(150, PrefData.GetCoins());
            Assert.Equal("150", TextAt(Shop + "/coinText"));
            Assert.False(PrefData.IsLockedSkin(3));
            Assert.Equal(3, PrefData.GetCurrentSkin());
            Assert.False(On(items + "[3]/LockImg"));

            Click(items + "[1]", "OnClick");
            Click(items + "[1]", "OnClick");
            // With 150 coins left, buying skin 1 opens the too-few-coins pop-up and changes
            // nothing.
            Assert.True(On(Parent + "PromitView(Clone)/deficeCoin"));
            Assert.Equal(150, PrefData.GetCoins());
            Assert.True(PrefData.IsLockedSkin(1));

            // Skin 0 is already owned, so two clicks just equip it again.
            Click(items + "[0]", "OnClick");
            Click(items + "[0]", "OnClick");
            Assert.Equal(0, PrefData.GetCurrentSkin());

            Click(Shop + "/watchAdAndDown", "WatchAds");
            Run("frames 2");
            // One shop ad adds 20 coins, from 150 to 170, and the counter shows one of three used.
            Assert.Equal(170, PrefData.GetCoins());
            Assert.Equal("1/3", TextAt(Shop + "/watchAdAndDown/Times"));

            Click(Shop + "/themeButtonImage", "ThemeButtonClick");
            Assert.True(On(Shop + "/themeShopView") && !On(Shop + "/skinShopView"));
            Click(Shop + "/skinButtonImage", "SkinButtonClick");
            Assert.True(On(Shop + "/skinShopView"));

            Click(Shop, "BackButtonClick");
            Run("frames 30");
            Assert.True(On(Start) && !On(Shop));
        }

        [Fact]
        public void Job08_ShopOpenedFromTheEndScreenGoesBackToIt()
        {
            // The saved prefs select skin 3 before launch, so the end screen's first skin item is
            // skin 3.
            Boot(1, ("Skin", 3), ("3", "false"));
            RunSnakeToEnd();
            Click(End + "/continueObj/continueBtn", "CoutinueClick");
            Assert.Equal(3, Get<Skin>(End + "/skinsGo/skinParentTrans/SkinItem(Clone)[0]").SkinIndex);
            Assert.Equal(3, PrefData.GetCurrentSkin());
            Wait(1);
            Click(End + "/endPanel/shop", "Shop");
            Run("frames 30");
            // A shop opened from the end screen uses its own state, so Back returns to the results
            // panel and to OnEnd.
            Assert.Equal(GameState.OnStoreSecond, PKListener.State);
            Click(Shop, "BackButtonClick");
            Run("frames 30");
            Assert.False(On(Shop));
            Assert.True(On(End + "/endPanel"));
            Assert.Equal(GameState.OnEnd, PKListener.State);
        }

        [Fact]
        public void Job09_PrizeMachineDrawsByAdThenCoolsDownAndStopsAtFiveADay()
        {
            const string reward = NiuDan + "/NiuDanPanel/getRewardPanel";
            Boot();
            Assert.True(Get<Button>(NiuDan + "/eggButtonObj/eggButton").enabled);
            Click(NiuDan + "/eggButtonObj/eggButton", "OpenPanelButton");
            Mark();
            Click(NiuDan + "/NiuDanPanel/startPlayButton", "StartButtonClick");
            Run("frames 2");
            Assert.True(Logged("[ad] rewarded video GAME_GASHAPON"));
            Assert.True(On(NiuDan + "/NiuDanPanel/doingButton"));
            WaitFor(() => On(reward));
            // The label has one leading character before the number, which Substring(1) drops; the
            // prize must be 5 to 20 coins and paid.
            int coins = int.Parse(TextAt(reward + "/Coin/NumText").Substring(1));
            Assert.InRange(coins, 5, 20);
            Assert.Equal(coins, PrefData.GetCoins());
            Assert.Equal(1, PlayerPrefs.GetInt("NiuDanPlayCountInOneDay"));
            Click(reward, "CloseGetRewardPanel");
            Assert.False(On(NiuDan + "/NiuDanPanel"));

            // The draw starts a one-hour cooldown, shown as a timer, during which the egg button
            // ignores clicks.
            Assert.StartsWith("00:59:", TextAt(NiuDan + "/eggButtonObj/playTimerText"));
            Assert.Contains("click ignored", Click(NiuDan + "/eggButtonObj/eggButton", "OpenPanelButton"));

            // The fifth draw of the day (the hour passed) hides the machine, also after a restart.
            PlayerPrefs.SetInt("NiuDanPlayCountInOneDay", 4);
            // Setting the count to 4 and the cooldown target to "0" lets the relaunched game allow
            // a fifth draw at once.
            PlayerPrefs.SetString("NiuDanCDTargetTime", "0");
            Boot();
            Click(NiuDan + "/eggButtonObj/eggButton", "OpenPanelButton");
            Click(NiuDan + "/NiuDanPanel/startPlayButton", "StartButtonClick");
            Run("frames 2");
            Assert.False(On(NiuDan + "/eggButtonObj"));
            Boot();
            Assert.False(On(NiuDan + "/eggButtonObj"));
        }

        [Fact]
        public void Job10_RemoveAdsPaidStopsAdsAndRestoreBringsItBack()
        {
            // The product id is read from the game's own table, so the analytics line below is
            // checked against the same id.
            string noads = TJIAP.GetPID(TJIAP.PurchaseType.移除广告);
            Boot();
            com.tj.sdk.TJGooglePurchase.PayForTests = true;
            Mark();
            Click(Start + "/removeAdBtn", "NoAd");
            Run("frames 2");
            // Payment is turned off at once, so a later success cannot come from paying again.
            com.tj.sdk.TJGooglePurchase.PayForTests = false;
            Assert.True(PrefData.IsNoAD());
            Assert.True(Logged("[toast] 购买成功"));
            Assert.True(Logged("[appsflyer] purchase " + noads + " 2.99"));
            Assert.True(Logged("[normetia] LogPayment {\"orderId\""));
            Assert.False(On("Canvas/ShowLoading/overlay"));

            Mark();
            Boot();
            // Two seconds after a relaunch with ads removed, neither a banner nor an interstitial
            // may be logged.
            Wait(2);
            Assert.False(On(Start + "/removeAdBtn"));
            Assert.False(On(Parent + "CloseBannerManager"));
            Assert.False(Logged("[banner] show") || Logged("[ad] interstitial"));

            // A new install restores the purchase from the store.
            PlayerPrefs.DeleteAll();
            Boot();
            Assert.False(PrefData.IsNoAD());
            Click(Start + "/restoreBtn", "OpenRestore");
            Mark();
            Click(Start + "/restorePanel", "RestoreButtonClick");
            Run("frames 2");
            Assert.True(PrefData.IsNoAD());
            Assert.True(Logged("[toast] 恢复成功"));
            Assert.False(On(Start + "/restorePanel"));
            Boot();
            // After the restore and a relaunch, neither the restore nor the remove-ads button
            // shows.
            Assert.False(On(Start + "/restoreBtn") || On(Start + "/removeAdBtn"));
        }

        [Fact]
        public void Job11_LeaderboardSignsInAndRunsReportTheBest()
        {
            const string board = "leaderboard_best_score";
            Boot();
            Mark();
            // The rank button signs in to Google Play first and then opens the best-score board.
            Click(Start, "RankButtonClick");
            Run("frames 2");
            Assert.True(Logged("[googleplay] signed in"));
            Assert.True(Logged("[leaderboard] " + board));
            RunSnakeToEnd();
            int best = ScoreManager.Instance.BestScore;
            // The run's best score must be reported to the board by the end of the run, before any
            // button is pressed.
            Assert.Equal(best, com.tj.sdk.TJGooglePlay.Best[board]);
            Click(End + "/continueObj/continueBtn", "CoutinueClick");
            Mark();
            Click(End + "/endPanel/rank", "Rank");
            Assert.True(Logged("[leaderboard] " + board + ": best " + best));
        }

        [Fact]
        public void Job12_ShareSkinSharesTheImageAndUnlocksShareSkins()
        {
            // Item 9 is a skin unlocked by sharing; two clicks select it and then share.
            const string lava = Shop + "/skinShopView/scroll/skinParentTrans/SkinItem(Clone)[9]";
            Boot();
            Click(Start + "/shopBtn", "ShopButtonClick");
            Assert.True(On(lava + "/LockImg"));
            Mark();
            Click(lava, "OnClick");
            Click(lava, "OnClick");
            Run("frames 2");
            // Sharing writes the image into the data folder before it is shared, then shows a
            // success toast and unlocks the skin.
            Assert.True(File.Exists(Path.Combine(Dir, "shareimg.jpg")));
            Assert.True(Logged("[share] "));
            Assert.True(Logged("[toast] 分享成功"));
            Assert.False(On(lava + "/LockImg"));
        }

        [Fact]
        public void Job13_RateOpensTheStorePage()
        {
            Boot();
            RunSnakeToEnd();
            Click(End + "/continueObj/continueBtn", "CoutinueClick");
            Mark();
            Click(End + "/endPanel/rate", "Rate");
            Assert.True(Logged("[review] store page opened"));
        }

        [Fact]
        public void Job14_LanguageSwitchChangesTextsReadAfterIt()
        {
            Boot();
            // The start menu opens in English; the dropdown's label shows the current option's
            // text.
            Assert.Equal("Remove Ads", TextAt(Start + "/removeAdBtn/removeAdText"));
            Assert.Equal("中文简体", TextAt(Start + "/SwitchLanguage/dropDownItem/Label"));
            Click(Start + "/SwitchLanguage/dropDownItem", "1");
            Assert.Equal("中文繁体", TextAt(Start + "/SwitchLanguage/dropDownItem/Label"));
            // Switching language changes only the dropdown at once; the start menu's text stays
            // until the menu is built again.
            Assert.Equal("Remove Ads", TextAt(Start + "/removeAdBtn/removeAdText"));
            Click(Start + "/shopBtn", "ShopButtonClick");
            Run("frames 30");
            Assert.Equal("商店", TextAt(Shop + "/shopTitle"));
            Click(Shop, "BackButtonClick");
            Run("frames 30");
            // After the shop round trip the start menu is built again and reads its text in the
            // chosen language.
            Assert.Equal("去除广告", TextAt(Start + "/removeAdBtn/removeAdText"));

            Click(Start + "/SwitchLanguage/dropDownItem", "2");
            Assert.Equal("Shop", ZHLocalization.GetString("key_014"));
            // Option 2 switches lookups to English; a key with no entry comes back as the key
            // itself.
            Assert.Equal("key_unknown", ZHLocalization.GetString("key_unknown"));
        }

        [Fact]
        public void Job15_BackKeyQuitsFromTheMenuAndReloadsFromTheEndScreen()
        {
            Boot(1, ("BestScore", 150));
            RunSnakeToEnd();
            // Escape on the end screen goes back to the start menu rather than quitting.
            Run("key escape", "frames 2");
            Assert.True(On(Start));
            Assert.False(On(End));
            Assert.Equal(GameState.OnStart, PKListener.State);
            Assert.False(Engine.QuitRequested);

            // Ball mode -> pause -> Main Menu -> shop -> back: the start menu again, where back quits.
            Click(Start + "/ballStartBtn", "StartBallButtonClick");
            Run("frames 2");
            Click(Hud, "Pause");
            Click(Hud + "/pausePanel", "MainMenu");
            Run("frames 30");
            Click(Start + "/shopBtn", "ShopButtonClick");
            Run("frames 30");
            Click(Shop, "BackButtonClick");
            Run("frames 30");
            Assert.True(On(Start) && !On(Shop));
            // After the long route through pause, Main Menu and shop, the start menu must again
            // treat escape as quit.
            Assert.Contains("the game quit", Run("key escape"));
        }

        [Fact]
        public void Job16_PopUpsOfferCoinsWhenShortAndToastPurchaseResults()
        {
            const string promit = Parent + "PromitView(Clone)";
            Boot();
            RunSnakeToEnd();
            Click(End + "/continueObj/continueBtn", "CoutinueClick");
            Wait(1);
            const string candy = End + "/skinsGo/skinParentTrans/SkinItem(Clone)[1]";
            // With 0 coins, two clicks on skin 1 open the too-few-coins pop-up; closing it removes
            // the whole PromitView.
            Click(candy, "OnClick");
            Click(candy, "OnClick");
            Assert.True(On(promit + "/deficeCoin"));
            Click(promit + "/deficeCoin", "OnCloseClick");
            Assert.False(On(promit));
            Click(candy, "OnClick");
            // The pop-up's buy button opens the shop for buying coins.
            Click(promit + "/deficeCoin", "OnBuyCoinClick");
            Run("frames 30");
            Assert.True(On(Shop));

            // PayForTests is off, so buying coins fails with a toast and coins stay at 0.
            Click(Shop + "/buyItems0", "BuyCoin", Shop + "/buyItems0");
            Assert.Equal("支付未成功", TextAt(promit + "/ToastObj/ToastText"));
            Assert.Equal(0, PrefData.GetCoins());
            Click(promit + "/ToastObj", "ClickOk");
            Assert.False(On(promit));
        }

        [Fact]
        public void Job17_AnalyticsAtStartAndHomeAndScreenBroadcastsReachTheHandlers()
        {
            Boot();
            Assert.True(Logged("[normetia] Log T01"));
            // The start event line carries the device id and the starting values, compared as a
            // literal prefix.
            Assert.Contains(Log, l => l.StartsWith("[normetia] Log T05 = U:" + SystemInfo.deviceUniqueIdentifier + "`S:0`C:0`T:1`V:2`R:0"));
            int home = 0, screen = 0;
            TJHomeWatcherReceiver.OnHomekey = () => home++;
            TJScreenBroadcastReceiver.OnScreen = () => screen++;
            Mark();
            Run("home");
            Assert.Equal(1, home);
            Assert.True(Logged("[normetia] Log T02 = "));
            Run("home");
            // A second home press without a resume in between does not reach the handler; after
            // resume it does again.
            Assert.Equal(1, home);
            Run("resume", "home");
            Assert.Equal(2, home);
            Run("screenoff");
            Assert.Equal(1, screen);
        }

        [Fact]
        public void Job18_FpsReadoutCountsFramesOfTheLastSecond()
        {
            Boot();
            Wait(1.1f);
            // After 1.1 seconds the readout counts the frames of the last whole second, 59 or 60
            // at the engine's frame rate.
            Assert.Matches("^(59|60) fps$", TextAt("Canvas/FPS"));
            // The FPS readout must be the Canvas's last child, so it is drawn over every other
            // screen.
            Assert.Equal(GameObject.Find("Canvas").transform.childCount - 1, GameObject.Find("Canvas/FPS").transform.GetSiblingIndex());
        }
    }
}
