// Stand-in for the Unity engine's player loop (a host that is not rebuilt): scenes, frames, coroutines, time,
// input, the application, PlayerPrefs, the log and WWW.
namespace UnityEngine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Reflection;

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitingFor;
        internal float until;
        internal int steppedAt;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // The frame loop, run by the host: all of a scene's objects exist before the first Awake, Start runs before a
    // behaviour's first Update, and an exception in a script is logged while the frame goes on.
    public static class Engine
    {
        /// <summary>
        /// Every frame advances time by this fixed 0.02 seconds times Time.timeScale, whereas
        /// Unity's deltaTime follows the real time between frames.
        /// </summary>
        public const float Step = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(float at, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static List<Action> later = new List<Action>();
        static readonly List<GameObject> toDestroy = new List<GameObject>();
        static int frame;
        static bool loading;
        internal static string sceneToLoad;
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static void PressKey(KeyCode key) { keysUp.Add(key); }

        public static T[] Active<T>() where T : Component
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        // Destroys every object, those kept across loads too, and starts time again: for tests.
        public static void Reset()
        {
            foreach (var o in objects.Where(o => o.transform.parent == null).ToArray()) DestroyNow(o);
            coroutines.Clear();
            invokes.Clear();
            contacts.Clear();
            later.Clear();
            keysUp.Clear();
            sceneToLoad = null;
            Time.time = 0;
            Time.timeScale = 1;
        }

        public static void LoadScene(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.Log("Level '" + name + "' couldn't be loaded because it is not registered.");
                return;
            }
            foreach (var o in objects.Where(o => o.transform.parent == null && !o.dontDestroy).ToArray()) DestroyNow(o);
            Application.loadedLevelName = name;
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (var o in objects.Where(o => o.transform.parent == null).ToArray()) Refresh(o);
            DestroyPending();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Step); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            frame++;
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            var due = later;
            later = new List<Action>();
            foreach (var action in due) action();
            foreach (var mb in Behaviours().Where(b => !b.started))
            {
                mb.started = true;
                Call(mb, "Start");
            }
            Physics();
            foreach (var mb in Behaviours().Where(b => b.started)) Call(mb, "Update");
            foreach (var c in coroutines.ToArray()) if (!c.done && c.steppedAt < frame && Ready(c)) Advance(c);
            foreach (var i in invokes.Where(i => i.at <= Time.time).ToArray())
            {
                invokes.Remove(i);
                if (i.target) Call(i.target, i.method);
            }
            foreach (var mb in Behaviours().Where(b => b.started)) Call(mb, "LateUpdate");
            foreach (var r in objects.SelectMany(o => o.components.OfType<Renderer>()).ToArray())
            {
                // Visibility here follows only whether the object is active in the hierarchy,
                // while in Unity a renderer becomes visible when a camera sees it.
                if (r.isVisible == r.gameObject.activeInHierarchy) continue;
                r.isVisible = !r.isVisible;
                r.SendMessage(r.isVisible ? "OnBecameVisible" : "OnBecameInvisible");
            }
            keysUp.Clear();
            DestroyPending();
            if (sceneToLoad != null)
            {
                var scene = sceneToLoad;
                sceneToLoad = null;
                LoadScene(scene);
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (var mb in Active<MonoBehaviour>())
                if (mb.live) yield return mb;
        }

        // A moving Rigidbody moves its object; a trigger and a collider with a Rigidbody meet when they come
        // within reach of each other.
        static void Physics()
        {
            // Bodies move only by their set velocity, with no gravity, drag or collision response,
            // unlike Unity, where a Rigidbody falls under gravity by default.
            foreach (var body in Active<Rigidbody>()) body.transform.position += body.velocity * Time.deltaTime;
            var colliders = Active<Collider>();
            var bodies = colliders.Select(BodyOf).ToArray();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!(a.isTrigger || b.isTrigger) || bodies[i] == bodies[j]) continue;
                    bool meet = Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius;
                    if (meet ? !contacts.Add((a, b)) : !contacts.Remove((a, b))) continue;
                    a.SendMessage(meet ? "OnTriggerEnter" : "OnTriggerExit", b);
                    b.SendMessage(meet ? "OnTriggerEnter" : "OnTriggerExit", a);
                }
        }

        static Rigidbody BodyOf(Component c)
        {
            var t = c.transform;
            while (t.parent != null && t.GetComponent<Rigidbody>() == null) t = t.parent;
            return t.GetComponent<Rigidbody>();
        }

        internal static void Refresh(GameObject o)
        {
            if (loading) return;
            bool active = o.activeInHierarchy;
            foreach (var mb in o.components.OfType<MonoBehaviour>().ToArray()) Wake(mb, active);
            foreach (var child in o.transform.children.ToArray()) Refresh(child.gameObject);
        }

        // Awake once the object is active, then OnEnable or OnDisable as the behaviour comes alive or stops.
        internal static void Wake(MonoBehaviour mb, bool active)
        {
            if (loading) return;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            bool live = active && mb.enabled;
            if (live == mb.live) return;
            mb.live = live;
            if (!active) StopCoroutines(mb);
            Call(mb, live ? "OnEnable" : "OnDisable");
        }

        internal static void Destroy(GameObject o) { toDestroy.Add(o); }

        static void DestroyPending()
        {
            foreach (var o in toDestroy.ToArray()) if (!o.destroyed) DestroyNow(o);
            toDestroy.Clear();
        }

        static void DestroyNow(GameObject o)
        {
            foreach (var child in o.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (var mb in o.components.OfType<MonoBehaviour>())
            {
                StopCoroutines(mb);
                if (mb.live) Call(mb, "OnDisable");
                if (mb.awoken) Call(mb, "OnDestroy");
                mb.live = false;
            }
            foreach (var c in o.components) c.destroyed = true;
            o.destroyed = true;
            o.transform.parent = null;
            objects.Remove(o);
        }

        internal static void Call(MonoBehaviour mb, string name, object value = null)
        {
            var key = (mb.GetType(), name);
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (var t = mb.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[key] = method;
            }
            if (method == null) return;
            object result;
            try { result = method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException, mb.GetType().Name + "." + name);
                return;
            }
            if (result is IEnumerator routine) StartCoroutine(mb, routine);
        }

        static void LogException(Exception e, string where)
        {
            Debug.Log(e.GetType().Name + ": " + e.Message + " (in " + where + ")");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines.Where(c => c.owner == (object)owner).ToArray())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        static bool Ready(Coroutine c)
        {
            if (c.waitingFor is WaitForSeconds) return Time.time >= c.until;
            if (c.waitingFor is Coroutine inner) return inner.done;
            return true;
        }

        static void Advance(Coroutine c)
        {
            c.steppedAt = frame;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e)
            {
                LogException(e, c.owner.GetType().Name + " coroutine");
                more = false;
            }
            if (!more)
            {
                c.done = true;
                coroutines.Remove(c);
                return;
            }
            c.waitingFor = c.routine.Current;
            if (c.waitingFor is WaitForSeconds wait) c.until = Time.time + wait.seconds;
        }

        internal static void Invoke(MonoBehaviour target, string method, float delay) { invokes.Add((Time.time + delay, target, method)); }

        // Runs an action at the start of the next frame.
        internal static void Later(Action action) { later.Add(action); }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>
        /// Only keys given to Engine.PressKey count, and only during the next frame, while Unity
        /// reads real key releases.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return Engine.keysUp.Contains(key); }
    }

    public static class Application
    {
        public static string loadedLevelName;

        // The level loads at the end of the frame.
        public static void LoadLevel(string name) { Engine.sceneToLoad = name; }

        /// <summary>
        /// Prints the address instead of opening it in the default browser as Unity does.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    public static class SystemInfo
    {
        public static int graphicsShaderLevel;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    // Kept in a text file, key=value a line, named by the PLAYERPREFS setting (default PlayerPrefs.txt here).
    public static class PlayerPrefs
    {
        static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; } }

        static Dictionary<string, string> Read()
        {
            if (!File.Exists(FilePath)) return new Dictionary<string, string>();
            return File.ReadAllLines(FilePath).Where(l => l.Contains('=')).Select(l => l.Split('=', 2)).ToDictionary(p => p[0].Trim(), p => p[1].Trim());
        }

        static void Write(Dictionary<string, string> prefs) { File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value)); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v;
            int i;
            return Read().TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
        }

        /// <summary>
        /// Each SetInt rewrites the whole file at once, while Unity keeps changes in memory and
        /// writes them on quit or on PlayerPrefs.Save.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value.ToString();
            Write(prefs);
        }

        public static void DeleteAll() { Write(new Dictionary<string, string>()); }
    }

    // A request goes through the proxy that the WWW_PROXY setting names, and is waited on as it is made.
    public sealed class WWW
    {
        public readonly string text = "", error;
        readonly byte[] bytes = new byte[0];

        public WWW(string url)
        {
            var proxy = Environment.GetEnvironmentVariable("WWW_PROXY");
            var handler = new HttpClientHandler { UseProxy = proxy != null, Proxy = proxy == null ? null : new WebProxy(proxy) };
            try
            {
                using (var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
                using (var response = client.GetAsync(url).Result)
                {
                    if (!response.IsSuccessStatusCode) throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
                    bytes = response.Content.ReadAsByteArrayAsync().Result;
                    text = System.Text.Encoding.UTF8.GetString(bytes);
                }
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }

        /// <summary>
        /// Always true because the constructor waits for the response, while in Unity WWW downloads
        /// in the background and isDone turns true only when it finishes.
        /// </summary>
        public bool isDone { get { return true; } }

        // Takes the size of a PNG image; what the pixels hold is not kept.
        public void LoadImageIntoTexture(Texture2D texture)
        {
            if (bytes.Length < 24 || bytes[1] != 'P' || bytes[2] != 'N' || bytes[3] != 'G') return;
            texture.width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
            texture.height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
        }
    }
}
