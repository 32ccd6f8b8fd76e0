// Stand-in for Unity's camera, sprite renderer, touch and font types: they keep the numbers the
// scripts compute with (orthographic size, bounds, touch positions); nothing is drawn.
using System;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName, int order = 0) { } }
    [AttributeUsage(AttributeTargets.Class)] public class DisallowMultipleComponent : Attribute { }

    public class Font : Object { }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
    }

    /// <summary>Its bounds are its sprite's size (size, in world units) scaled and placed by its transform.</summary>
    public class SpriteRenderer : Behaviour
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
        public Bounds bounds
        {
            get
            {
                var s = transform.localScale;
                return new Bounds(transform.position, new Vector3(size.x * s.x, size.y * s.y, 0));
            }
        }
    }

    /// <summary>An orthographic camera over the screen (Screen.width x Screen.height pixels).</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        public static Camera main
        {
            get
            {
                var cameras = FindObjectsOfType<Camera>();
                return cameras.FirstOrDefault(c => c.tag == "MainCamera") ?? cameras.FirstOrDefault();
            }
        }

        /// <summary>Pixels from the screen's lower left corner to world units around the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = orthographicSize * 2f / Screen.height;
            var p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width / 2f) * unitsPerPixel, p.y + (position.y - Screen.height / 2f) * unitsPerPixel, position.z);
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }
}
