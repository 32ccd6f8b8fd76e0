// Stand-in for Unity's Transform hierarchy and the vector types it uses. Positions are stored,
// not rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        /// <summary>
        /// worldPositionStays is ignored and localPosition is kept, so the world position shifts
        /// with the new parent; Unity, by default and through the parent property, recomputes the
        /// local values so the world position stays.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
        }
        public Transform root { get { return _parent == null ? this : _parent.root; } }
        public int GetSiblingIndex() { return _parent == null ? 0 : _parent.children.IndexOf(this); }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        /// <summary>Finds a child by name, or by a path of names split by '/'.</summary>
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                t = t?.children.FirstOrDefault(c => c.name == part);
            }
            return t;
        }

        public void Rotate(float x, float y, float z) { eulerAngles = eulerAngles + new Vector3(x, y, z); }
        /// <summary>
        /// relativeTo is ignored, so every turn is added to the Euler angles, whereas Unity turns
        /// about the world axes for Space.World.
        /// </summary>
        public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(x, y, z); }
        public void SetSiblingIndex(int index)
        {
            if (_parent == null) return;
            _parent.children.Remove(this);
            _parent.children.Insert(Math.Clamp(index, 0, _parent.children.Count), this);
        }

        internal string Path() { return _parent == null ? name : _parent.Path() + "/" + name; }

        public Vector3 position
        {
            // Only sums the parents' local positions; Unity's position also applies each parent's
            // rotation and scale.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }
        public Vector3 eulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 one { get { return new Vector2(1, 1); } }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { t = Math.Clamp(t, 0, 1); return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t); }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return $"({x:F2}, {y:F2})"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public override string ToString() { return $"({x:F2}, {y:F2}, {z:F2})"; }
    }

    /// <summary>Keeps Euler angles only; enough for the turns the scripts read back.</summary>
    public struct Quaternion
    {
        private Vector3 euler;
        public static Quaternion identity { get { return new Quaternion(); } }
        public static Quaternion Euler(Vector3 e) { return new Quaternion { euler = new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z)) }; }
        public Vector3 eulerAngles { get { return euler; } set { euler = Euler(value).euler; } }
        private static float Wrap(float a) { a %= 360f; return a < 0 ? a + 360f : a; }
    }
}
