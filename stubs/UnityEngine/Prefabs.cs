// Stand-in for the Unity engine's prefabs. Object.Instantiate clones a GameObject hierarchy and the
// serialized fields of its components, pointing references inside the hierarchy at the clones. A
// prefab that is not there is a blank placeholder: a GameObject holding the component class named
// like the prefab, with a blank child GameObject and component for each serialized field of a
// Component or GameObject type (and empty lists, arrays and serializable classes for the others).
// A .prefab file's text, when it has any, is the layout laid over that placeholder (PrefabLayouts.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public partial class Object
    {
        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            // An original that is neither a GameObject nor a Component fails this cast with
            // InvalidCastException here, unlike Unity, which also clones ScriptableObjects and
            // other assets.
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var clone = Prefabs.CloneTree(source, null, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component component && !(component is Transform))
                {
                    Prefabs.CopyFields(component, pair.Value, component.GetType(), map, 0);
                }
            }
            if (parent != null)
            {
                clone.transform.SetParent(parent, false);
            }
            clone.SetActive(source.activeSelf);
            return (T)map[original];
        }
    }

    internal static partial class Prefabs
    {
        private const int MaxDepth = 10;
        private static readonly Dictionary<string, GameObject> Cache = new Dictionary<string, GameObject>();
        private static GameObject _holder;

        /// <summary>The blank prefab for a path that has no file (for a component type, its component of
        /// the type), or null when neither a GameObject nor a component is asked for.</summary>
        internal static Object Placeholder(string path, Type type, byte[] layout = null)
        {
            // A path with no asset yields this blank object here, unlike Unity, whose
            // Resources.Load returns null when nothing is found at the path.
            if (typeof(Component).IsAssignableFrom(type))
            {
                return ((GameObject)Placeholder(path, typeof(GameObject), layout)).GetComponent(type);
            }
            if (!type.IsAssignableFrom(typeof(GameObject)))
            {
                return null;
            }
            if (Cache.TryGetValue(path, out var cached) && cached != null)
            {
                return cached;
            }
            if (_holder == null)
            {
                _holder = new GameObject("Prefabs");
                _holder.SetActive(false);
                Object.DontDestroyOnLoad(_holder);
            }
            string name = Path.GetFileName(path);
            var prefab = NewChild(_holder, name);
            var componentType = FindComponentType(name);
            if (componentType != null)
            {
                Fill(prefab.AddComponent(componentType), new List<Type>());
            }
            Cache[path] = prefab;
            if (layout != null && layout.Length > 0)
            {
                ApplyLayout(prefab, layout);
            }
            return prefab;
        }

        private static Type FindComponentType(string name)
        {
            return typeof(Component).Assembly.GetTypes()
                .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition);
        }

        private static GameObject NewChild(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        private static void Fill(Component component, List<Type> path)
        {
            path.Add(component.GetType());
            FillFields(component, component.GetType(), component.gameObject, path, 0);
            path.RemoveAt(path.Count - 1);
        }

        private static void FillFields(object owner, Type type, GameObject host, List<Type> path, int depth)
        {
            foreach (var field in SerializedFields(type))
            {
                var fieldType = field.FieldType;
                object value = field.GetValue(owner);
                if (value != null)
                {
                    if (!(value is Object) && IsSerializableClass(fieldType) && depth < MaxDepth)
                    {
                        FillFields(value, fieldType, host, path, depth + 1);
                    }
                    continue;
                }
                if (fieldType == typeof(GameObject))
                {
                    value = NewChild(host, field.Name);
                }
                else if (typeof(Component).IsAssignableFrom(fieldType))
                {
                    if (fieldType.IsAbstract || path.Contains(fieldType))
                    {
                        continue;
                    }
                    var child = NewChild(host, field.Name);
                    var component = fieldType == typeof(Transform) ? child.transform : child.AddComponent(fieldType);
                    Fill(component, path);
                    value = component;
                }
                else if (fieldType.IsArray)
                {
                    value = Array.CreateInstance(fieldType.GetElementType(), 0);
                }
                else if (fieldType == typeof(string))
                {
                    value = string.Empty;
                }
                else if (IsList(fieldType) || (IsSerializableClass(fieldType) && depth < MaxDepth))
                {
                    value = Activator.CreateInstance(fieldType, true);
                    if (!IsList(fieldType))
                    {
                        FillFields(value, fieldType, host, path, depth + 1);
                    }
                }
                else
                {
                    continue;
                }
                field.SetValue(owner, value);
            }
        }

        internal static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var clone = new GameObject(source.name);
            if (parent == null)
            {
                clone.SetActive(false);
            }
            else
            {
                clone.transform.SetParent(parent, false);
                clone.SetActive(source.activeSelf);
            }
            clone.tag = source.tag;
            clone.layer = source.layer;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (var component in source.Components.ToArray())
            {
                if (component is Transform || component.IsDestroyed)
                {
                    continue;
                }
                var copy = clone.AddComponent(component.GetType());
                if (component is Behaviour behaviour)
                {
                    ((Behaviour)copy).enabled = behaviour.enabled;
                }
                map[component] = copy;
            }
            foreach (Transform child in source.transform)
            {
                CloneTree(child.gameObject, clone.transform, map);
            }
            return clone;
        }

        internal static void CopyFields(object source, object target, Type type, Dictionary<object, object> map, int depth)
        {
            foreach (var field in SerializedFields(type))
            {
                if (TryCopy(field.GetValue(source), field.FieldType, map, depth, out var value))
                {
                    field.SetValue(target, value);
                }
            }
        }

        private static bool TryCopy(object value, Type type, Dictionary<object, object> map, int depth, out object copy)
        {
            copy = value;
            // Every struct is copied and a null field stays null here, unlike Unity, which resets
            // structs that are not serializable and turns a null string, array, list or
            // serializable-class field into an empty or new instance.
            if (value == null || type.IsValueType || value is string)
            {
                return true;
            }
            if (value is Object reference)
            {
                if (map.TryGetValue(reference, out var mapped))
                {
                    copy = mapped;
                }
                return true;
            }
            if (value is Array array)
            {
                var elementType = type.GetElementType();
                var result = Array.CreateInstance(elementType, array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    TryCopy(array.GetValue(i), elementType, map, depth, out var element);
                    result.SetValue(element, i);
                }
                copy = result;
                return true;
            }
            if (IsList(type))
            {
                var elementType = type.GetGenericArguments()[0];
                var result = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value)
                {
                    TryCopy(item, elementType, map, depth, out var element);
                    result.Add(element);
                }
                copy = result;
                return true;
            }
            if (!IsSerializableClass(type) || depth >= MaxDepth)
            {
                return false;
            }
            // The copy keeps the value's runtime class here, unlike Unity, which without
            // SerializeReference rebuilds a field as its declared class and drops a subclass's
            // extra fields.
            copy = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, copy, value.GetType(), map, depth + 1);
            return true;
        }

        private static bool IsList(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

        private static bool IsSerializableClass(Type type)
        {
            return type.IsClass && type.IsSerializable && !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type)
                && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        /// <summary>The fields Unity would save: public or [SerializeField], not static, readonly or [NonSerialized],
        /// declared below the engine's own Component classes.</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsInitOnly && !field.IsNotSerialized && (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                        && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        yield return field;
                    }
                }
            }
        }
    }
}
