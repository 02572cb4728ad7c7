/*
 * Declares an asynchronous lookup that resolves a request to a prefab through a callback.
 */
using System;
using UnityEngine;
using PrideRen.ResourceSystem;

namespace ResourceSystem.InstantiateSystem
{
    public interface IPrefabProvider
    {
        void GetPrefab(GameObjectRequest request, Action<ObjectLoadedEventArgs<GameObject>> callback);
    }
}
