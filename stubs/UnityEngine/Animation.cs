// Stand-in for Unity's animation, maths, physics-2D and misc engine types: Animator remembers its
// parameters and triggers, AnimationCurve evaluates its keys linearly, Random is System.Random.
// No drawing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Remembers parameters and triggers; plays nothing.</summary>
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();
        public readonly HashSet<string> Triggers = new HashSet<string>();

        public void SetBool(string name, bool value) { Parameters[name] = value; }
        public void SetInteger(string name, int value) { Parameters[name] = value; }
        /// <summary>
        /// Unlike Unity, where a transition that fires on a trigger resets it, a trigger here stays
        /// set until ResetTrigger removes it.
        /// </summary>
        public void SetTrigger(string name) { Triggers.Add(name); }
        public void ResetTrigger(string name) { Triggers.Remove(name); }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        /// <summary>A curve from (0,0) to (1,1) as the editor's default ease makes it; linear here.</summary>
        public AnimationCurve() : this(new Keyframe(0, 0), new Keyframe(1, 1)) { }

        /// <summary>
        /// Unlike Unity, which blends between keys along their tangents, this joins keys with
        /// straight lines and holds the first or last value outside them.
        /// </summary>
        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0) return 0;
            var k = keys.OrderBy(x => x.time).ToArray();
            if (time <= k[0].time) return k[0].value;
            for (int i = 1; i < k.Length; i++)
                if (time <= k[i].time)
                    return k[i - 1].value + (k[i].value - k[i - 1].value) * (time - k[i - 1].time) / (k[i].time - k[i - 1].time);
            return k[k.Length - 1].value;
        }
    }

    public static class Mathf
    {
        /// <summary>
        /// Math.Clamp throws when min exceeds max, while Unity's Mathf.Clamp returns a value
        /// without throwing.
        /// </summary>
        public static float Clamp(float v, float min, float max) { return Math.Clamp(v, min, max); }
        public static int Clamp(int v, int min, int max) { return Math.Clamp(v, min, max); }
        public static float Clamp01(float v) { return Math.Clamp(v, 0f, 1f); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    }

    public static class Random
    {
        private static readonly System.Random rng = new System.Random();
        public static float value { get { return (float)rng.NextDouble(); } }
        /// <summary>min inclusive, max exclusive, as Unity's int overload; bounds given the other
        /// way round are taken in order.</summary>
        public static int Range(int min, int max) { return max == min ? min : max < min ? rng.Next(max + 1, min + 1) : rng.Next(min, max); }
    }

    public enum Space { World, Self }

    public static class Resources
    {
        /// <summary>Every live object of the type, active or not.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return GameObject.Live().SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static int sleepTimeout { get; set; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    /// <summary>Keeps its size only: there are no pixels to read.</summary>
    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
        public void Apply() { }
    }


    public class Collider2D : Behaviour { }
    /// <summary>A box of its size centred on its object's position: when two enabled boxes start
    /// to overlap, each object gets OnCollisionEnter2D naming the other (no other physics).</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        private static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        internal static void Contacts()
        {
            var boxes = FindObjectsOfType<BoxCollider2D>();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    Vector3 pa = a.transform.position, pb = b.transform.position;
                    // Unlike Unity, this needs no Rigidbody2D, and the box's size is taken without
                    // the transform's scale or rotation.
                    if (Math.Abs(pa.x - pb.x) * 2 >= a.size.x + b.size.x || Math.Abs(pa.y - pb.y) * 2 >= a.size.y + b.size.y) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (var (self, other) in new[] { (a, b), (b, a) })
                        foreach (var script in self.gameObject.GetComponents<MonoBehaviour>())
                            Messages.Send(script, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject, collider = other });
                }
            touching = now;
        }
    }
    public class Collision2D { public GameObject gameObject { get; internal set; } public Collider2D collider { get; internal set; } }

    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
}
