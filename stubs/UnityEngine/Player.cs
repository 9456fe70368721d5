// Stand-in for the Unity engine (UnityEngine): the player loop. It keeps the scene's objects,
// delivers script messages by reflection in Unity's order, runs coroutines and ends destroyed
// objects at the end of each frame. When paced, each frame lasts its step of real time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Player
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static float fixedAccumulator;
        internal static bool quitRequested;
        /// <summary>Set by the host: frames keep real time, as in Unity's player.</summary>
        internal static bool paced;
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double nextFrame;

        /// <summary>While true, new objects and components get no messages (the scene and prefabs are being built).</summary>
        public static bool Building { get; set; }
        public static bool QuitRequested { get { return quitRequested; } }

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static IEnumerable<GameObject> SceneObjects()
        {
            for (int i = 0; i < objects.Count; i++)
                if (!objects[i].isAsset && !objects[i].destroyed) yield return objects[i];
        }
        public static IEnumerable<GameObject> Roots() { return SceneObjects().Where(g => g.transform.parent == null); }

        /// <summary>Marks a built hierarchy as a prefab asset and registers it under a Resources path.</summary>
        public static GameObject MakePrefab(string path, GameObject go)
        {
            foreach (var t in Subtree(go.transform)) t.gameObject.isAsset = true;
            if (path != null) Resources.Register(path, go);
            return go;
        }

        internal static IEnumerable<Transform> Subtree(Transform t)
        {
            yield return t;
            foreach (var c in t.children.ToArray())
                foreach (var d in Subtree(c)) yield return d;
        }

        static bool Live(GameObject go) { return !go.isAsset && !go.destroyed && !Building; }

        internal static Dictionary<GameObject, bool> ActiveStates(GameObject root)
        {
            return Subtree(root.transform).ToDictionary(t => t.gameObject, t => t.gameObject.activeInHierarchy);
        }

        internal static void ActiveChanged(GameObject root, Dictionary<GameObject, bool> before)
        {
            foreach (var t in Subtree(root.transform))
            {
                var go = t.gameObject;
                if (!Live(go)) continue;
                bool now = go.activeInHierarchy;
                if (before.TryGetValue(go, out var was) && was == now) continue;
                if (now) Wake(go);
                else
                    foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                        if (mb.enableSent) { mb.enableSent = false; StopCoroutines(mb, null); Send(mb, "OnDisable"); }
            }
        }
        internal static void Reparented(Transform t, Dictionary<GameObject, bool> before) { ActiveChanged(t.gameObject, before); }

        static void Wake(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (!go.activeInHierarchy) return;
                if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
                if (mb.enabled && !mb.enableSent && go.activeInHierarchy && !mb.destroyed) { mb.enableSent = true; Send(mb, "OnEnable"); }
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (Live(c.gameObject) && c.gameObject.activeInHierarchy && c is MonoBehaviour) Wake(c.gameObject);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!Live(mb.gameObject) || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled) Wake(mb.gameObject);
            else if (mb.enableSent) { mb.enableSent = false; Send(mb, "OnDisable"); }
        }

        /// <summary>Wakes every active scene object built so far (Awake, OnEnable), as loading a scene does.</summary>
        public static void LoadScene()
        {
            Building = false;
            foreach (var go in SceneObjects().ToArray())
                if (go.activeInHierarchy) Wake(go);
        }

        /// <summary>Runs the [RuntimeInitializeOnLoadMethod] methods, loads the built scene, then the after-load methods.</summary>
        public static void Start()
        {
            quitRequested = false;
            RunInitializers(RuntimeInitializeLoadType.BeforeSceneLoad);
            LoadScene();
            RunInitializers(RuntimeInitializeLoadType.AfterSceneLoad);
        }

        static void RunInitializers(RuntimeInitializeLoadType when)
        {
            var self = typeof(Player).Assembly.GetName().Name;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm != typeof(Player).Assembly && !asm.GetReferencedAssemblies().Any(a => a.Name == self)) continue;
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in types)
                    foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() is var a && a != null && a.loadType == when)
                            Invoke(null, m, new object[0]);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (methods.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
            {
                var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && (m.GetParameters().Length == argc || m.GetParameters().Length == 0)).ToList();
                found = candidates.FirstOrDefault(m => m.GetParameters().Length == argc) ?? candidates.FirstOrDefault();
            }
            methods[key] = found;
            return found;
        }

        internal static bool Send(MonoBehaviour mb, string name, params object[] args)
        {
            var m = FindMethod(mb.GetType(), name, args.Length);
            if (m == null) return false;
            Invoke(mb, m, m.GetParameters().Length == 0 ? new object[0] : args);
            return true;
        }

        static void Invoke(object target, MethodInfo m, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); Console.Error.WriteLine(e.InnerException); }
        }

        internal static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in SceneObjects())
                foreach (var c in go.components)
                    if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy; }

        static void Broadcast(string message)
        {
            foreach (var mb in Behaviours())
            {
                if (!Runs(mb)) continue;
                if (!mb.started) { mb.started = true; Send(mb, "Start"); if (!Runs(mb)) continue; }
                Send(mb, message);
            }
        }

        /// <summary>Runs one frame: Start, FixedUpdate with physics, Update, coroutines, LateUpdate, visibility, destroys.</summary>
        public static void Frame()
        {
            if (paced)
            {
                double now = clock.Elapsed.TotalSeconds;
                if (now < nextFrame) Thread.Sleep(TimeSpan.FromSeconds(nextFrame - now));
                nextFrame = Math.Max(nextFrame, now) + Time.frameStep;
            }
            // Every frame adds the fixed frameStep to the clocks, whatever the real frame length,
            // unlike Unity, which advances by the measured frame time. Pacing only sleeps so that
            // real time keeps up.
            Time.frameCount++;
            Time.unscaledTime += Time.frameStep;
            Time.time += Time.frameStep * Time.timeScale;
            foreach (var mb in Behaviours())
                if (Runs(mb) && !mb.started) { mb.started = true; Send(mb, "Start"); }
            fixedAccumulator += Time.frameStep * Time.timeScale;
            while (fixedAccumulator >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixed = true;
                try { Broadcast("FixedUpdate"); Physics2D.Step(); }
                finally { Time.inFixed = false; }
            }
            Broadcast("Update");
            RunCoroutines();
            Broadcast("LateUpdate");
            Camera.UpdateVisibility();
            ProcessDestroys();
            Input.EndFrame();
        }

        /// <summary>Runs frames for the given seconds of unscaled time, or until the application quits.</summary>
        public static void Wait(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.frameStep);
            for (int i = 0; i < frames && !quitRequested; i++) Frame();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, methodName = name };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (var co in coroutines)
                if (co.owner == owner && (name == null || co.methodName == name)) co.done = true;
        }

        static void Step(Coroutine co)
        {
            co.startFrame = Time.frameCount;
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Console.Error.WriteLine(e); co.done = true; break; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waiting = WaitFor(y);
                break;
            }
        }

        static Func<bool> WaitFor(object y)
        {
            switch (y)
            {
                case WaitForSeconds w: { float until = Time.time + w.seconds; return () => Time.time >= until - 1e-5f; }
                // In Unity this waits real time. Here unscaledTime is the simulated clock, so the
                // wait ends after enough frames of frameStep have run.
                case WaitForSecondsRealtime w: { float until = Time.unscaledTime + w.seconds; return () => Time.unscaledTime >= until - 1e-5f; }
                case Coroutine c: return () => c.done;
                case AsyncOperation op: return () => op.isDone;
                default: return () => true;
            }
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (co.startFrame < Time.frameCount && co.waiting()) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null)) pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void ProcessDestroys()
        {
            var due = pendingDestroys.Where(p => p.Value <= Time.time + 1e-5f).ToList();
            pendingDestroys.RemoveAll(p => due.Contains(p));
            foreach (var p in due) DestroyNow(p.Key);
        }

        /// <summary>
        /// Plain Objects such as ScriptableObjects are only marked destroyed here and get no
        /// OnDisable or OnDestroy, which Unity sends them.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = Subtree(go.transform).Select(t => t.gameObject).ToList();
                foreach (var g in all)
                    foreach (var c in g.components.ToArray()) EndComponent(c);
                foreach (var g in all) g.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.RemoveAll(o => o.destroyed);
            }
            else if (obj is Transform) Debug.LogError("Can't destroy Transform component.");
            else if (obj is Component c)
            {
                EndComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void EndComponent(Component c)
        {
            if (c is MonoBehaviour mb && !mb.gameObject.isAsset)
            {
                StopCoroutines(mb, null);
                if (mb.enableSent) { mb.enableSent = false; Send(mb, "OnDisable"); }
                if (mb.awoken) Send(mb, "OnDestroy");
            }
            c.destroyed = true;
        }
    }
}
