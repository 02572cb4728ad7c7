// Stand-in for the Unity engine's Component, Transform and Behaviour: parts of a GameObject, the
// transform holding the parent/child hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Component : Object
    {
        /// <summary>
        /// Each component reaches its name, tag, transform and the component lookups through the
        /// GameObject set by Attach. Transforms keep the hierarchy in parent links and child lists.
        /// Root objects have no sibling order in this stub, unlike Unity.
        /// </summary>
        private GameObject _gameObject;

        internal virtual void Attach(GameObject owner)
        {
            _gameObject = owner;
        }

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return _gameObject.transform; }
        }

        public override string name
        {
            get { return _gameObject.name; }
            set { _gameObject.name = value; }
        }

        public string tag
        {
            get { return _gameObject.tag; }
            set { _gameObject.tag = value; }
        }

        public bool CompareTag(string value)
        {
            return _gameObject.CompareTag(value);
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return _gameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return _gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return _gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return _gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return _gameObject.GetComponentInParent<T>();
        }
    }

    public partial class Transform : Component, IEnumerable
    {
        private Transform _parent;
        private readonly List<Transform> _children = new List<Transform>();

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return _parent == null ? this : _parent.root; }
        }

        public int childCount
        {
            get { return _children.Count; }
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        /// <summary>
        /// worldPositionStays is ignored here, unlike Unity, which uses it to decide whether the
        /// object keeps its world position under the new parent.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (_parent != null)
            {
                _parent._children.Remove(this);
            }
            _parent = newParent;
            if (newParent != null)
            {
                newParent._children.Add(this);
                gameObject.MoveToScene(newParent.gameObject.scene);
            }
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        /// <summary>
        /// A root object always gives 0 in this stub, unlike Unity, which gives its index among the
        /// scene's root objects.
        /// </summary>
        public int GetSiblingIndex()
        {
            return _parent == null ? 0 : _parent._children.IndexOf(this);
        }

        /// <summary>
        /// For a root object this does nothing in this stub, unlike Unity, which moves it among the
        /// scene's root objects.
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            if (_parent == null)
            {
                return;
            }
            _parent._children.Remove(this);
            _parent._children.Insert(Math.Max(0, Math.Min(index, _parent._children.Count)), this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public void DetachChildren()
        {
            foreach (var child in _children.ToArray())
            {
                child.SetParent(null);
            }
        }

        public bool IsChildOf(Transform other)
        {
            for (var t = this; t != null; t = t._parent)
            {
                if (t == other)
                {
                    return true;
                }
            }
            return false;
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (var part in path.Split('/'))
            {
                Transform next = null;
                foreach (var child in current._children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        internal void RemoveChild(Transform child)
        {
            _children.Remove(child);
        }

        public IEnumerator GetEnumerator()
        {
            return _children.ToArray().GetEnumerator();
        }
    }

    public partial class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                if (gameObject != null && gameObject.activeInHierarchy)
                {
                    Engine.EnabledChanged(this, value);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return _enabled && gameObject != null && gameObject.activeInHierarchy; }
        }
    }
}
