// Stand-in for Unity's serializer as Instantiate and AddComponent use it: which fields are
// serialized, their non-null defaults, and copying a hierarchy with its references redirected.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Serializer
    {
        private const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Fields that Unity would serialize: public or [SerializeField], of a type it can
        /// store. The stand-in's own components keep all their state but what is [NonSerialized].</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                    if (f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    else if (t.Assembly == typeof(Object).Assembly || (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Storable(f.FieldType))
                        yield return f;
        }

        /// <summary>
        /// The array and List branches recurse, so arrays or lists whose elements are themselves
        /// arrays or lists count as storable here. Unity serializes neither nested arrays or lists
        /// nor multidimensional arrays.
        /// </summary>
        private static bool Storable(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || t.IsValueType && t.Namespace == "UnityEngine"
            || (t.IsArray ? Storable(t.GetElementType())
                : t.IsGenericType ? t.GetGenericTypeDefinition() == typeof(List<>) && Storable(t.GetGenericArguments()[0])
                : t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t));

        /// <summary>Leaves no serialized string, list, array or [Serializable] field null.</summary>
        internal static void FillDefaults(object target)
        {
            foreach (var f in SerializedFields(target.GetType()))
            {
                var t = f.FieldType;
                object value = f.GetValue(target);
                if (t.IsPrimitive || t.IsEnum || typeof(Object).IsAssignableFrom(t) || t.Namespace == "UnityEngine") continue;
                if (value == null)
                    value = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t, true);
                if (!(value is string || value is IList)) FillDefaults(value);
                f.SetValue(target, value);
            }
        }
    }

    internal static class Cloner
    {
        internal static T Clone<T>(T original, Transform parent, bool place, Vector3 position = default, Quaternion rotation = default) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root = Copy(source, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component from)
                    foreach (var f in Serializer.SerializedFields(from.GetType()))
                        f.SetValue(pair.Value, Value(f.GetValue(from), map));
            if (parent != null) root.transform.SetParent(parent, false);
            if (place)
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            }
            root.SetActive(source.activeSelf);
            return (T)map[original];
        }

        /// <summary>Copies the object and its children, inactive at the root, with a component of
        /// each type; their field values are copied once the whole map is known.</summary>
        private static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            clone.SetActive(false);
            map[source] = clone;
            foreach (var c in source.components)
            {
                if (c is Transform && c.GetType() == typeof(Transform)) map[c] = clone.transform;
                else
                {
                    var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    clone.Attach(copy);
                    map[c] = copy;
                }
            }
            foreach (Transform child in source.transform)
            {
                GameObject copy = Copy(child.gameObject, map);
                copy.transform.SetParent(clone.transform, false);
                copy.SetActive(child.gameObject.activeSelf);
            }
            return clone;
        }

        private static object Value(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case UnityEvent e:
                    return e.Copy(target => Value(target, map));
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++) array.SetValue(Value(a.GetValue(i), map), i);
                    return array;
                case IList list:
                    var copy = (IList)Activator.CreateInstance(list.GetType());
                    foreach (var item in list) copy.Add(Value(item, map));
                    return copy;
                default:
                    return value;
            }
        }
    }
}
