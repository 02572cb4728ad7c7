// Stand-in for the Unity engine's SerializeField: marks a private field the editor would save.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
