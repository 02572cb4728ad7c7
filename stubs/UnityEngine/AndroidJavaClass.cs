// Stand-in for the Unity engine's Android Java bridge. There is no Android runtime here: as on a
// desktop player, creating a Java class throws, and callers fall back as their code says.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw new Exception("AndroidJavaObject: there is no Java runtime on this platform (" + className + ")");
        }

        public void CallStatic(string methodName, params object[] args)
        {
            throw new InvalidOperationException(methodName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            throw new InvalidOperationException(methodName);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className)
        {
        }
    }
}
