// The game's main scene and prefabs, built in code in place of the engine's scene and prefab
// files: what each view's fields and Find paths need, and the settings the scripts read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameFramework.SimpleGame;
using SnakeBalls;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    /// <summary>
    /// Builds the game's world in code and starts it as a new process would. Boot resets the engine
    /// and the game's static fields, installs Prepare and Finish as Build's hooks around every
    /// generic field fill, registers the "Main" scene and each prefab as a builder, then loads
    /// "Main" and runs one frame. FreshStatics records each static field on the first Boot and
    /// restores it on later ones. The builders call Build.Add, so each game component passes
    /// through Prepare, the generic fill and Finish in that order. Prepare creates objects the fill
    /// would place or shape wrongly, and Finish adds children, sizes and first states after it.
    /// </summary>
    public static class Game
    {
        /// <summary>
        /// A fresh start, as a new process: resets the engine onto dataPath (PlayerPrefs and saved
        /// runs live there) and the game's static fields, registers the scene and every prefab, and
        /// loads "Main", then runs its first frame (the Starts), as a device shows the scene before
        /// the first touch. A seed makes the game's random draws (rows, boxes, prizes) repeat.
        /// </summary>
        public static void Boot(string dataPath, int? seed = null)
        {
            // Must come before FreshStatics, which reads Application.persistentDataPath to move
            // saved path strings onto the new folder.
            Engine.Reset(dataPath);
            // Seeded before the scene loads, so the draws made in the first frame's Starts repeat
            // too.
            if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
            FreshStatics();
            // These static hooks are shared with Build and are replaced here, not chained. They
            // must be set before any builder runs, since every Build.Add and Setup calls them.
            Before = Prepare;
            After = Finish;
            Engine.RegisterScene("Main", BuildMain);
            foreach (UISceneManager.SceneName n in Enum.GetValues(typeof(UISceneManager.SceneName)))
            {
                // The name is taken as a string once per enum value and captured by the lambda, so
                // each prefab builds its own view. Names with no case in View get a bare root with
                // only a CanvasGroup.
                string name = n.ToString();
                Engine.RegisterPrefab("Scenes/" + name, () => View(name));
            }
            Engine.RegisterPrefab("TJSDK", BuildSdk);
            Engine.RegisterPrefab("Ball2", () => Body<Ball2>("Ball2", false));
            Engine.RegisterPrefab("TempBall", () => Body<TempBall>("TempBall", true));
            Engine.RegisterPrefab("Box2", () =>
            {
                var go = Node("Box2", null);
                // The collider is added before Add so the fill's Make finds it through
                // GetComponent for a Collider2D field and keeps the 96 x 96 size instead of adding
                // a default box.
                go.AddComponent<BoxCollider2D>().size = new Vector2(96, 96);
                Add<Box2>(go);
                return go;
            });
            Engine.RegisterPrefab("Prop", () =>
            {
                var go = Node("Prop", null);
                // Added before Add<Prop>, so a Collider2D field on Prop is filled with this
                // trigger circle of radius 25 rather than a new collider.
                var col = go.AddComponent<CircleCollider2D>();
                col.radius = 25;
                col.isTrigger = true;
                Add<Prop>(go);
                return go;
            });
            // The CanvasGroup is on the object before the script's fill runs.
            Engine.RegisterPrefab("AddBallTag", () => { var go = Node("AddBallTag", null, typeof(CanvasGroup)); Add<AddBallTag>(go); return go; });
            Engine.RegisterPrefab("Boom", () => Node("Boom", null, typeof(Image)));
            Engine.RegisterPrefab("Explode1", () => Node("Explode1", null, typeof(ParticleSystem)));
            Engine.RegisterPrefab("burning", () => Node("burning", null, typeof(ParticleSystem)));
            Engine.RegisterPrefab("Block", () => World<Block>("Block"));
            Engine.RegisterPrefab("BallPickup", () => World<BallPickup>("BallPickup"));
            SceneManager.LoadScene("Main");
            // One step runs the Start methods, so the first command already sees the built
            // screens.
            Engine.Step(1);
        }

        /// <summary>
        /// Holds one entry per static field: the field, its first value, and its Count. The Count
        /// is -1 for null, for arrays, and for values with no Count property. A static dictionary
        /// that starts empty records 0, and a static int[] records -1.
        /// </summary>
        static List<(FieldInfo field, object value, int count)> initial;
        /// <summary>
        /// The data path at the first Boot, which is the prefix later Boots replace in saved path
        /// strings.
        /// </summary>
        static string initialData;

        /// <summary>
        /// The game's static fields back to their first values, as in a new process (instances,
        /// caches of destroyed prefabs, paths under the data folder): the first Boot notes them,
        /// later ones put them back and empty the collections that started empty.
        /// </summary>
        static void FreshStatics()
        {
            if (initial == null)
            {
                initialData = Application.persistentDataPath;
                // Open generic types are left out because their static fields can't be read.
                // Closed generic base types from the game's assembly, such as a base closed over a
                // game class, are added once each so their statics are covered.
                var types = typeof(PrefData).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters).ToList();
                types.AddRange(types.Select(t => t.BaseType).Where(b => b != null && b.IsConstructedGenericType && b.Assembly == typeof(PrefData).Assembly).Distinct().ToList());
                // Constants are skipped because they can't be set. The Count is read by reflection
                // so any collection type with a Count property qualifies.
                initial = types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    .Where(f => !f.IsLiteral).Select(f => (f, v: f.GetValue(null)))
                    .Select(x => (x.f, x.v, x.v == null || x.v is Array ? -1 : (int?)x.v.GetType().GetProperty("Count")?.GetValue(x.v) ?? -1)).ToList();
                // On the first Boot the current values are the first values, so there is nothing
                // to restore.
                return;
            }
            foreach (var (f, v, n) in initial)
            {
                // Readonly fields are not reassigned, which leaves their collection to the Clear
                // below. With a first path of "/a" and a current one of "/b", "/a/save.dat"
                // becomes "/b/save.dat".
                if (!f.IsInitOnly)
                    f.SetValue(null, v is string s && s.StartsWith(initialData) ? Application.persistentDataPath + s.Substring(initialData.Length) : v);
                // v is the same object recorded at the first Boot, so clearing it empties the
                // collection the field now holds again.
                if (n == 0) v.GetType().GetMethod("Clear", Type.EmptyTypes)?.Invoke(v, null);
            }
        }

        /// <summary>The scene "Main", in the order the managers must wake.</summary>
        static void BuildMain()
        {
            // PrefData comes first. Its assembly is also how Build and Commands tell game scripts
            // from engine ones.
            Add<PrefData>(new GameObject("PrefData"));
            var cam = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            var camera = cam.AddComponent<Camera>();
            camera.orthographic = true;
            // An orthographic size of 9 shows 18 world units of height. The camera sits at z -10
            // so objects at z 0 are in front of it.
            camera.orthographicSize = 9;
            cam.transform.position = new Vector3(0, 0, -10);

            var canvas = Node("Canvas", null).transform;
            // At 0.01, 100 UI units make one world unit, so the 720 x 1280 ball field spans 7.2 x
            // 12.8 world units.
            canvas.localScale = Vector3.one * 0.01f;
            var sceneParent = Node("SceneParent", canvas).transform;
            // Two game scripts share this one object with its Image and Button, and each is filled
            // in turn.
            var banner = Node("CloseBannerManager", sceneParent, typeof(Image), typeof(Button));
            Add<CloseBannerManager>(banner);
            Add<NoAdButton>(banner);
            Add<ShowLoading>(Node("ShowLoading", canvas));
            Add<FPS>(Node("FPS", canvas, typeof(Text)));

            foreach (var t in new[] { typeof(GameFramework.Game), typeof(ScoreManager), typeof(SoundManager), typeof(ChallengeManager),
                typeof(ContinueManager), typeof(PKListener), typeof(SpriteManager), typeof(PrefabManager) })
                Add(new GameObject(t.Name, t == typeof(SoundManager) ? new[] { typeof(AudioSource) } : new Type[0]), t);
            var ui = new GameObject("UISceneManager").AddComponent<UISceneManager>();
            // Set before Setup so the fill, which only acts on null fields, keeps this inactive
            // mask instead of making its own.
            ui.sceneMask = Node("SceneMask", canvas, false, typeof(Image));
            Setup(ui);

            var root = new GameObject("ObjectRoot").transform;
            var snake = new GameObject("BallSnake");
            snake.transform.SetParent(root, false);
            Add<BallSnake>(snake);
            new GameObject("BlockRoot").transform.SetParent(root, false);
        }

        /// <summary>A screen prefab: a UI root with a CanvasGroup and the view's script.</summary>
        static GameObject View(string name)
        {
            var go = Node(name, null, typeof(CanvasGroup));
            switch (name)
            {
                case "StartView":
                    Add<StartView>(go);
                    Add<SwitchLanguage>(Node("SwitchLanguage", go.transform));
                    Add<NiuDanManager>(Node("NiuDanManager", go.transform));
                    SkinItem(go.transform);
                    break;
                case "GameView": Add<SnakeBalls.GameView>(go); break;
                case "GameView2": BallMode(go); break;
                case "EndView": Add<EndView>(go); break;
                case "EndView2": Add<EndView2>(go); break;
                case "ShopView": Add<ShopView>(go); break;
                case "PromitView": Add<PromitView>(go); break;
                case "ChanllengeView":
                    // AddComponent, not Add, so ChanllengeView gets no hooks and no field fill.
                    // Only its "list" child's ChallengePopUpManager is filled.
                    go.AddComponent<ChanllengeView>();
                    Add<ChallengePopUpManager>(Node("list", go.transform));
                    break;
                case "ChanllengeStartView": Add<ChanllengeStartView>(go); break;
            }
            return go;
        }

        /// <summary>
        /// The ball mode: the play field (720 x 1280 around the centre; walls, and a deep bottom
        /// trigger from y -400 that reports to GameView2.OnBallBottomTrigger), the HUD with its pause
        /// panel, and the tutorial.
        /// </summary>
        static void BallMode(GameObject go)
        {
            // Added first so GetComponent<GameView2> below finds it for the bottom trigger.
            Add<GameView2>(go);
            GameObject Wall(string name, float x, float y, float w, float h, bool trigger)
            {
                var c = Node(name, go.transform).AddComponent<BoxCollider2D>();
                c.transform.localPosition = new Vector3(x, y, 0);
                c.size = new Vector2(w, h);
                c.isTrigger = trigger;
                return c.gameObject;
            }
            // Inner faces at x ±360 and y 520, matching the 720-wide field; the wall at x -410
            // with width 100 spans -460 to -360.
            Wall("WallLeft", -410, 0, 100, 1400, false);
            Wall("WallRight", 410, 0, 100, 1400, false);
            Wall("WallTop", 0, 570, 720, 100, false);
            // Centred at -700 with height 600, the trigger spans y -1000 to -400. ColliderMessage
            // is added without Add, so its target and method are set only here.
            var message = Wall("Bottom", 0, -700, 720, 600, true).AddComponent<ColliderMessage>();
            message.target = go.GetComponent<GameView2>();
            message.methodName = "OnBallBottomTrigger";
            // This is the HUD type from the global namespace, distinct from SnakeBalls.GameView.
            // Prepare gives it a pause panel.
            Add<global::GameView>(Node("GameView", go.transform));
            Add<NewPlayControl>(Node("NewPlayControl", go.transform));
        }

        /// <summary>A snake item of the shop (a button; tag "SkinItem"), as a prefab or as a child.</summary>
        static Skin SkinItem(Transform parent)
        {
            var go = Node("SkinItem", parent, typeof(Image), typeof(Button));
            // Tagged before Add, so the fill and hooks already see the tag.
            go.tag = "SkinItem";
            return Add<Skin>(go);
        }

        /// <summary>A ball of the ball mode: a dynamic circle of radius 12 without gravity (a trigger for temp balls, which fall).</summary>
        static GameObject Body<T>(string name, bool temp) where T : Component
        {
            var go = Node(name, null);
            var rb = go.AddComponent<Rigidbody2D>();
            // Temp balls fall, are triggers, and get an Image. Ball2 bodies float and collide.
            rb.gravityScale = temp ? 1 : 0;
            var col = go.AddComponent<CircleCollider2D>();
            col.radius = 12;
            col.isTrigger = temp;
            if (temp) go.AddComponent<Image>();
            Add<T>(go);
            return go;
        }

        /// <summary>A snake-run object in world units (a block or a pick-up): a sprite; its number is a field.</summary>
        static GameObject World<T>(string name) where T : Component
        {
            // A plain GameObject keeps a Transform rather than a RectTransform, so the screen
            // command prints its world position.
            var go = new GameObject(name);
            go.AddComponent<SpriteRenderer>();
            Add<T>(go);
            return go;
        }

        /// <summary>The SDK object: every TJ* component with its settings.</summary>
        static GameObject BuildSdk()
        {
            var go = new GameObject("TJSDK");
            foreach (var t in new[] { typeof(TJAPP), typeof(TJGA), typeof(TJNormetiaAnalysis), typeof(TJGame), typeof(TJGooglePlay), typeof(TJGooglePurchase),
                typeof(TJApplePurchase), typeof(TJAvidly), typeof(TJAppsFlyer), typeof(TJShare), typeof(TJShareSDK), typeof(TJReYunAPI), typeof(TJUMAnalytics),
                typeof(TJTDAnalytics), typeof(TJHomeWatcherReceiver), typeof(TJScreenBroadcastReceiver), typeof(UmengManager), typeof(TJFacebook), typeof(TJGameCenter) })
                Add(go, t);
            go.GetComponent<TJAPP>().appleId = "0000000000";
            go.GetComponent<TJGA>().channelId = "googleplay";
            var na = go.GetComponent<TJNormetiaAnalysis>();
            na.productId_android = na.productId_ios = "600085";
            na.channelId_android = "googleplay";
            na.channelId_ios = "appstore";
            var game = go.GetComponent<TJGame>();
            game.leaderboardId_android = "leaderboard_best_score";
            game.leaderboardId_ios = "best_score";
            var gp = go.GetComponent<TJGooglePurchase>();
            gp.base64PublicKey = "PUBLIC-KEY";
            gp.restoreList = new[] { TJIAP.GetPID(TJIAP.PurchaseType.移除广告) };
            go.GetComponent<TJAppsFlyer>().devKey = "DEV-KEY";
            go.GetComponent<TJAppsFlyer>().appleId = "0000000000";
            go.GetComponent<TJReYunAPI>().AppID = "REYUN-APP-ID";
            go.GetComponent<TJUMAnalytics>().androidAppKey = "UMENG-ANDROID-KEY";
            go.GetComponent<TJUMAnalytics>().iosAppKey = "UMENG-IOS-KEY";
            go.GetComponent<TJTDAnalytics>().appKey = "TD-APP-KEY";
            return go;
        }

        /// <summary>Before the generic fill: objects whose place or components the fill can't know.</summary>
        static void Prepare(Component c)
        {
            // Fields set here are non-null, so the fill leaves them alone, except empty arrays
            // that have a size in Build's table.
            switch (c)
            {
                case ShopView v:
                    // Built here because the fill would leave this array empty. Text_2 must exist
                    // before Price reads it.
                    v.buyItems = new GameObject[3];
                    for (int i = 0; i < 3; i++)
                    {
                        v.buyItems[i] = Node("buyItems" + i, v.transform, typeof(Image), typeof(Button));
                        Node("Text_1", v.buyItems[i].transform, typeof(Text));
                        Node("Text_2", v.buyItems[i].transform, typeof(Text));
                    }
                    (v.shopPrice0, v.shopPrice1, v.shopPrice2) = (Price(v, 0), Price(v, 1), Price(v, 2));
                    v.skinShopView = Node("skinShopView", v.transform);
                    // This nested Add runs the ShopItems case below, so the shop list gets its own
                    // skin prefab.
                    Add<ShopItems>(v.skinShopView);
                    break;
                case EndView v:
                    // reviveObj is made here with a CanvasGroup, which Make would not add. Several
                    // fields in the Under table are placed beneath it, so it must exist first.
                    v.reviveObj = Node("reviveObj", v.transform, typeof(CanvasGroup));
                    v.skinsGo = Node("skinsGo", v.transform);
                    Add<ShowedList>(v.skinsGo);
                    break;
                case global::GameView v:
                    v.pausePanel = Node("pausePanel", v.transform, false, typeof(CanvasGroup), typeof(Image));
                    Add<GamePauseView>(v.pausePanel);
                    // Made as a CanvasGroup so the adRewardGO fields are created under it. Finish
                    // then hides it.
                    v.adRewardCG = Node("adRewardCG", v.transform, typeof(CanvasGroup)).GetComponent<CanvasGroup>();
                    break;
                case PromitView v:
                    // This first coin object is stored in no field; only the second becomes
                    // dicfeCoin2, under which freeCoin is placed.
                    Node("deficeCoin", v.transform, typeof(Image), typeof(Button));
                    v.dicfeCoin2 = Node("deficeCoin2", v.transform, typeof(Image), typeof(Button));
                    break;
                case ShopItems s:
                    s.skinPrefab = SkinItem(null);
                    break;
                case ShowedList s:
                    s.skinPrefab = SkinItem(null);
                    break;
                case SoundManager s:
                    (s.bomb, s.plop, s.gameover2, s.marimba) = (Clip("bomb"), Clip("Plop"), Clip("gameover2"), Clip("marimba"));
                    break;
            }
        }

        static Text Price(ShopView v, int i) => v.buyItems[i].transform.Find("Text_2").GetComponent<Text>();

        /// <summary>
        /// Each clip is one sample on one channel at 44100 Hz, not streamed.
        /// </summary>
        static AudioClip Clip(string name) => AudioClip.Create(name, 1, 1, 44100, false);

        /// <summary>After the generic fill: Find paths, sizes and first states the scripts expect.</summary>
        static void Finish(Component c)
        {
            switch (c)
            {
                case StartView v:
                    Node("Text", v.ballStartBtn, typeof(Text)).GetComponent<Text>().text = "Ball";
                    Node("Lock", v.ballStartBtn, false, typeof(Image));
                    // Animation components for the shop and challenge buttons and their red dots.
                    foreach (var o in new[] { v.shopBtn, v.shopRedDot, v.chanllengeBtn, v.chanllengeRedDot }) o.AddComponent<Animation>();
                    Add<NoAdButton>(v.removeAdBtn.gameObject);
                    break;
                case NiuDanManager n:
                    Node("Image", n.eggButtonObj.transform, typeof(Image));
                    var panel = n.getRewardPanel;
                    Node("Light", panel, typeof(Image));
                    Node("NumText", Node("Coin", panel, typeof(Image)).transform, typeof(Text));
                    // The snake sits under an inactive child of the reward panel. Its Add runs the
                    // NiuDanSkin case below.
                    Add<NiuDanSkin>(Node("Snake", panel, false));
                    // The capsules in the machine's glass: heavy enough that a kick lifts them a little.
                    for (int i = 0; i < n.rigidbody2Ds.Length; i++)
                    {
                        // The five capsules come from the fill's sized array. Their x positions
                        // run -100, -50, 0, 50, 100 for i from 0 to 4.
                        n.rigidbody2Ds[i].mass = 50;
                        n.rigidbody2Ds[i].transform.localPosition = new Vector3(-100 + 50 * i, 0, 0);
                    }
                    // Four boxes enclose the capsules. The bottom one spans y -120 to -20, the top
                    // one 300 to 400, and the sides sit at x ±200, spanning y -120 to 400.
                    foreach (var (x, y, w, h) in new[] { (0f, -70f, 400f, 100f), (0f, 350f, 400f, 100f), (-200f, 140f, 100f, 520f), (200f, 140f, 100f, 520f) })
                    {
                        var glass = Node("glass", n.NiuDanPanel.transform).AddComponent<BoxCollider2D>();
                        glass.transform.localPosition = new Vector3(x, y, 0);
                        glass.size = new Vector2(w, h);
                    }
                    break;
                case NiuDanSkin s:
                    s.BigHeadDelta = new[] { new Vector2(100, 100), new Vector2(70, 70) };
                    s.NormalHeadDelta = new[] { new Vector2(80, 80), new Vector2(70, 70) };
                    // Both arrays already have five zeroed entries from the size table. The y
                    // values run 120, 60, 0, -60 and -120.
                    for (int i = 0; i < 5; i++) s.HBdyPosition[i] = s.NBdyPosition[i] = new Vector3(0, 120 - 60 * i, 0);
                    s.NormalSizeDelta = new Vector2(70, 70);
                    s.FirstPosition = new Vector3(0, 120, 0);
                    s.BodySpacing = 60;
                    break;
                case ShopItems s:
                    // Moved after the fill, which created both objects under the owner.
                    s.skinParentTrans.SetParent(s.scroll.transform, false);
                    break;
                case global::GameView v:
                    // Starts invisible and lets taps through, so clicks on the reward objects
                    // under it are ignored until the script changes it.
                    v.adRewardCG.alpha = 0;
                    v.adRewardCG.blocksRaycasts = false;
                    break;
                case SwitchLanguage s:
                    // The caption Label is made after the fill, since the fill has no entry for
                    // the dropdown's caption.
                    s.dropDownItem.captionText = Node("Label", s.dropDownItem.transform, typeof(Text)).GetComponent<Text>();
                    // The scene's wiring: a value change of the dropdown calls ChangeValue.
                    s.dropDownItem.onValueChanged.AddPersistentListener(s, "ChangeValue");
                    break;
            }
        }
    }
}
