// The shared fixture: each test boots the game as the player does, in a fresh data folder, runs
// typed commands and reads the log (Debug.Log lines, toasts, the SDK stand-ins' lines).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public abstract class GameTest : IDisposable
    {
        protected const string Parent = "Canvas/SceneParent/";
        protected const string Start = Parent + "StartView(Clone)";
        protected const string End = Parent + "EndView(Clone)";
        protected const string Ball = Parent + "GameView2(Clone)";
        protected const string Hud = Ball + "/GameView";
        protected const string Shop = Parent + "ShopView(Clone)";
        protected const string NiuDan = Start + "/NiuDanManager";

        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        protected readonly List<string> Log = new List<string>();
        int mark;

        protected GameTest()
        {
            Engine.LogOutput = Log.Add;
            com.tj.sdk.TJGooglePurchase.PayForTests = false;
            com.tj.sdk.TJGooglePurchase.Owned.Clear();
            com.tj.sdk.TJGooglePlay.Best.Clear();
            com.tj.sdk.TJGooglePlay.Connected = false;
        }

        public void Dispose()
        {
            com.tj.sdk.TJGooglePurchase.PayForTests = false;
            Engine.LogOutput = Console.WriteLine;
            try { Directory.Delete(Dir, true); } catch (IOException) { }
            Assert.DoesNotContain(Log, l => l.StartsWith("[exception]") || l.StartsWith("[error]") || l.StartsWith("error:"));
        }

        /// <summary>Starts the game (again) on this test's data folder, after saving the given PlayerPrefs.</summary>
        protected void Boot(int seed = 1, params (string key, object value)[] prefs)
        {
            if (prefs.Length > 0)
            {
                Engine.Reset(Dir);
                foreach (var (key, value) in prefs)
                {
                    if (value is int i) PlayerPrefs.SetInt(key, i);
                    else PlayerPrefs.SetString(key, (string)value);
                }
                PlayerPrefs.Save();
            }
            Player.Game.Boot(Dir, seed);
        }

        /// <summary>Runs typed commands as the player does; their output joins the log.</summary>
        protected string Run(params string[] lines)
        {
            var w = new StringWriter();
            foreach (var line in lines)
                Commands.Run(line, w);
            string text = w.ToString();
            Log.AddRange(text.Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')));
            return text;
        }

        protected string Click(string path, string method, object arg = null) => Run("click " + path + " " + method + (arg == null ? "" : " " + arg));

        protected void Wait(float seconds) => Run("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));

        /// <summary>Steps up to limit seconds until done holds; fails if it never does.</summary>
        protected void WaitFor(Func<bool> done, float limit = 60)
        {
            for (float t = 0; !done(); t += 0.25f)
            {
                Assert.True(t < limit, "timed out");
                Engine.WaitSeconds(0.25f);
            }
        }

        /// <summary>Log lines from the last Mark on.</summary>
        protected void Mark() => mark = Log.Count;
        protected IEnumerable<string> Recent => Log.Skip(mark);
        protected bool Logged(string part) => Recent.Any(l => l.Contains(part));
        protected int Count(string part) => Recent.Count(l => l.Contains(part));

        protected static GameObject Shown(string path) => Commands.Resolve(path);
        protected static T Get<T>(string path) where T : Component => Shown(path)?.GetComponent<T>();
        protected static string TextAt(string path) => Get<Text>(path).text;
        protected static bool On(string path) => Shown(path) != null;

        /// <summary>A snake run from the start menu, held straight until the snake is gone and the end screen shows.</summary>
        protected void RunSnakeToEnd()
        {
            Click(Start + "/snakeStartBtn", "StartSnakeButtonClick");
            WaitFor(() => On(End));
        }

        /// <summary>A ball-mode run from the start menu, with the best score that unlocks it.</summary>
        protected void StartBallMode(int seed = 1, params (string key, object value)[] prefs)
        {
            Boot(seed, prefs.Append(("BestScore", (object)150)).ToArray());
            Click(Start + "/ballStartBtn", "StartBallButtonClick");
            Run("frames 2");
        }

        /// <summary>One shot aimed at the screen point (x, y); waits for the turn to end (a new row, or game over).</summary>
        protected void Shoot(float x = 0.5f, float y = 0.6f)
        {
            int row = GameView2.Instance.passRow;
            Run(FormattableString.Invariant($"press {x} {y}"), FormattableString.Invariant($"release {x} {y}"));
            WaitFor(() => GameView2.Instance.passRow != row && !Shown(Ball + "/NewPlayControl") || On(Parent + "EndView2(Clone)"));
            Run("frames 2");
        }

        /// <summary>One shot from the balls' place at the target, by a pointer on the line to it.</summary>
        protected void ShootAt(Transform target)
        {
            Vector2 shot = GameView2.Instance.shotPosition, to = target.position / 0.01f;
            float k = Mathf.Min(0.5f, (500 - shot.y) / (to.y - shot.y));
            Vector2 p = shot + (to - shot) * k;
            Shoot(p.x / 720 + 0.5f, p.y / 1280 + 0.5f);
        }
    }
}
