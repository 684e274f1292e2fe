// The player's typed commands, in place of a device's touches and keys: frames and waits, clicks on
// wired buttons, the pointer, the back and home keys, app pause, and the shown UI printed as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Commands
    {
        public const string Help = "commands: frames N | wait SECONDS | click PATH METHOD [ARG] | click DROPDOWN N | press X Y | move X Y | release X Y | " +
            "key escape | home | resume | screenoff | screen [ROOT] [all] | quit";

        /// <summary>
        /// Runs one command line (blank lines and # comments do nothing). Errors are written to
        /// output as one line "error: ...". Returns false once the game has ended (quit, or the game
        /// called Application.Quit).
        /// </summary>
        public static bool Run(string line, TextWriter output)
        {
            var a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0 || a[0].StartsWith("#")) return true;
            try
            {
                switch (a[0])
                {
                    case "frames": Engine.Step(int.Parse(a[1])); break;
                    case "wait": Engine.WaitSeconds(Num(a[1])); break;
                    case "click": Click(a[1], a[2], a.Length > 3 ? string.Join(" ", a.Skip(3)) : null, output); Engine.Step(1); break;
                    case "press": Engine.PointerDown(Num(a[1]), Num(a[2])); Engine.Step(1); break;
                    case "move": Engine.PointerMove(Num(a[1]), Num(a[2])); Engine.Step(1); break;
                    case "release": Engine.PointerUp(Num(a[1]), Num(a[2])); Engine.Step(1); break;
                    case "key":
                        if (a[1] != "escape") throw new CommandException("only the escape (back) key is known");
                        Engine.KeyDown(KeyCode.Escape);
                        Engine.Step(1);
                        break;
                    case "home":
                        com.tj.sdk.TJHomeWatcherReceiver.PressHome();
                        Engine.ApplicationPause(true);
                        Engine.Step(1);
                        break;
                    case "resume": Engine.ApplicationPause(false); Engine.Step(1); break;
                    case "screenoff": com.tj.sdk.TJScreenBroadcastReceiver.ScreenOff(); Engine.Step(1); break;
                    case "screen": Screen(a.Length > 1 && a[1] != "all" ? a[1] : "Canvas", a.Last() == "all", output); break;
                    case "quit": Engine.ApplicationQuit(); return false;
                    default: throw new CommandException("unknown command; " + Help);
                }
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                output.WriteLine("error: " + Describe(e));
            }
            if (Engine.QuitRequested)
            {
                output.WriteLine("the game quit");
                return false;
            }
            return true;
        }

        /// <summary>A command's own mistakes plainly; an exception of the game with where it was thrown.</summary>
        static string Describe(Exception e)
        {
            if (e is CommandException) return e.Message;
            string at = e.StackTrace?.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Contains(":line"));
            if (at == null || at.Contains(" Player.Commands."))
                return e is IndexOutOfRangeException ? "missing argument; " + Help : e.Message;
            return e.GetType().Name + ": " + e.Message + (at == null ? "" : " (" + at + ")");
        }

        class CommandException : Exception
        {
            public CommandException(string message) : base(message) { }
        }

        static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>
        /// Invokes the public METHOD on the first component, at the object or above
        /// it, that has it (game scripts first), as a wired button would; on a dropdown, METHOD is
        /// the number of the option to pick (from 0). A disabled button, or an object under a
        /// CanvasGroup that lets taps through, ignores the click.
        /// </summary>
        static void Click(string path, string method, string arg, TextWriter output)
        {
            var go = Resolve(path) ?? throw new CommandException("no shown object at " + path);
            var button = go.GetComponent<Button>();
            if (button != null && (!button.enabled || !button.interactable))
            {
                output.WriteLine("click ignored: the button at " + path + " is disabled");
                return;
            }
            for (var t = go.transform; t != null; t = t.parent)
                if (t.GetComponent<CanvasGroup>() is CanvasGroup g && g.enabled && !g.blocksRaycasts)
                {
                    output.WriteLine("click ignored: the object at " + path + " is under a CanvasGroup that does not block raycasts");
                    return;
                }
            var dropdown = go.GetComponent<Dropdown>();
            if (dropdown != null && int.TryParse(method, out int option))
            {
                if (option < 0 || option >= dropdown.options.Count) throw new CommandException("no option " + option + " in the dropdown at " + path);
                dropdown.value = option;
                return;
            }
            for (var t = go.transform; t != null; t = t.parent)
                foreach (var c in t.GetComponents<Component>().OrderBy(c => IsGame(c) ? 0 : 1))
                {
                    var m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                        .Where(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1)
                            || x.Name == method && arg == null && x.GetParameters().Length == 1 && x.GetParameters()[0].HasDefaultValue)
                        .FirstOrDefault();
                    if (m == null) continue;
                    var ps = m.GetParameters();
                    m.Invoke(c, ps.Length == 0 ? new object[0] : new[] { Arg(ps[0], arg, c) });
                    return;
                }
            throw new CommandException("no component with a public method " + method + (arg == null ? "()" : "(1 argument)") + " at " + path + " or above");
        }

        static object Arg(ParameterInfo p, string arg, Component at)
        {
            var t = p.ParameterType;
            if (arg == null) return p.DefaultValue;
            if (t == typeof(string)) return arg;
            if (t.IsEnum) return Enum.Parse(t, arg);
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                var go = Resolve(arg) ?? Named(at.transform.root, arg)
                    ?? throw new CommandException("no object " + arg + " (a path, or a name under " + at.transform.root.name + ")");
                return t == typeof(GameObject) ? go : (object)go.GetComponent(t) ?? throw new CommandException("no " + t.Name + " at " + arg);
            }
            return Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
        }

        static bool IsGame(Component c) => c.GetType().Assembly == typeof(PrefData).Assembly;

        /// <summary>
        /// An active object by path from a root, e.g. Canvas/SceneParent/StartView(Clone)/startBtn;
        /// NAME[k] picks the k-th child of that name (from 0), as the screen prints repeated names.
        /// </summary>
        public static GameObject Resolve(string path)
        {
            var parts = path.Split('/');
            var root = GameObject.Find(parts[0]);
            if (root == null || root.transform.parent != null) return null;
            var t = root.transform;
            foreach (var part in parts.Skip(1))
            {
                var m = Regex.Match(part, @"^(.*)\[(\d+)\]$");
                string name = m.Success ? m.Groups[1].Value : part;
                int k = m.Success ? int.Parse(m.Groups[2].Value) : 0;
                t = Children(t).Where(c => c.name == name).Skip(k).FirstOrDefault();
                if (t == null) return null;
            }
            return t.gameObject.activeInHierarchy ? t.gameObject : null;
        }

        static GameObject Named(Transform t, string name)
        {
            if (t.name == name && t.gameObject.activeInHierarchy) return t.gameObject;
            return Children(t).Select(c => Named(c, name)).FirstOrDefault(g => g != null);
        }

        static IEnumerable<Transform> Children(Transform t) => Enumerable.Range(0, t.childCount).Select(t.GetChild);

        /// <summary>
        /// Prints the active objects under ROOT, one a line, indented by depth: the name (NAME[k]
        /// when siblings share it), the game scripts on it, its text, "(disabled)" for a disabled
        /// button, "(faded out)" for a CanvasGroup at alpha 0, the world position of an object
        /// outside the UI (the local one of a UI body), and a script's "value", "length" or
        /// "propType" as =N. The plain picture parts of a skin preview, a box, a ball and a prop
        /// are left out unless "all" is asked.
        /// </summary>
        static void Screen(string root, bool all, TextWriter output)
        {
            var go = Resolve(root) ?? GameObject.Find(root) ?? throw new CommandException("no shown object " + root);
            var lines = new List<string>();
            Print(go.transform, go.name, 0, all, lines);
            foreach (var l in lines) output.WriteLine(l);
        }

        static void Print(Transform t, string label, int depth, bool all, List<string> lines)
        {
            if (!t.gameObject.activeSelf) return;
            int at = lines.Count;
            var sb = new StringBuilder(new string(' ', 2 * depth)).Append(label);
            var scripts = t.GetComponents<Component>().Where(IsGame).ToList();
            if (scripts.Count > 0) sb.Append(" [").Append(string.Join(", ", scripts.Select(c => c.GetType().Name))).Append(']');
            foreach (var c in scripts)
                foreach (var f in c.GetType().GetFields().Where(f => f.Name == "value" || f.Name == "length" || f.Name == "propType"))
                    sb.Append(" =").Append(f.GetValue(c));
            var text = t.GetComponent<Text>();
            bool hasText = text != null && text.enabled && !string.IsNullOrEmpty(text.text);
            if (hasText) sb.Append(": \"").Append(text.text.Replace("\n", "\\n")).Append('"');
            var button = t.GetComponent<Button>();
            if (button != null && !button.enabled) sb.Append(" (disabled)");
            var group = t.GetComponent<CanvasGroup>();
            if (group != null && group.alpha < 0.01f) sb.Append(" (faded out)");
            if (!(t is RectTransform)) sb.Append(FormattableString.Invariant($" at ({t.position.x:0.0}, {t.position.y:0.0})"));
            else if (t.GetComponent<Rigidbody2D>() != null) sb.Append(FormattableString.Invariant($" at ({t.localPosition.x:0}, {t.localPosition.y:0})"));
            lines.Add(sb.ToString());
            var children = Children(t).ToList();
            foreach (var c in children)
            {
                var same = children.Where(x => x.name == c.name).ToList();
                Print(c, same.Count > 1 ? c.name + "[" + same.IndexOf(c) + "]" : c.name, depth + 1, all, lines);
            }
            if (!all && lines.Count == at + 1 && scripts.Count == 0 && button == null && !hasText && Regex.IsMatch(t.name, "^(Body[0-9]|nameBg|boxImage|showGO|ballImage|propImage)$"))
                lines.RemoveAt(at);
        }
    }
}
