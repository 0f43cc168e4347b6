// Stand-in for the phone behind UnityEngine's AndroidJavaClass and AndroidJavaObject. Its billing always
// answers unpaid, as the phone's own answer comes back to the game: by message to CallbackGamePay.
// existGame quits; any other call is logged.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(fieldName); }
        public void Call(string methodName, params object[] args) { Phone(methodName, args); }
        public void CallStatic(string methodName, params object[] args) { Phone(methodName, args); }
        static void Phone(string methodName, object[] args)
        {
            Debug.Log("Android call " + methodName + " " + string.Join(", ", args));
            if (methodName == "existGame") Application.Quit();
            else if (methodName == "UnityCallAndroid_Pay")
            {
                Debug.Log("Phone billing: payment refused (unpaid)");
                foreach (GameObject root in PlayerLoop.Roots())
                    root.SendMessage("CallbackGamePay", "{\"payResult\":0}", SendMessageOptions.DontRequireReceiver);
            }
        }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
