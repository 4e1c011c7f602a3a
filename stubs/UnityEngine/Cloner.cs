// Stand-in for Unity's Instantiate (the Unity engine is not here): a deep copy of the GameObject tree
// and its components. Serialized fields (public or [SerializeField]) are copied; those that point
// inside the copied tree are pointed at the copies; other fields keep their initial values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Transform TransformOf(Object o) { return o is GameObject g ? g.transform : ((Component)o).transform; }

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(srcGo, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            copy.name = srcGo.name + "(Clone)";
            var t = copy.transform;
            t.m_Parent = parent;
            if (parent != null) parent.m_Children.Add(t);
            else World.Roots.Add(copy);
            if (position.HasValue) t.position = position.Value;
            else if (worldPositionStays) t.position = srcGo.transform.position;
            if (copy.activeInHierarchy) World.Activate(copy);
            return map[original];
        }

        private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true) { m_ActiveSelf = src.m_ActiveSelf };
            var st = src.transform;
            var t = go.transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            ((RectTransform)t).sizeDelta = ((RectTransform)st).sizeDelta;
            map[src] = go;
            map[st] = t;
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_GameObject = go;
                if (c is Behaviour b) ((Behaviour)nc).enabled = b.enabled;
                go.m_Components.Add(nc);
                map[c] = nc;
            }
            go.m_IsAsset = false;
            foreach (var child in st.m_Children)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.m_Parent = t;
                t.m_Children.Add(cc.transform);
            }
            return go;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
            for (var type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (!engineType && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    if (!Serializable(f.FieldType)) continue;
                    f.SetValue(to, Convert(f.GetValue(from), f.FieldType, map));
                }
            }
        }

        /// <summary>As Unity's serializer does for a new component: null strings, arrays and lists become empty.</summary>
        internal static void InitSerialized(Component c)
        {
            for (var type = c.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                if (type.Assembly == typeof(Object).Assembly) return;
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) || f.GetValue(c) != null || !Serializable(f.FieldType)) continue;
                    if (f.FieldType == typeof(string)) f.SetValue(c, string.Empty);
                    else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType.IsGenericType) f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
            }
        }

        private static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Events.UnityEventBase).IsAssignableFrom(t)) return true;
            if (t.IsValueType) return t.Namespace == "UnityEngine" || t.IsSerializable;
            // A field of a custom class marked [Serializable] is not copied here and keeps its
            // initial value, while Unity's Instantiate deep-copies such classes into the clone.
            return false;
        }

        private static object Convert(object value, Type type, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is Array arr)
            {
                var copy = Array.CreateInstance(type.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Convert(arr.GetValue(i), type.GetElementType(), map), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(Convert(item, type.GetGenericArguments()[0], map));
                return copy;
            }
            // A UnityEvent field gets a new empty event here, so listeners set on the original are
            // lost, while Unity's Instantiate copies the persistent listeners.
            if (value is Events.UnityEventBase) return Activator.CreateInstance(type);
            return value;
        }
    }
}
