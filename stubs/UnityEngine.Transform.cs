// Stand-in for the Unity engine (UnityEngine.Transform, RectTransform, Vector2, Vector3, Quaternion): a plain hierarchy, no matrices.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Parent and ordered children. position = parent's position + localPosition (scale and rotation not applied).</summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }
        public Transform parent { get { return _parent; } set { SetParent(value, true); } }
        public int childCount { get { return children.Count; } }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            var pos = position;
            bool wasIn = gameObject.inScene;
            if (_parent != null) _parent.children.Remove(this);
            _parent = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) position = pos;
            Engine.Moved(gameObject, wasIn);
        }

        public int GetSiblingIndex() { return _parent == null ? 0 : _parent.children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            // A root object ignores the new index and reports 0 here; Unity orders root objects
            // within the scene as well.
            if (_parent == null) return;
            var l = _parent.children;
            l.Remove(this);
            l.Insert(index < 0 ? 0 : index > l.Count ? l.Count : index, this);
        }

        /// <summary>A direct child with that name.</summary>
        public Transform FindChild(string name)
        {
            // Only a direct child's exact name matches; Unity's Find also follows a path split by
            // slashes.
            foreach (var c in children) if (c.name == name) return c;
            return null;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            var e = rotation.eulerAngles;
            rotation.eulerAngles = new Vector3(wrap(e.x + xAngle), wrap(e.y + yAngle), wrap(e.z + zAngle));
        }
        static float wrap(float a) { return (a % 360 + 360) % 360; }

        public IEnumerator GetEnumerator() { for (int i = 0; i < children.Count; i++) yield return children[i]; }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) : this(x, y, 0) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    /// <summary>Only Euler angles (degrees).</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity { get { return new Quaternion(); } }
    }
}
