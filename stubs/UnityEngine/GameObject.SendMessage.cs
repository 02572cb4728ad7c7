// Stand-in for the Unity engine's SendMessage: calls a parameterless method by name on every
// MonoBehaviour of a GameObject.
namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, which sends no messages to inactive objects, this stub calls the method on
    /// every MonoBehaviour, active or not.
    /// </summary>
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed partial class GameObject
    {
        public void SendMessage(string methodName, SendMessageOptions options)
        {
            bool received = false;
            foreach (var component in Components.ToArray())
            {
                if (component is MonoBehaviour behaviour && Engine.FindMethod(behaviour.GetType(), methodName) != null)
                {
                    received = true;
                    Engine.Call(behaviour, methodName);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public partial class Component
    {
        public void SendMessage(string methodName, SendMessageOptions options)
        {
            gameObject.SendMessage(methodName, options);
        }
    }
}
