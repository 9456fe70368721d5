// Stand-in for the Unity engine's Android bridge (AndroidJavaClass, AndroidJavaObject): the
// device's native SDK is not here, so each call is logged and answers the default value, except
// that tj.APP.ExApi's Quit ends the player as the native app would.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected string className;
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Debug.Log("AndroidJavaObject new " + className + "(" + string.Join(", ", args) + ")");
        }
        protected AndroidJavaObject() { }

        void Log(string method, object[] args) { Debug.Log("Android " + className + "." + method + "(" + string.Join(", ", args) + ")"); }
        public void Call(string methodName, params object[] args) { Log(methodName, args); }
        public void CallStatic(string methodName, params object[] args)
        {
            Log(methodName, args);
            if (className == "tj.APP.ExApi" && methodName == "Quit") Application.Quit();
        }
        public T CallStatic<T>(string methodName, params object[] args) { Log(methodName, args); return default(T); }
        public T GetStatic<T>(string fieldName) { Log(fieldName, new object[0]); return default(T); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { this.className = className; }
    }
}
