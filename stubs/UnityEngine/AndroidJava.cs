// Stand-in for Unity's Android Java bridge: there is no Android device here, so no Java object can be made.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            // Every construction throws here, while Unity on Android creates the Java object.
            throw new NotSupportedException("no Android device for " + className);
        }

        public void Call(string methodName, params object[] args) { throw new NotSupportedException(); }
        public T Call<T>(string methodName, params object[] args) { throw new NotSupportedException(); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public void CallStatic(string methodName, params object[] args) { throw new NotSupportedException(); }
        public T CallStatic<T>(string methodName, params object[] args) { throw new NotSupportedException(); }
        public T GetStatic<T>(string fieldName) { throw new NotSupportedException(); }
    }
}
