// Stand-in for what the Unity editor saves in a prefab beyond its blank placeholder (Prefabs): a .prefab
// file holds a JSON layout laid over the placeholder. "components": the component classes the object
// also carries; "fields": values by field path (dotted through the objects the fields hold) of a
// prefab path (that prefab), "." (this object), ".." (the object this one is under), "./path" (the
// object a field path holds), "Class.Method" (an EventDelegate list wired to that method of the
// prefab's component), a list of prefab paths (children made from them, held in the list), a layout
// (laid over the object the field holds) or a plain value (a JSON object for a value type such as
// Color); "children": prefab paths, or layouts with a "prefab", made under the object. A field set to
// another object drops the blank child the placeholder made for it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    internal static partial class Prefabs
    {
        internal static void ApplyLayout(GameObject prefab, byte[] layout)
        {
            Apply(prefab, JObject.Parse(Encoding.UTF8.GetString(layout)), prefab);
        }

        private static void Apply(GameObject target, JObject layout, GameObject root)
        {
            foreach (var name in layout["components"] ?? new JArray())
            {
                var type = ComponentType((string)name);
                if (target.GetComponent(type) == null)
                {
                    Fill(target.AddComponent(type), new List<Type>());
                }
            }
            if (layout["fields"] is JObject fields)
            {
                foreach (var field in fields.Properties())
                {
                    SetField(target, field.Name, field.Value, root);
                }
            }
            foreach (var child in layout["children"] ?? new JArray())
            {
                var made = MakeChild(target, child is JObject node ? (string)node["prefab"] : (string)child);
                if (child is JObject)
                {
                    Apply(made, (JObject)child, root);
                }
            }
        }

        private static Type ComponentType(string name)
        {
            return FindComponentType(name) ?? throw new ArgumentException("No component class " + name);
        }

        private static GameObject MakeChild(GameObject parent, string prefabPath)
        {
            var prefab = (GameObject)Resources.Load(prefabPath, typeof(GameObject));
            var child = Object.Instantiate(prefab, parent.transform);
            child.name = prefab.name;
            return child;
        }

        private static void SetField(GameObject target, string path, JToken value, GameObject root)
        {
            object owner = Find(target, path, out var field);
            var type = field.FieldType;
            var host = ((owner as Component)?.gameObject) ?? target;
            if (value is JObject layout && !type.IsValueType)
            {
                Apply(GameObjectOf(field.GetValue(owner)), layout, root);
                return;
            }
            if (value is JArray paths)
            {
                var elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = paths.Select(p => ObjectOf(MakeChild(host, (string)p), elementType)).ToArray();
                if (type.IsArray)
                {
                    var array = Array.CreateInstance(elementType, items.Length);
                    Array.Copy(items, array, items.Length);
                    field.SetValue(owner, array);
                }
                else
                {
                    var list = (IList)Activator.CreateInstance(type);
                    foreach (var item in items)
                    {
                        list.Add(item);
                    }
                    field.SetValue(owner, list);
                }
                return;
            }
            if (value.Type != JTokenType.String)
            {
                field.SetValue(owner, value.ToObject(type));
                return;
            }
            string text = (string)value;
            DropBlank(field.GetValue(owner), host);
            if (type == typeof(List<EventDelegate>))
            {
                int dot = text.LastIndexOf('.');
                var component = root.GetComponent(ComponentType(text.Substring(0, dot)));
                var call = (EventDelegate.Callback)Delegate.CreateDelegate(typeof(EventDelegate.Callback), component, text.Substring(dot + 1));
                var list = (List<EventDelegate>)field.GetValue(owner) ?? new List<EventDelegate>();
                list.Add(new EventDelegate(call));
                field.SetValue(owner, list);
            }
            else if (text == "." || text == "..")
            {
                field.SetValue(owner, ObjectOf(text == "." ? target : target.transform.parent.gameObject, type));
            }
            else if (text.StartsWith("./"))
            {
                var held = Find(target, text.Substring(2), out var heldField);
                field.SetValue(owner, ObjectOf(GameObjectOf(heldField.GetValue(held)), type));
            }
            else
            {
                field.SetValue(owner, ObjectOf((GameObject)Resources.Load(text, typeof(GameObject)), type));
            }
        }

        /// <summary>The object whose field the dotted path names, starting from the object's components.</summary>
        private static object Find(GameObject target, string path, out FieldInfo field)
        {
            object owner = target;
            field = null;
            foreach (var name in path.Split('.'))
            {
                if (field != null)
                {
                    owner = field.GetValue(owner);
                }
                var candidates = owner is GameObject gameObject ? gameObject.Components.Cast<object>()
                    : owner is Component component ? new object[] { component }.Concat(component.gameObject.Components)
                    : new[] { owner };
                field = null;
                foreach (var candidate in candidates)
                {
                    field = SerializedFields(candidate.GetType()).FirstOrDefault(f => f.Name == name);
                    if (field != null)
                    {
                        owner = candidate;
                        break;
                    }
                }
                if (field == null)
                {
                    throw new ArgumentException("No field " + name + " of " + path + " on " + target.name);
                }
            }
            return owner;
        }

        /// <summary>Drops the blank child that the placeholder made for a field that the layout sets to another object.</summary>
        private static void DropBlank(object held, GameObject host)
        {
            if (held is Object blank && blank != null && GameObjectOf(blank).transform.parent == host.transform)
            {
                Object.DestroyImmediate(GameObjectOf(blank));
            }
        }

        private static GameObject GameObjectOf(object value)
        {
            return value as GameObject ?? ((Component)value).gameObject;
        }

        private static object ObjectOf(GameObject gameObject, Type type)
        {
            return type == typeof(GameObject) ? gameObject : (object)gameObject.GetComponent(type);
        }
    }
}
