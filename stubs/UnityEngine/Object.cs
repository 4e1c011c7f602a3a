// Stand-in for UnityEngine.Object, Component, Behaviour and MonoBehaviour (the Unity engine is not here).
// Only the members the game's scripts call, with Unity's behaviour where the game depends on it:
// a destroyed object compares equal to null, Instantiate deep-copies a GameObject tree, Destroy waits
// for the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool m_Destroyed;
        [NonSerialized] private string m_Name = string.Empty;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public static implicit operator bool(Object o) { return !(o is null) && !o.m_Destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && !this); }

        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Instantiate(original, null, false, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Instantiate(original, parent, false, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var clone = Cloner.Instantiate(original, parent, true, position);
            Cloner.TransformOf(clone).rotation = rotation;
            return (T)clone;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) World.ScheduleDestroy(obj, t); }
        public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
        public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (obj) World.DestroyNow(obj); }
        /// <summary>
        /// Marks the root of the target's hierarchy, so calling it on a child keeps the whole tree;
        /// Unity instead applies it only to root objects and warns when given a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.m_DontDestroy = true;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        [NonSerialized] private bool m_Enabled = true;
        [NonSerialized] internal bool m_Awoken, m_Started, m_EnableCalled;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (value) World.EnableBehaviour(this);
                else World.DisableBehaviour(this);
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject && m_GameObject.activeInHierarchy; } }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object waitingFor;
        internal float waited;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return World.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { World.StopCoroutines(this); }
        public void Invoke(string methodName, float time) { World.AddInvoke(this, methodName, time); }
        public void CancelInvoke(string methodName) { World.CancelInvokes(this, methodName); }
    }

    public class ScriptableObject : Object { }

    public sealed class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public sealed class Sprite : Object { }

    public class GUISkin : ScriptableObject { }

    public class AudioClip : Object { }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    /// <summary>
    /// The header and tooltip strings are dropped here; Unity keeps them in the attribute's header
    /// and tooltip fields for the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    public static class Debug
    {
        public static void Log(object message) { Host.Write(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// Messages go to the host's log list rather than a console, and errors and exceptions
        /// carry an "Error: " or "Exception: " prefix that Unity's console does not add to the
        /// text.
        /// </summary>
        public static void LogError(object message) { Host.Write("Error: " + message); }
        public static void LogException(Exception e) { Host.Write("Exception: " + e); }
    }
}
