// Stand-in for Unity's player loop: the host (or a test) drives frames; each frame runs Start,
// Update, due Invokes, coroutines, LateUpdate, end-of-frame coroutines, then a pending scene load.
// Also Time, Debug, Application and SystemInfo as the scripts read them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine.StandIn
{
    public static class Player
    {
        internal class InvokeEntry
        {
            public readonly string Method;
            public float Due;
            public readonly float Repeat;
            public InvokeEntry(string method, float due, float repeat) { Method = method; Due = due; Repeat = repeat; }
        }

        /// <summary>True while a scene is being built: Awake waits until the scene is complete.</summary>
        public static bool Loading { get; internal set; }
        /// <summary>Set by Application.Quit; the host ends its loop.</summary>
        public static bool QuitRequested { get; internal set; }
        /// <summary>Every URL the scripts opened with Application.OpenURL.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();

        /// <summary>Clears every object and the clock (used before each test).</summary>
        public static void Reset()
        {
            foreach (var g in GameObject.all.ToList()) g.DestroyObject();
            GameObject.all.Clear();
            GameObject.scripts.Clear();
            SceneManagement.SceneManager.Clear();
            Time.time = 0; Time.deltaTime = 0; Time.frameCount = 0;
            QuitRequested = false;
            OpenedUrls.Clear();
            Input.EndFrame();
            PlayerPrefs.Reload();
        }

        /// <summary>Runs one frame of <paramref name="deltaTime"/> seconds.</summary>
        public static void Step(float deltaTime)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var behaviours = Behaviours().ToList();
            foreach (var b in behaviours.Where(b => !b.started))
                if (Alive(b)) { b.started = true; Messages.Send(b, "Start"); }
            BoxCollider2D.Contacts();
            foreach (var b in behaviours.Where(b => b.started && Messages.Find(b.GetType(), "Update") != null))
                if (Alive(b)) Messages.Send(b, "Update");
            foreach (var b in behaviours.Where(b => b.invokes.Count > 0))
            {
                foreach (var i in b.invokes.Where(i => i.Due <= Time.time).ToList())
                {
                    if (!Alive(b)) break;
                    if (i.Repeat >= 0) i.Due += Math.Max(i.Repeat, 0.0001f); else b.invokes.Remove(i);
                    var m = Messages.Find(b.GetType(), i.Method);
                    try { m?.Invoke(b, null); }
                    catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
                }
            }
            RunCoroutines(false);
            foreach (var b in behaviours.Where(b => b.started && Messages.Find(b.GetType(), "LateUpdate") != null))
                if (Alive(b)) Messages.Send(b, "LateUpdate");
            RunCoroutines(true);
            Input.EndFrame();
            UI.Selectable.EndFrame();
            SceneManagement.SceneManager.EndFrame();
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in GameObject.scripts.Where(b => b.coroutines.Count > 0).SelectMany(b => b.coroutines).ToList())
                if (!co.done && co.Ready(endOfFrame)) co.Advance();
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return GameObject.scripts.Where(b => b.enabled && b.awoken && b.gameObject.activeInHierarchy);
        }
        private static bool Alive(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        /// <summary>Runs frames of <paramref name="step"/> seconds until the condition holds or the
        /// frame count runs out. While a web request is in flight no frame runs (a fast network), so
        /// engine time does not race ahead of the server's answers.</summary>
        public static bool RunUntil(Func<bool> condition, float step = 0.05f, int maxFrames = 2000)
        {
            var limit = DateTime.UtcNow.AddSeconds(60);
            for (int i = 0; i < maxFrames && !QuitRequested; i++)
            {
                while (pendingRequests > 0 && DateTime.UtcNow < limit) System.Threading.Thread.Sleep(1);
                if (condition()) return true;
                Step(step);
            }
            return condition();
        }
        internal static int pendingRequests;

        /// <summary>Every active object's path and components, depth first, roots in creation order.</summary>
        public static IEnumerable<(string path, GameObject obj)> ActiveObjects()
        {
            foreach (var root in GameObject.Live().Where(g => g.transform.parent == null && g.activeInHierarchy))
                foreach (var g in root.Subtree().Where(g => g.activeInHierarchy))
                    yield return (g.transform.Path(), g);
        }
        public static GameObject FindPath(string path)
        {
            return GameObject.Live().FirstOrDefault(g => g.transform.Path() == path);
        }
    }
}

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        /// <summary>Script logs go to standard error (or nowhere when GAME_LOG is "off").</summary>
        private static void Write(string level, object m)
        {
            if (Environment.GetEnvironmentVariable("GAME_LOG") != "off") Console.Error.WriteLine($"[{level}] {m}");
        }
        public static void Log(object message) { Write("log", message); }
        public static void LogException(Exception e) { Write("exception", e); }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static void Quit() { StandIn.Player.QuitRequested = true; }
        public static void OpenURL(string url)
        {
            StandIn.Player.OpenedUrls.Add(url);
            Console.WriteLine($"[open url] {url}");
        }
        public static string persistentDataPath { get { return PlayerPrefs.DataDir; } }
    }

    public static class SystemInfo
    {
        private static string id;
        /// <summary>A hash of the machine's ID, stable across runs as a device's is.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id != null) return id;
                var source = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
                return id = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(source))).ToLowerInvariant();
            }
        }
    }
}
