// Stand-in for UnityEngine.GameObject and Transform/RectTransform (the Unity engine is not here).
// The hierarchy is translation-only: position is the parent's position plus localPosition.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;
        internal bool m_DontDestroy;
        private readonly Transform m_Transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_IsAsset = asset;
            // Every object gets a RectTransform here, so GetComponent<RectTransform> finds one on
            // any object, unlike Unity, where a new GameObject gets a plain Transform.
            m_Transform = new RectTransform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!asset) World.Roots.Add(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf || m_Destroyed) return false;
                var p = m_Transform.parent;
                return p == null ? !m_IsAsset : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            bool now = activeInHierarchy;
            if (!was && now) World.Activate(this);
            else if (was && !now) World.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            Cloner.InitSerialized(c);
            m_Components.Add(c);
            if (c is Behaviour b && activeInHierarchy) World.Wake(b);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in m_Components) if (c is T t && !c.m_Destroyed) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in m_Transform.m_Children)
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            if (!includeInactive && !activeInHierarchy) return found.ToArray();
            foreach (var c in m_Components) if (c is T t && !c.m_Destroyed) found.Add(t);
            foreach (var child in m_Transform.m_Children) found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            return found.ToArray();
        }

        public void SendMessage(string methodName) { World.SendMessage(this, methodName, null, false); }
        public void SendMessage(string methodName, object value) { World.SendMessage(this, methodName, value, true); }

        /// <summary>Active objects only; "A/B" is a path from a root object.</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int cut = path.IndexOf('/');
                string first = path.Substring(0, cut);
                foreach (var root in World.Roots.ToArray())
                {
                    if (root.name != first || !root.activeInHierarchy) continue;
                    var t = root.transform.FindPath(path.Substring(cut + 1).Split('/'), 0, true);
                    if (t != null) return t.gameObject;
                }
                return null;
            }
            foreach (var root in World.Roots.ToArray())
            {
                var found = FindActive(root.transform, name);
                if (found != null) return found;
            }
            return null;
        }

        private static GameObject FindActive(Transform t, string name)
        {
            if (!t.gameObject.activeInHierarchy) return null;
            if (t.name == name) return t.gameObject;
            foreach (var child in t.m_Children)
            {
                var found = FindActive(child, name);
                if (found != null) return found;
            }
            return null;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Transform m_Parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
        public int childCount { get { return m_Children.Count; } }
        public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
            set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        /// <summary>
        /// World rotation is just localRotation here, while in Unity it includes the parents'
        /// rotations.
        /// </summary>
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        public Vector3 eulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_Children.Count) throw new UnityException("Transform child out of bounds");
            return m_Children[index];
        }

        /// <summary>Inactive children too; takes "a/b" paths.</summary>
        public Transform Find(string n)
        {
            if (n.Length == 0) return this;
            return FindPath(n.Split('/'), 0, false);
        }

        /// <summary>Each child named parts[i] in turn, until the rest of the path is under one (as Unity does).</summary>
        internal Transform FindPath(string[] parts, int i, bool activeOnly)
        {
            if (i == parts.Length) return this;
            foreach (var c in m_Children)
            {
                if (c.name != parts[i] || (activeOnly && !c.gameObject.activeInHierarchy)) continue;
                var found = c.FindPath(parts, i + 1, activeOnly);
                if (found != null) return found;
            }
            return null;
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            var go = gameObject;
            bool was = go.activeInHierarchy;
            Vector3 world = position;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            else World.Roots.Remove(go);
            m_Parent = p;
            if (p != null) p.m_Children.Add(this);
            else if (!go.m_IsAsset) World.Roots.Add(go);
            // Only position is kept here, while Unity's SetParent with worldPositionStays also
            // keeps world rotation and scale.
            if (worldPositionStays) position = world;
            bool now = go.activeInHierarchy;
            if (!was && now) World.Activate(go);
            else if (was && !now) World.Deactivate(go);
        }

        public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
