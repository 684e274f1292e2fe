// The rules the jobs rest on: saved progress, callbacks, ad windows, prize draws, box grades,
// challenge completion, the game flow, the no-ads rule and billing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameFramework;
using SnakeBalls;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RuleTests : GameTest
    {
        /// <summary>
        /// Day-of-month string that never equals today's: Day % 28 + 1 turns day 5 into "6", 28
        /// into "1" and 31 into "4", so a saved Day key built from it always reads as a different
        /// day.
        /// </summary>
        static string OtherDay => (DateTime.Now.Day % 28 + 1).ToString();

        [Fact]
        public void PrefData_SeedsOnlyMissingKeysAndResetsTheAdCountOnANewDay()
        {
            // Every key is seeded with a non-default value, so the asserts show startup keeps keys
            // that already exist; the stale Day from OtherDay is what sends ADTimes back to 0,
            // both in PrefData and in PlayerPrefs.
            Boot(1, ("Coins", 50), ("Skin", 3), ("GameTheme", "Base"), ("UnLockedGameTheme_Christmas", 0), ("ADTimes", 2), ("Day", OtherDay));
            Assert.Equal(50, PrefData.GetCoins());
            Assert.Equal(3, PrefData.GetCurrentSkin());
            Assert.Equal("Base", PlayerPrefs.GetString("GameTheme"));
            Assert.True(PrefData.IsUnLockedGameTheme(GameTheme.Christmas));
            Assert.Equal(0, PrefData.ADTimes);
            Assert.Equal(0, PlayerPrefs.GetInt("ADTimes"));

            // The first launch left today's day stored, so a relaunch with ADTimes at 2 must keep
            // the count; only a change of day resets it.
            PlayerPrefs.SetInt("ADTimes", 2);
            Boot();
            Assert.Equal(2, PrefData.ADTimes);
        }

        [Fact]
        public void PrefData_CoinsSkinOwnershipAndTheCheapestLockedSkin()
        {
            Boot();
            // -1 is a sentinel; the handler reads the balance itself, so seeing 30 and then 20 (0
            // + 30, then 30 - 10) shows CoinChange fires after the balance is updated.
            int seen = -1;
            PrefData.CoinChange += () => seen = PrefData.GetCoins();
            PrefData.AddCoins(30);
            Assert.Equal(30, seen);
            PrefData.ReduceCoins(10);
            Assert.Equal(20, seen);

            // Skin 0 is owned from the start, and a locked skin's flag is kept as the string
            // "true" under its index as the PlayerPrefs key.
            Assert.False(PrefData.IsLockedSkin(0));
            Assert.True(PrefData.IsLockedSkin(5));
            Assert.Equal("true", PlayerPrefs.GetString("5"));
            PrefData.BoughtSkin(5);
            Assert.False(PrefData.IsLockedSkin(5));
            // Two owned skins: the starting skin 0 plus the bought skin 5.
            Assert.Equal(2, PrefData.GetSkinHave());

            // Skins 10, 20 and 30 share the lowest price; the first locked one is drawn.
            Assert.Equal(10, PrefData.GetLuckdrawSkin());
            // Once 10 is owned, the next locked skin at the lowest price is 20.
            PrefData.BoughtSkin(10);
            Assert.Equal(20, PrefData.GetLuckdrawSkin());

            PrefData.UnlockAllSkin();
            Assert.False(PrefData.IsLockedSkin(7));
            Assert.True(PrefData.IsUnlockAllSkin());
            // -1 is what the draw returns when no skin is left locked.
            Assert.Equal(-1, PrefData.GetLuckdrawSkin());
        }

        [Fact]
        public void CoinsByAd_StopAfterThreeADay()
        {
            // Three views already counted for today, and the Day matches today so no reset occurs;
            // the shop button must neither request a video nor add coins, and it shows the capped
            // 3/3.
            Boot(1, ("ADTimes", 3), ("Day", DateTime.Now.Day.ToString()));
            Click(Start + "/shopBtn", "ShopButtonClick");
            Mark();
            Click(Shop + "/watchAdAndDown", "WatchAds");
            Run("frames 2");
            Assert.False(Logged("[ad] rewarded video"));
            Assert.Equal(0, PrefData.GetCoins());
            Assert.Equal("3/3", TextAt(Shop + "/watchAdAndDown/Times"));
        }

        [Fact]
        public void GameData_SavedRunKeepsBallsPropsAndBonusCountAcrossALaunch()
        {
            // Three shots at the same normalized point build up a run with props before it is
            // saved.
            StartBallMode();
            for (int i = 0; i < 3; i++)
                Shoot(0.4167f, 0.567f);
            var v = GameView2.Instance;
            // Props are flattened to "Y/X/type" so one string compare checks their content and
            // their order; the tuple does the same for the four scalar fields, and NotEmpty keeps
            // the props check from passing on two empty lists.
            string props = string.Join(" ", v.props.Select(p => p.Y + "/" + p.X + "/" + p.propType));
            var state = (v.passRow, v.balls.Count, v.shotPosition, v.adRewardCount);
            Assert.NotEmpty(v.props);

            Boot();
            Click(Start + "/ballStartBtn", "StartBallButtonClick");
            Run("frames 2");
            v = GameView2.Instance;
            Assert.Equal(state, (v.passRow, v.balls.Count, v.shotPosition, v.adRewardCount));
            Assert.Equal(props, string.Join(" ", v.props.Select(p => p.Y + "/" + p.X + "/" + p.propType)));
            // On a resumed run every ball sits at the saved shot position, and the NewPlayControl
            // object stays off.
            Assert.All(v.balls, b => Assert.Equal((Vector3)v.shotPosition, b.transform.localPosition));
            Assert.False(On(Ball + "/NewPlayControl"));
        }

        [Fact]
        public void CallBacks_ChainPerKeyAndAreTakenOnceUnlessKept()
        {
            // Two actions on the same key run in the order they were added, a key with no actions
            // does nothing, and the ADResult action never runs for a PayResult key.
            var order = new List<string>();
            var cbi = new CallBackInfo();
            cbi.Add(CallBackManager.PayResult.成功, () => order.Add("a"));
            cbi.Add(CallBackManager.PayResult.成功, () => order.Add("b"));
            cbi.Add(CallBackManager.ADResult.没有广告, () => order.Add("x"));
            cbi.Run(CallBackManager.PayResult.成功);
            cbi.Run(CallBackManager.PayResult.失败);
            Assert.Equal(new[] { "a", "b" }, order);

            // Set returns the same id for the same instance; Get(id, false) leaves the entry in
            // place, and a plain Get takes it out.
            string id = CallBackManager.Set(cbi);
            Assert.Equal(id, CallBackManager.Set(cbi));
            Assert.Same(cbi, CallBackManager.Get(id, false));
            Assert.Same(cbi, CallBackManager.Get(id));
            // The entry has already been taken, so the object returned now runs nothing and the
            // count stays at 2; Set(null) followed by Run must not throw either.
            CallBackManager.Get(id).Run(CallBackManager.PayResult.成功);
            Assert.Equal(2, order.Count);
            CallBackManager.Get(CallBackManager.Set(null)).Run(CallBackManager.PayResult.成功);
        }

        /// <summary>
        /// Shows the insert for a placement and reports which callback fired within one frame:
        /// "closed", "no ad", or "nothing" if neither did.
        /// </summary>
        string ShowInsert(string id)
        {
            string result = "nothing";
            var cbi = new CallBackInfo();
            cbi.Add(CallBackManager.ADResult.关闭, () => result = "closed");
            cbi.Add(CallBackManager.ADResult.没有广告, () => result = "no ad");
            NormetiaAbtConfig<InsertAbt>.Get(id).CheckAndShow(cbi);
            Run("frames 1");
            return result;
        }

        [Fact]
        public void InsertAbt_ShowsWithinItsWindowCountAndSpacing()
        {
            Boot();
            var abt = NormetiaAbtConfig<InsertAbt>.Get("GAME_OVER");
            // Default GAME_OVER config: open 1, at most 10 shows, 3600 s cooldown, ttl 30.
            Assert.Equal((1, 10, 3600, 30), (abt.open, abt.maxTimes, abt.cdSeconds, abt.ttl));
            var ad = ADData.Get("GAME_OVER");
            Assert.Same(ad, ADData.Get("GAME_OVER"));
            Assert.Equal(10, ad.maxTimes);
            // The first show closes and stores a count of 1 under "InsertAdMaxTimes" plus the
            // placement id; a second show straight after falls inside the 3600 s cooldown, and an
            // unknown placement is never shown.
            Assert.Equal("closed", ShowInsert("GAME_OVER"));
            Assert.Equal(1, PlayerPrefs.GetInt("InsertAdMaxTimesGAME_OVER"));
            Assert.Equal("no ad", ShowInsert("GAME_OVER"));
            Assert.Equal("no ad", ShowInsert("NO_SUCH_PLACEMENT"));

            // GAME_TIME last shown 10 s ago with a stored count of 11, above the maximum of 10, is
            // refused.
            int now = Timer.GetTimestamp(DateTime.Now);
            PlayerPrefs.SetInt("InsertAdTimeGAME_TIME", now - 10);
            PlayerPrefs.SetInt("InsertAdMaxTimesGAME_TIME", 11);
            Assert.Equal("no ad", ShowInsert("GAME_TIME"));
            // With 3601 s elapsed the cooldown has passed: the ad shows despite the stored 11, and
            // the count is written back as 1, so it restarts.
            PlayerPrefs.SetInt("InsertAdTimeGAME_TIME", now - 3601);
            Assert.Equal("closed", ShowInsert("GAME_TIME"));
            Assert.Equal(1, PlayerPrefs.GetInt("InsertAdMaxTimesGAME_TIME"));
        }

        /// <summary>
        /// Opens the NiuDan panel, starts a draw and waits until the reward panel is up.
        /// </summary>
        void Draw()
        {
            Click(NiuDan + "/eggButtonObj/eggButton", "OpenPanelButton");
            Click(NiuDan + "/NiuDanPanel/startPlayButton", "StartButtonClick");
            WaitFor(() => On(NiuDan + "/NiuDanPanel/getRewardPanel"));
        }

        /// <summary>
        /// Today's date key keeps the counters from resetting. With no skin drawn today, the draw
        /// at coin count 5 gives skin 10 (the cheapest locked skin), equips it and resets the count
        /// to 0; with a skin already drawn, it gives coins and the count rises to 6. In both cases
        /// the daily flag ends at 1.
        /// </summary>
        [Theory]
        [InlineData(0, true)]
        [InlineData(1, false)]
        public void NiuDan_FiveCoinDrawsForceASkinButOnlyOneSkinADay(int skinToday, bool skin)
        {
            Boot(1, ("NiuDanCoinTimes", 5), ("NiuDanGetSkin", skinToday), ("NiuDanPlayDateKey", DateTime.Today.ToString("d")));
            Draw();
            Assert.Equal(skin, On(NiuDan + "/NiuDanPanel/getRewardPanel/Snake"));
            Assert.Equal(!skin, On(NiuDan + "/NiuDanPanel/getRewardPanel/Coin"));
            Assert.Equal(skin ? 0 : 6, PlayerPrefs.GetInt("NiuDanCoinTimes"));
            Assert.Equal(1, PlayerPrefs.GetInt("NiuDanGetSkin"));
            Assert.Equal(skin ? 10 : 0, PrefData.GetCurrentSkin());
            Assert.Equal(skin, !PrefData.IsLockedSkin(10));
            Assert.Equal(skin ? 10 : 0, Get<Skin>(Start + "/SkinItem").SkinIndex);
        }

        [Fact]
        public void NiuDan_ForcedDrawWithEverySkinOwnedGivesCoins()
        {
            // With every skin owned, the draw finds no locked skin (the -1 case), so the forced
            // draw falls back to coins.
            Boot(1, ("NiuDanCoinTimes", 5), ("UnlockAll", "true"));
            Draw();
            Assert.True(On(NiuDan + "/NiuDanPanel/getRewardPanel/Coin"));
        }

        [Fact]
        public void Box2_GradeColourFollowsPointsAndAnEmptyBoxExplodes()
        {
            StartBallMode();
            var v = GameView2.Instance;
            // The second argument is the box's points: 1, 10, 70 and 40 map to grades 0, 1, 5 and
            // 3.
            Box2 one = v.AddBox(0, 1), ten = v.AddBox(1, 10), top = v.AddBox(2, 70), forty = v.AddBox(3, 40);
            Run("frames 1");
            // Color's == compares approximately, and the blended colour below needs that;
            // Assert.Equal would compare exactly.
            Assert.True(one.boxImage.color == Box2.GradeColor[0]);
            Assert.True(ten.boxImage.color == Box2.GradeColor[1]);
            Assert.True(top.boxImage.color == Box2.GradeColor[5]);
            Assert.True(forty.boxImage.color == Box2.GradeColor[3]);

            // 40 - 20 leaves 20 points, which sets the colour 35% of the way from grade 2 to grade
            // 3.
            forty.DoDamage(20);
            Assert.True(forty.boxImage.color == Box2.GradeColor[2] + (Box2.GradeColor[3] - Box2.GradeColor[2]) * 0.35f);
            Assert.Equal("20", forty.numText.text);
            // 20 - 25 is clamped to an hp of 0; one frame later the destroyed box compares equal
            // to null under Unity's == and has left v.boxes.
            forty.DoDamage(25);
            Assert.Equal(0, forty.hp);
            Run("frames 1");
            Assert.True(forty == null);
            Assert.DoesNotContain(forty, v.boxes);
        }

        [Fact]
        public void Challenge_OnlyAChallengeRunReachingItsGoalIsSaved()
        {
            // A plain run scoring 10 or more does not mark challenge 0 as completed, and a
            // challenge run scoring under 10 does not mark it either.
            Boot(seed: 4);
            RunSnakeToEnd();
            Assert.True(GameFramework.SimpleGame.ScoreManager.Instance.Score >= 10);
            Assert.False(ChallengeCompletionSave.GetChallengeCompleted(0));

            Boot(seed: 1);
            ChallengeManager.Instance.EnterChallenge(0);
            Click(Parent + "ChanllengeStartView(Clone)", "ClickStart");
            WaitFor(() => On(End));
            Assert.True(GameFramework.SimpleGame.ScoreManager.Instance.Score < 10);
            Assert.False(ChallengeCompletionSave.GetChallengeCompleted(0));

            // With every challenge completed, the start view's red dot stays off.
            for (int i = 0; i < ChallengeManager.ChallengeCount; i++)
                ChallengeCompletionSave.SetChallengeCompleted(i, true);
            Boot();
            Assert.False(On(Start + "/chanllengeBtn/chanllengeRedDot"));
        }

        [Fact]
        public void Game_NotifiesOnlyLiveBehavioursAfterAReload()
        {
            // After Restart, the StartView is not shown again. A single GameOver then shows
            // EndView exactly once, so listeners from before the reload are not called.
            Boot();
            Mark();
            GameFramework.Game.Instance.Restart();
            Run("frames 2");
            Assert.False(Logged("ShowScene:StartView"));
            GameFramework.Game.Instance.GameStart();
            GameFramework.Game.Instance.GameOver();
            Assert.Equal(1, Count("ShowScene:EndView"));
            Assert.Equal(GameState.OnEnd, PKListener.State);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TJAD_RemovedAdsStopInterstitialsAndBannersButNotRewardedVideos(bool noAds)
        {
            // The flag is stored as the lowercase strings "true" or "false".
            Boot(1, ("IsAdRemove", noAds.ToString().ToLower()));
            var results = new List<CallBackManager.ADResult>();
            var cbi = new CallBackInfo();
            // Every ADResult is registered, so the list records exactly which results fired and in
            // what order; each iteration's lambda captures its own r.
            foreach (CallBackManager.ADResult r in Enum.GetValues(typeof(CallBackManager.ADResult)))
                cbi.Add(r, () => results.Add(r));
            Mark();
            TJAD.InsertAD(cbi, "GAME_OVER");
            TJAD.BannerAD(true, "GAME_BANNER");
            Run("frames 1");
            // With ads removed, the insert reports only 没有广告 and no banner is logged; otherwise it
            // reports 开始展示 and then 关闭.
            Assert.Equal(noAds ? new[] { CallBackManager.ADResult.没有广告 } : new[] { CallBackManager.ADResult.开始展示, CallBackManager.ADResult.关闭 }, results);
            Assert.Equal(!noAds, Logged("[banner] show GAME_BANNER"));

            // Rewarded videos still pay out whichever way the flag is set.
            bool rewarded = false;
            var reward = new CallBackInfo();
            reward.Add(CallBackManager.ADResult.发放奖励, () => rewarded = true);
            TJAD.RewardAD(reward, "GAME_BONUS");
            Run("frames 1");
            Assert.True(rewarded);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Billing_PaysOnlyWhenPaidAndReportsThePaymentAfterSuccess(bool paid)
        {
            Boot();
            // PayForTests decides whether the purchase succeeds.
            com.tj.sdk.TJGooglePurchase.PayForTests = paid;
            var order = new List<string>();
            var cbi = new CallBackInfo();
            cbi.Add(CallBackManager.PayResult.成功, () => order.Add("paid"));
            cbi.Add(CallBackManager.PayResult.失败, () => order.Add("failed"));
            // The 统计 action records whether PurchaseData already contains "coins500" when it runs,
            // so "logged True" after "paid" shows the data is filled before it fires; a failed
            // purchase runs only the failure action.
            cbi.Add(CallBackManager.PayResult.统计, () => order.Add("logged " + TJGooglePurchase.PurchaseData.Contains("coins500")));
            TJIAP.Purchase(TJIAP.PurchaseType._500金币, cbi);
            Run("frames 1");
            Assert.Equal(paid ? new[] { "paid", "logged True" } : new[] { "failed" }, order);
            Assert.Equal(paid, Logged("[appsflyer] purchase " + TJIAP.GetPID(TJIAP.PurchaseType._500金币) + " 1.99"));

            // Coins are consumed: a restore brings back only the remove-ads purchase.
            var restore = new CallBackInfo();
            // Restore actions are keyed by product id; the 500-coin id never fires, and the 成功
            // action runs last.
            restore.Add(TJIAP.GetPID(TJIAP.PurchaseType._500金币), () => order.Add("restored"));
            restore.Add(CallBackManager.RestoreResult.成功, () => order.Add("done"));
            TJIAP.Restore(restore);
            Run("frames 1");
            Assert.Equal("done", order.Last());
            Assert.DoesNotContain("restored", order);
        }

        [Fact]
        public void Prop_HitsAddABallAtTurnEndACoinAndClearTheirRowAndAreNotSaved()
        {
            StartBallMode();
            Shoot(0.4167f, 0.567f);
            // Forty frames let the shot finish before the rows are snapshotted.
            Run("frames 40");
            var v = GameView2.Instance;
            // Snapshots row 1's boxes with their current hp; three props are stacked in one cell
            // of row 1, and the shot aims at the ClearRow prop.
            var rowOne = v.boxes.Where(b => b.Y == 1).Select(b => (b, b.hp)).ToList();
            var target = v.AddProp(3, 1, Prop.PropType.ClearRow).transform;
            v.AddProp(3, 1, Prop.PropType.Ball);
            v.AddProp(3, 1, Prop.PropType.Coin);
            ShootAt(target);
            // Each box in row 1 is either destroyed or lost hp. The Ball prop leaves two balls,
            // the Coin prop adds 1 coin to 0, and the Ball prop is removed from row 1.
            Assert.All(rowOne, x => Assert.True(x.b == null || x.b.hp < x.hp));
            Assert.Equal(2, v.balls.Count);
            Assert.Equal(1, PrefData.GetCoins());
            Assert.DoesNotContain(v.props, p => p.propType == Prop.PropType.Ball && p.Y == 1);

            Boot();
            Click(Start + "/ballStartBtn", "StartBallButtonClick");
            Run("frames 2");
            // After a relaunch the ClearRow prop is absent, so props on the row are not saved.
            Assert.DoesNotContain(GameView2.Instance.props, p => p.propType == Prop.PropType.ClearRow && p.Y == 1);
        }

        [Fact]
        public void EndView2_RestartStartsAFreshRunAndHomeLeavesBallMode()
        {
            // Shoots until the ball-mode end view appears.
            const string end2 = Parent + "EndView2(Clone)";
            StartBallMode();
            while (!On(end2))
                Shoot();
            Click(end2, "Restart");
            Run("frames 30");
            // Restart leaves exactly one GameView2, at pass row 1 with one ball, with revived
            // cleared.
            Assert.Single(GameObject.Find("Canvas/SceneParent").GetComponentsInChildren<GameView2>());
            Assert.Equal((1, 1), (GameView2.Instance.passRow, GameView2.Instance.balls.Count));
            Assert.False(GameView2.Instance.revived);

            while (!On(end2))
                Shoot();
            // The revive button is offered again because the restart cleared revived; Home returns
            // to the start view with the game in OnStart.
            Assert.True(On(end2 + "/reviveBtn"));
            Click(end2, "Home");
            Run("frames 30");
            Assert.True(On(Start) && !On(Ball) && !On(end2));
            Assert.Equal(GameState.OnStart, PKListener.State);
        }

        [Fact]
        public void RewardedVideo_ClosedWithoutRewardOrUnfilledReportsSo()
        {
            Boot();
            var got = new List<CallBackManager.ADResult>();
            // Builds a fresh CallBackInfo that records every ADResult and stores it; each call
            // returns a new id, because each call stores a different instance.
            string Key()
            {
                var cbi = new CallBackInfo();
                foreach (CallBackManager.ADResult r in Enum.GetValues(typeof(CallBackManager.ADResult)))
                    cbi.Add(r, () => got.Add(r));
                return CallBackManager.Set(cbi);
            }
            string closed = Key();
            // Messages carry "id|event". A video closed without a reward yields 开始展示, 不发奖励 and 关闭
            // in that order, and onNoAd yields only 没有广告.
            com.unity3d.player.UnityPlayer.UnitySendMessage("TJSDK", "TJAvidly_OnRewardVideoResult", closed + "|onStart");
            com.unity3d.player.UnityPlayer.UnitySendMessage("TJSDK", "TJAvidly_OnRewardVideoResult", closed + "|onClose");
            Run("frames 1");
            Assert.Equal(new[] { CallBackManager.ADResult.开始展示, CallBackManager.ADResult.不发奖励, CallBackManager.ADResult.关闭 }, got);
            got.Clear();
            com.unity3d.player.UnityPlayer.UnitySendMessage("TJSDK", "TJAvidly_OnRewardVideoResult", Key() + "|onNoAd");
            Run("frames 1");
            Assert.Equal(new[] { CallBackManager.ADResult.没有广告 }, got);
        }

        [Fact]
        public void BallSnake_EatsABallAPointATickAndCannotSteerIntoABlockBesideIt()
        {
            Boot();
            Click(Start + "/snakeStartBtn", "StartSnakeButtonClick");
            var root = GameObject.Find("ObjectRoot/BlockRoot").transform;
            // Builds a Block with the given value at a world position under the block root.
            Block Put(int value, float x, float y)
            {
                var b = PrefabManager.New("Block").GetComponent<Block>();
                b.value = value;
                b.transform.SetParent(root, false);
                b.transform.position = new Vector3(x, y, 0);
                return b;
            }
            // A value-5 block sits beside the head at x = 2, and a value-2 block lies straight
            // ahead.
            Put(5, 2, -4);
            var ahead = Put(2, 0, -2.4f);
            // Steering right stops the head between x 0.9 and 1, short of the side block.
            Run("press 0.8 0.5", "frames 1");
            var head = GameObject.Find("ObjectRoot/BallSnake/Head").transform;
            Assert.InRange(head.position.x, 0.9f, 1f);
            // After 0.3 s the block ahead is gone. It cost the snake 2 of its length and added 2
            // to the score, one for each point of its value.
            Wait(0.3f);
            Assert.True(ahead == null);
            Assert.Equal(BallSnake.StartLength - 2, BallSnake.Instance.length);
            Assert.Equal(2, GameFramework.SimpleGame.ScoreManager.Instance.Score);
        }
    }
}
