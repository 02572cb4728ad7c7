/*
 * Declares a hook that prepares each newly created or reused GameObject.
 */
using UnityEngine;

namespace ResourceSystem.InstantiateSystem
{
    public interface IGameObjectInitializer
    {
        void Initialize(GameObject gameObject);
    }
}
