// Stand-in for the Unity engine (AndroidJavaObject, AndroidJavaClass, AndroidJavaRunnable): the engine can't be had here and there is no Android VM; every call returns the default value.
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        internal string className { get; }

        public void Call(string methodName, params object[] args) { }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) => default(ReturnType);
        public void CallStatic(string methodName, params object[] args) { }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) => default(ReturnType);
        public FieldType Get<FieldType>(string fieldName) => default(FieldType);
        public void Set<FieldType>(string fieldName, FieldType val) { }
        public FieldType GetStatic<FieldType>(string fieldName) => default(FieldType);
        public void SetStatic<FieldType>(string fieldName, FieldType val) { }
        public IntPtr GetRawObject() => IntPtr.Zero;
        public IntPtr GetRawClass() => IntPtr.Zero;
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
        /// <summary>
        /// Unity's base Invoke calls a C# method on the proxy that matches the Java method; this
        /// stub returns null, so only an override does anything.
        /// </summary>
        public virtual AndroidJavaObject Invoke(string methodName, object[] args) => null;
    }
}
