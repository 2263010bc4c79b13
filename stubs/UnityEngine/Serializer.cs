// Stand-in for Unity's serializer: Instantiate's copy of serialized fields, and empty strings, arrays and lists for new scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

// FieldAttributes.NotSerialized and TypeAttributes.Serializable are how [NonSerialized] and [Serializable] read.
#pragma warning disable SYSLIB0050

namespace UnityEngine
{
    /// <summary>
    /// Copies serialized fields the way Unity's Instantiate does, and gives new scripts empty
    /// strings, arrays and lists. Fields works out and caches, per type, the fields that count.
    /// Instantiate has CloneTree rebuild the hierarchy while it records each original object
    /// against its clone in one map. It then copies each component's fields through Copy, which
    /// swaps any reference found in that map for the clone and copies arrays, lists and plain
    /// classes deeper.
    /// </summary>
    internal static class Serializer
    {
        // Unity stops serializing nested plain classes at this depth.
        private const int MAX_DEPTH = 10;

        private static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>
        /// Serialized fields, as Unity's: public or [SerializeField], not static, readonly, const or
        /// [NonSerialized], of a type Unity serializes; those of base classes included.
        /// </summary>
        private static FieldInfo[] Fields(Type type)
        {
            if (!s_fields.TryGetValue(type, out FieldInfo[] found))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0)
                            continue;
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                            continue;
                        if (IsSerializable(f.FieldType, false))
                            list.Add(f);
                    }
                }
                found = list.ToArray();
                s_fields[type] = found;
            }
            return found;
        }

        private static bool IsList(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

        private static bool IsSerializable(Type type, bool element)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
                return true;
            if (type.IsArray)
                return !element && type.GetArrayRank() == 1 && IsSerializable(type.GetElementType(), true);
            if (IsList(type))
                return !element && IsSerializable(type.GetGenericArguments()[0], true);
            if (type.IsGenericType || type.IsAbstract || type.IsInterface || typeof(Delegate).IsAssignableFrom(type))
                return false;
            // [Serializable] structs and classes of the game and the stand-ins (not the framework's own).
            return (type.Attributes & TypeAttributes.Serializable) != 0 && type.Assembly != typeof(object).Assembly;
        }

        /// <summary>
        /// Null serialized strings, arrays and lists start empty, as Unity's deserialization leaves them.
        /// </summary>
        internal static void FillEmpty(Component component)
        {
            foreach (FieldInfo f in Fields(component.GetType()))
            {
                if (f.GetValue(component) != null)
                    continue;
                if (f.FieldType == typeof(string))
                    f.SetValue(component, "");
                else if (f.FieldType.IsArray)
                    f.SetValue(component, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (IsList(f.FieldType))
                    f.SetValue(component, Activator.CreateInstance(f.FieldType));
            }
        }

        private static object New(Type type)
        {
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in Fields(source.GetType()))
                f.SetValue(target, Copy(f.GetValue(source), f.FieldType, map, depth));
        }

        // Objects of the cloned hierarchy are pointed at their clones; arrays, lists and plain
        // classes are copied element by element.
        private static object Copy(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            // A null plain-class field stays null in this stub and in its clone. Unity never keeps
            // such a field null and deserializes it as a new instance.
            if (value == null)
                return null;
            if (value is Object obj)
                return map.TryGetValue(obj, out Object clone) ? clone : obj;
            if (type.IsArray)
            {
                Array source = (Array)value;
                Type elementType = type.GetElementType();
                Array copy = Array.CreateInstance(elementType, source.Length);
                for (int i = 0; i < source.Length; i++)
                    copy.SetValue(Copy(source.GetValue(i), elementType, map, depth), i);
                return copy;
            }
            if (IsList(type))
            {
                Type elementType = type.GetGenericArguments()[0];
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    copy.Add(Copy(item, elementType, map, depth));
                return copy;
            }
            if (type.IsValueType || type == typeof(string))
                return value;
            if (depth >= MAX_DEPTH)
                return null;
            object inner = New(type);
            CopyFields(value, inner, map, depth + 1);
            return inner;
        }

        /// <summary>
        /// Unity's Instantiate: a GameObject (or a component's GameObject) is cloned with its
        /// children; each component is made anew and gets the original's serialized fields, with
        /// references into the original hierarchy pointed at the clone; then the clone wakes.
        /// </summary>
        internal static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject;
            if (original is Component component)
                source = component.m_gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            if (source is null)
            {
                Object asset = (Object)New(original.GetType());
                CopyFields(original, asset, map, 0);
                asset.name = original.name + "(Clone)";
                return asset;
            }
            Engine.suspend++;
            try
            {
                GameObject root = CloneTree(source, map);
                root.name = source.name + "(Clone)";
                root.m_transform.m_localPosition = source.m_transform.position;
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component from && !(from is Transform))
                    {
                        CopyFields(from, pair.Value, map, 0);
                        FillEmpty((Component)pair.Value);
                    }
                }
            }
            finally
            {
                Engine.EndSuspend();
            }
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.m_activeSelf = source.m_activeSelf;
            go.m_transform.m_localPosition = source.m_transform.m_localPosition;
            go.m_transform.m_localScale = source.m_transform.m_localScale;
            map[source] = go;
            map[source.m_transform] = go.m_transform;
            foreach (Component c in source.m_components)
            {
                if (!(c is Transform))
                    map[c] = go.AddComponentRaw(c.GetType());
            }
            foreach (Transform child in source.m_transform.m_children)
            {
                GameObject childClone = CloneTree(child.m_gameObject, map);
                childClone.m_transform.m_parent = go.m_transform;
                go.m_transform.m_children.Add(childClone.m_transform);
            }
            return go;
        }
    }
}
