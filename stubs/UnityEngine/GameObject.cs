// Stand-in for the Unity engine's GameObject: a named, activatable holder of components in a
// transform hierarchy, kept in the engine's registry so that Find and the frame loop reach it.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        /// <summary>
        /// Holds the Transform first, then added components in order, and every lookup skips
        /// destroyed entries.
        /// </summary>
        internal readonly List<Component> Components = new List<Component>();
        private bool _activeSelf = true;

        public GameObject()
            : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            scene = SceneManager.GetActiveScene();
            transform = new Transform();
            transform.Attach(this);
            Components.Add(transform);
            Engine.Register(this);
        }

        public GameObject(string name, params Type[] components)
            : this(name)
        {
            foreach (var type in components)
            {
                AddComponent(type);
            }
        }

        public Transform transform { get; private set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Scene scene { get; private set; }

        /// <summary>
        /// Any string is accepted here, while Unity throws when the tag is not defined in the tag
        /// manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (IsDestroyed || !_activeSelf)
                {
                    return false;
                }
                var parent = transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        internal void MoveToScene(Scene target)
        {
            scene = target;
            foreach (Transform child in transform)
            {
                child.gameObject.MoveToScene(target);
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            if (wasActive != activeInHierarchy)
            {
                Engine.ActivationChanged(this, !wasActive);
            }
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds the components that the type requires (RequireComponent) first, if missing.</summary>
        public Component AddComponent(Type componentType)
        {
            // Only m_Type0 of each RequireComponent is read here, while Unity also adds the
            // attribute's second and third types.
            foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.m_Type0) == null)
                {
                    AddComponent(required.m_Type0);
                }
            }
            var component = (Component)Activator.CreateInstance(componentType, true);
            component.Attach(this);
            Components.Add(component);
            Engine.ComponentAdded(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var c in Components)
            {
                if (!c.IsDestroyed && c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in Components)
            {
                if (!c.IsDestroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (var c in Components)
            {
                if (!c.IsDestroyed && c.GetType().Name == type)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var result = new List<T>();
            foreach (var c in Components)
            {
                if (!c.IsDestroyed && c is T t)
                {
                    result.Add(t);
                }
            }
            return result.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            CollectInChildren(result, includeInactive);
            return result.ToArray();
        }

        private void CollectInChildren<T>(List<T> result, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            result.AddRange(GetComponents<T>());
            foreach (Transform child in transform)
            {
                child.gameObject.CollectInChildren(result, includeInactive);
            }
        }

        public T GetComponentInParent<T>()
        {
            // Inactive ancestors are searched here too, while Unity's default skips components on
            // inactive objects.
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            foreach (var go in Engine.LiveObjects())
            {
                // Matches the plain name only, while Unity also accepts a path with slashes.
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            var all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>
        /// Unity throws for a tag that is not defined, but here any string matches objects whose
        /// tag equals it.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var result = new List<GameObject>();
            foreach (var go in Engine.LiveObjects())
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    result.Add(go);
                }
            }
            return result.ToArray();
        }
    }
}
