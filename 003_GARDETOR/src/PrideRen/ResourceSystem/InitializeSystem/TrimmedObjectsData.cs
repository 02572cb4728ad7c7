/*
 * Captures how a prefab copy should be placed, then sets load priorities from distance and groups
 * placements for lookup. TransformGameObjectInitializer holds a parent, name, active flag and a
 * pose copied into plain float holders; Initialize clones an asset and applies them.
 * TransformPositionPriorityChanger holds request handles whose initializers are of that type, and
 * each Update sets every pending request's priority from the squared distance between its stored
 * position and a target transform. TrimmedObjectsData files initializers under priority, root,
 * parent and prefab names and flattens them into TrimmedObjectData records, which can rebuild an
 * initializer bound to a given parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideRen.ResourceSystem.InitializeSystem
{
    public class TransformGameObjectInitializer : IAssetInitializer<UnityEngine.GameObject>
    {
        /// <summary>
        /// Holds the three components as plain floats; they are protected so TrimmedQuaternion can
        /// reuse them. GetVector3 builds a new Vector3 on each call.
        /// </summary>
        private class TrimmedVector3
        {
            protected float x;
            protected float y;
            protected float z;

            public TrimmedVector3(UnityEngine.Vector3 vector)
            {
                x = vector.x;
                y = vector.y;
                z = vector.z;
            }

            public UnityEngine.Vector3 GetVector3()
            {
                return new UnityEngine.Vector3(x, y, z);
            }
        }

        /// <summary>
        /// Stores x, y and z through the base class and keeps w on its own, so the four quaternion
        /// components come back unchanged.
        /// </summary>
        private class TrimmedQuaternion : TrimmedVector3
        {
            private float w;

            public TrimmedQuaternion(UnityEngine.Quaternion quaternion)
                : base(new UnityEngine.Vector3(quaternion.x, quaternion.y, quaternion.z))
            {
                w = quaternion.w;
            }

            public UnityEngine.Quaternion GetQuaternion()
            {
                return new UnityEngine.Quaternion(x, y, z, w);
            }
        }

        private TrimmedVector3 _position;
        private TrimmedVector3 _scale;
        private TrimmedQuaternion _rotation;

        public TransformGameObjectInitializer(UnityEngine.GameObject parent, String objectName, UnityEngine.Vector3 position,
            UnityEngine.Quaternion rotation, UnityEngine.Vector3 scale, bool selfActive)
        {
            Parent = parent;
            ObjectName = objectName;
            SelfActive = selfActive;
            _position = new TrimmedVector3(position);
            _scale = new TrimmedVector3(scale);
            _rotation = new TrimmedQuaternion(rotation);
        }

        public UnityEngine.GameObject Parent { get; private set; }
        public String ObjectName { get; private set; }
        public bool SelfActive { get; private set; }

        public UnityEngine.Vector3 GetPosition()
        {
            return _position.GetVector3();
        }

        public UnityEngine.Vector3 GetScale()
        {
            return _scale.GetVector3();
        }

        public UnityEngine.Quaternion GetRotation()
        {
            return _rotation.GetQuaternion();
        }

        public void Initialize(UnityEngine.GameObject asset)
        {
            // Only the clone is changed below; the passed asset is left as it was. Parent must be
            // set, since a null Parent makes the parenting line throw.
            var copy = UnityEngine.Object.Instantiate(asset);
            copy.name = ObjectName;
            // Parenting happens before the pose is applied. Scale is then set as local scale,
            // relative to the parent, while rotation and position are set in world space and end
            // up exact whatever the parent's transform is.
            copy.transform.parent = Parent.transform;
            copy.transform.localScale = _scale.GetVector3();
            copy.transform.rotation = _rotation.GetQuaternion();
            copy.transform.position = _position.GetVector3();
            // Active state is applied last, after the object is named, parented and placed.
            copy.SetActive(SelfActive);
        }
    }

    public class TransformPositionPriorityChanger : IPriorityChanger
    {
        /// <summary>
        /// These fields hold squared distances, computed once in the constructor, so Update can
        /// compare them with SqrMagnitude and skip a square root. A normal distance of 50 is stored
        /// as 2500.
        /// </summary>
        private float _normalPrioritySqrtDistance;
        private float _highPrioritySqrtDistance;
        private float _criticalrioritySqrtDistance;
        private readonly UnityEngine.Transform _targetTransform;
        private readonly List<InitializeRequestHandle<UnityEngine.GameObject>> _handles = new List<InitializeRequestHandle<UnityEngine.GameObject>>();

        public TransformPositionPriorityChanger(UnityEngine.Transform targetTransform, float criticalriorityDistance, float highPriorityDistance, float normalPriorityDistance)
        {
            _targetTransform = targetTransform;
            _normalPrioritySqrtDistance = normalPriorityDistance * normalPriorityDistance;
            _highPrioritySqrtDistance = highPriorityDistance * highPriorityDistance;
            _criticalrioritySqrtDistance = criticalriorityDistance * criticalriorityDistance;
        }

        public void RegisterHandle<T>(InitializeRequestHandle<T> handle) where T : class
        {
            // Update later casts every initializer to TransformGameObjectInitializer, so other
            // initializer types are refused here.
            if (!(handle.Initializer is TransformGameObjectInitializer))
            {
                throw new ArgumentException("handle.Initializer must be instance of 'TransformGameObjectInitializer'");
            }
            _handles.Add(handle as InitializeRequestHandle<UnityEngine.GameObject>);
        }

        public void RegisterHandles<T>(IEnumerable<InitializeRequestHandle<T>> handles)
            where T : class
        {
            foreach (var handle in handles)
                _handles.Add(handle as InitializeRequestHandle<UnityEngine.GameObject>);
        }

        public void Update()
        {
            // With no target, or a destroyed one, nothing is changed, and finished handles are not
            // pruned on this call.
            if (_targetTransform == null)
                return;
            // The loop runs backwards so RemoveAt does not shift elements that have not been
            // visited yet.
            for (var i = _handles.Count - 1; i > -1; i--)
            {
                var handle = _handles[i];
                if (handle.IsCanceled || handle.IsCompleted)
                {
                    _handles.RemoveAt(i);
                    continue;
                }
                var initializer = handle.Initializer;
                var sqrtDistance = GetSqrtDistance(initializer);
                // The bands assume critical < high < normal. With distances 10, 25 and 50, an
                // object 30 away has a squared distance of 900, which is not above 2500 but is
                // above 625, so it gets Normal. A distance exactly on a threshold falls into the
                // higher-priority band, because the tests are strict.
                if (sqrtDistance > _normalPrioritySqrtDistance)
                    handle.Request.Priority = ResourcesPriority.Low;
                else if (sqrtDistance > _highPrioritySqrtDistance)
                    handle.Request.Priority = ResourcesPriority.Normal;
                else if (sqrtDistance > _criticalrioritySqrtDistance)
                    handle.Request.Priority = ResourcesPriority.High;
                else
                    handle.Request.Priority = ResourcesPriority.Critical;
            }
        }

        private float GetSqrtDistance<T>(IAssetInitializer<T> initializer)  where T:class
        {
            // The cast goes through object because a generic IAssetInitializer<T> cannot be cast
            // to the concrete class directly. The position is the one stored at construction, not
            // a live transform, while the target's position is read fresh on each call.
            return UnityEngine.Vector3.SqrMagnitude(((TransformGameObjectInitializer)(object)initializer).GetPosition() - _targetTransform.position);
        }
    }

    public class TrimmedObjectsData
    {
        public const string CustomInfoKey = "trimmedObjectsData";
        /// <summary>
        /// The nesting runs priority, then root name, then parent name, then prefab name, ending in
        /// a list of initializers.
        /// </summary>
        private readonly Dictionary<ResourcesPriority, Dictionary<String, Dictionary<String, Dictionary<String, List<TransformGameObjectInitializer>>>>>
            _data;

        public TrimmedObjectsData()
        {
            _data = new Dictionary<ResourcesPriority, Dictionary<String, Dictionary<String, Dictionary<String, List<TransformGameObjectInitializer>>>>>();
        }

        public void AddTransformInitializer(ResourcesPriority priority, String rootName, String parentName, String prefab,
            TransformGameObjectInitializer initializer)
        {
            // AddPrefab creates every missing level first, so the indexer chain on the next line
            // cannot miss a key. Adding the same initializer again appends a second entry.
            AddPrefab(priority, rootName, parentName, prefab);
            _data[priority][rootName][parentName][prefab].Add(initializer);
        }

        public Dictionary<ResourcesPriority, List<TrimmedObjectData>> GetTrimmedObjects()
        {
            var result = new Dictionary<ResourcesPriority, List<TrimmedObjectData>>();
            // Each stored priority gets its own list. The root name is dropped from the records,
            // which keep only the parent and prefab names.
            foreach (var priorityKey in _data.Keys)
            {
                result.Add(priorityKey, new List<TrimmedObjectData>());
                foreach (var rootObjectKey in _data[priorityKey].Keys)
                    foreach (var parentKey in _data[priorityKey][rootObjectKey].Keys)
                        foreach (var prefabKey in _data[priorityKey][rootObjectKey][parentKey].Keys)
                            foreach (var initializer in _data[priorityKey][rootObjectKey][parentKey][prefabKey])
                                result[priorityKey].Add(new TrimmedObjectData(parentKey, prefabKey, initializer));
            }
            return result;
        }

        public List<TrimmedObjectData> GetTrimmedObjects(ResourcesPriority priority, String root)
        {
            var result = new List<TrimmedObjectData>();
            // The Dictionary indexers throw KeyNotFoundException if this priority or root was
            // never added.
            foreach (var parentKey in _data[priority][root].Keys)
                foreach (var prefabKey in _data[priority][root][parentKey].Keys)
                    foreach (var initializer in _data[priority][root][parentKey][prefabKey])
                        result.Add(new TrimmedObjectData(parentKey, prefabKey, initializer));
            return result;
        }

        public List<string> GetPrefabsForTrimmedObjects()
        {
            var result = new List<string>();
            foreach (var priorityKey in _data.Keys)
                foreach (var rootObjectKey in _data[priorityKey].Keys)
                    foreach (var parentKey in _data[priorityKey][rootObjectKey].Keys)
                        result.AddRange(_data[priorityKey][rootObjectKey][parentKey].Keys);
            // The same prefab can appear under several parents, roots or priorities, so duplicates
            // are removed here.
            result = result.Distinct().ToList();
            return result;
        }

        private void AddPriority(ResourcesPriority priority)
        {
            if (!_data.ContainsKey(priority))
                _data.Add(priority, new Dictionary<String, Dictionary<String, Dictionary<string, List<TransformGameObjectInitializer>>>>());
        }

        /// <summary>
        /// Each Add helper first calls the level above it, so one call creates any missing
        /// ancestors. Calling it again for existing keys changes nothing.
        /// </summary>
        private void AddRoot(ResourcesPriority priority, String rootName)
        {
            AddPriority(priority);
            if (!_data[priority].ContainsKey(rootName))
                _data[priority].Add(rootName, new Dictionary<String, Dictionary<string, List<TransformGameObjectInitializer>>>());
        }

        private void AddParent(ResourcesPriority priority, String rootName, String parentName)
        {
            AddRoot(priority, rootName);
            if (!_data[priority][rootName].ContainsKey(parentName))
                _data[priority][rootName].Add(parentName, new Dictionary<string, List<TransformGameObjectInitializer>>());
        }

        private void AddPrefab(ResourcesPriority priority, String rootName, String parentName, String prefab)
        {
            AddParent(priority, rootName, parentName);
            if (!_data[priority][rootName][parentName].ContainsKey(prefab))
                _data[priority][rootName][parentName].Add(prefab, new List<TransformGameObjectInitializer>());
        }
    }

    public class TrimmedObjectData
    {
        public TrimmedObjectData(String parentName, String prefabName, TransformGameObjectInitializer objectInitializer)
        {
            ObjectInitializer = objectInitializer;
            ParentName = parentName;
            PrefabName = prefabName;
        }

        public String ParentName { get; private set; }
        public String PrefabName { get; private set; }
        public TransformGameObjectInitializer ObjectInitializer { get; private set; }

        /// <summary>
        /// Copies the stored name, pose and active flag into a new initializer with the given
        /// parent; the stored initializer's own Parent is not used.
        /// </summary>
        public TransformGameObjectInitializer GetObjectInitializer(UnityEngine.GameObject parent)
        {
            return new TransformGameObjectInitializer(parent, ObjectInitializer.ObjectName, ObjectInitializer.GetPosition(),
                ObjectInitializer.GetRotation(), ObjectInitializer.GetScale(), ObjectInitializer.SelfActive);
        }
    }
}
