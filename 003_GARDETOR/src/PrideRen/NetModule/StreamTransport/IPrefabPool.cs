/*
 * Pool that creates GameObjects by prefab name at a position and rotation, and destroys them.
 */
using UnityEngine;

namespace PrideRen.NetModule.StreamTransport
{
    public interface IPrefabPool
    {
		GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation);
        void Destroy(GameObject gameObject);
    }
}
