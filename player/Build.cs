// The player's object building, in place of the scene and prefab files an engine would load:
// UI nodes, and a generic fill of a component's serialized fields with child objects named
// after the fields, steered by a few tables (array sizes, parents, inactive objects).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Build
    {
        // Array sizes by "DeclaringType.field"; other arrays stay empty (never null, as in Unity).
        static readonly Dictionary<string, int> Sizes = new Dictionary<string, int>
        {
            ["NiuDanSkin.Body"] = 5, ["NiuDanSkin.BigHeadDelta"] = 2, ["NiuDanSkin.NormalHeadDelta"] = 2,
            ["NiuDanSkin.HBdyPosition"] = 5, ["NiuDanSkin.NBdyPosition"] = 5,
            ["NiuDanManager.rigidbody2Ds"] = 5,
        };

        // The field's object goes under the object of another field of the same component.
        static readonly Dictionary<string, string> Under = Pairs(
            "StartView", "removeAdText>removeAdBtn restoreText>restorePanel restoreBtnText>restorePanel startText>startBtn shopRedDot>shopBtn chanllengeRedDot>chanllengeBtn",
            "NiuDanManager", "eggButton>eggButtonObj playTimerText>eggButtonObj niudanText>eggButtonObj startPlayButton>NiuDanPanel doingButton>NiuDanPanel " +
                "yaoGan>NiuDanPanel niudanjiText>NiuDanPanel getRewardPanel>NiuDanPanel rigidbody2Ds>NiuDanPanel startButtonText>startPlayButton doingButtonText>doingButton",
            "ShopView", "Times>watchAdAndDown watchAdPrice>watchAdAndDown unlockAll>allUnlock unlockAllPrice>allUnlock skinButtonText>skinButtonImage themeButtonText>themeButtonImage",
            "EndView", "reviveBtnObj>reviveObj reviveBtn>reviveObj reviveTimesText>reviveObj endRevive>reviveBtn continueBtn>continueObj continueText>continueObj " +
                "endContinue>continueBtn removeAds>endPanel rank>endPanel rate>endPanel shop>endPanel shareBtn>endPanel allUnlock>endPanel endRestart>endPanel " +
                "endBack>endPanel adWatchGo>endPanel feihuaPanel>endPanel endUnlockAll>allUnlock endUnlockAllPrice>allUnlock coinText>coinTextGo coinAddAnim>coinTextGo " +
                "coinAddHint>coinTextGo scroll>skinsGo",
            "GameView", "adRewardGO0>adRewardCG adRewardGO1>adRewardCG adRewardGO2>adRewardCG adRewardGO3>adRewardCG adRewardCornerImage1>adRewardGO1 " +
                "adRewardCornerImage2>adRewardGO2 adRewardCornerImage3>adRewardGO3",
            "NewPlayControl", "courseText1>Course1 hand>Course1 courseText2>Course2",
            "PromitView", "ToastText>ToastObj HintText>HintObj YesBtnText>HintObj NoBtnText>HintObj freeCoin>dicfeCoin2",
            "EndView2", "reviveText>reviveBtn",
            "GameView2", "propContent>boxContent");

        // Made inactive, as the scripts expect them at first.
        static readonly HashSet<string> Off = new HashSet<string>(Split(
            "StartView.restorePanel StartView.christmasSnow StartView.titleBorder StartView.shopRedDot StartView.chanllengeRedDot " +
            "NiuDanManager.NiuDanPanel NiuDanManager.getRewardPanel NiuDanManager.doingButton ShowLoading.overlay UISceneManager.sceneMask " +
            "GameView2.shotPointer GameView2.ballNumText GameView2.flashImage Skin.Board Skin.LockImg Skin.SkinPriceText ChallengePopUpManager.popUp " +
            "ChallengePopUpManager.itemTemplate"));

        // Left alone: state the scripts set, and prefab references (set by the scene code).
        static readonly HashSet<string> Skip = new HashSet<string>(Split(
            "UISceneManager.curSceneObj UISceneManager.preSceneObj UISceneManager.lastLockImg ShopItems.skins ShowedList.skins ColliderMessage.target " +
            "ShopItems.skinPrefab ShowedList.skinPrefab"));

        static string[] Split(string s) => s.Split(' ', StringSplitOptions.RemoveEmptyEntries);

        static Dictionary<string, string> Pairs(params string[] typeAndPairs)
        {
            var d = new Dictionary<string, string>();
            for (int i = 0; i < typeAndPairs.Length; i += 2)
                foreach (var p in Split(typeAndPairs[i + 1]))
                    d[typeAndPairs[i] + "." + p.Split('>')[0]] = p.Split('>')[1];
            return d;
        }

        /// <summary>Hooks of the scene code: before and after the generic fill of a game component.</summary>
        public static Action<Component> Before = c => { }, After = c => { };

        /// <summary>A UI object (RectTransform) under parent (or a root), with these components.</summary>
        public static GameObject Node(string name, Transform parent, params Type[] components)
        {
            var go = new GameObject(name, typeof(RectTransform));
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (var t in components) go.AddComponent(t);
            return go;
        }

        public static GameObject Node(string name, Transform parent, bool active, params Type[] components)
        {
            var go = Node(name, parent, components);
            go.SetActive(active);
            return go;
        }

        /// <summary>Adds a game component to go and fills its fields.</summary>
        public static T Add<T>(GameObject go) where T : Component => (T)Add(go, typeof(T));

        public static Component Add(GameObject go, Type type)
        {
            var c = go.AddComponent(type);
            Setup(c);
            return c;
        }

        public static void Setup(Component c)
        {
            Before(c);
            Fill(c);
            After(c);
        }

        static bool IsGame(Type t) => t.Assembly == typeof(PrefData).Assembly;

        static bool IsNull(object v) => v == null || (v is UnityEngine.Object o && o == null);

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            var list = new List<FieldInfo>();
            for (; t != null && IsGame(t); t = t.BaseType)
                list.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => f.IsPublic || f.GetCustomAttributes().Any(a => a.GetType().Name == "SerializeField")));
            return list;
        }

        static bool Fillable(Type t) => t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);

        /// <summary>
        /// Every null serialized field of a scene type gets an object: a child named after the field
        /// (an Image, a Text, a Button...), or the component on the owner itself for physics fields.
        /// Strings, lists and arrays get empty values, as Unity's serialization gives.
        /// </summary>
        public static void Fill(Component c)
        {
            foreach (var f in Fields(c.GetType())) FillField(c, f);
        }

        static void FillField(Component c, FieldInfo f)
        {
            string key = f.DeclaringType.Name + "." + f.Name;
            var t = f.FieldType;
            var v = f.GetValue(c);
            if (Skip.Contains(key) || !IsNull(v) && !(v is Array a0 && a0.Length == 0 && Sizes.ContainsKey(key))) return;
            if (t == typeof(string)) f.SetValue(c, "");
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
            else if (t.IsArray)
            {
                var e = t.GetElementType();
                var arr = Array.CreateInstance(e, Sizes.TryGetValue(key, out int n) ? n : 0);
                f.SetValue(c, arr);
                if (Fillable(e))
                    for (int i = 0; i < n; i++) arr.SetValue(Make(c, key, f.Name + i, e, Parent(c, key), true), i);
            }
            else if (Fillable(t))
            {
                var o = Make(c, key, f.Name, t, Parent(c, key), false);
                f.SetValue(c, o);
                if (Off.Contains(key)) Obj(o).SetActive(false);
            }
        }

        static Transform Parent(Component c, string key)
        {
            if (!Under.TryGetValue(key, out var name)) return c.transform;
            var f = c.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (IsNull(f.GetValue(c))) FillField(c, f);
            return Obj(f.GetValue(c)).transform;
        }

        public static GameObject Obj(object o) => o is GameObject g ? g : ((Component)o).gameObject;

        static UnityEngine.Object Make(Component owner, string key, string name, Type t, Transform parent, bool element)
        {
            if (!element && (t == typeof(Rigidbody2D) || typeof(Collider2D).IsAssignableFrom(t)))
                return owner.GetComponent(t) ?? owner.gameObject.AddComponent(Concrete(t));
            if (IsGame(t) && Find(owner.transform.root, t) is Component existing) return existing;
            bool button = name.IndexOf("btn", StringComparison.OrdinalIgnoreCase) >= 0 || name.IndexOf("button", StringComparison.OrdinalIgnoreCase) >= 0;
            var go = Node(name, parent);
            if (!typeof(Graphic).IsAssignableFrom(t)) go.AddComponent<Image>();
            if (t == typeof(GameObject)) { if (button) go.AddComponent<Button>(); return go; }
            if (t == typeof(Transform) || t == typeof(RectTransform)) { if (button) go.AddComponent<Button>(); return go.transform; }
            var comp = go.GetComponent(t) ?? go.AddComponent(Concrete(t));
            if (comp is Rigidbody2D rb)
            {
                rb.simulated = false;
                go.AddComponent<CircleCollider2D>().radius = 20;
            }
            if (IsGame(t)) Setup(comp);
            return comp;
        }

        static Type Concrete(Type t) => t == typeof(Collider2D) ? typeof(BoxCollider2D) : t == typeof(Graphic) ? typeof(Image) : t;

        /// <summary>The first component of type t in the tree under root (itself included).</summary>
        public static Component Find(Transform root, Type t)
        {
            var c = root.GetComponent(t);
            if (c != null) return c;
            for (int i = 0; i < root.childCount; i++)
                if (Find(root.GetChild(i), t) is Component found) return found;
            return null;
        }
    }
}
