// Stand-in for Unity's bridge to Java and for the game's Android activity behind it, not Unity's
// code: UnityPlayer's currentActivity writes each call as "activity: METHOD ARGS" and does nothing
// more. No ad SDK is behind it, so no ad shows and nothing calls back by itself.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) =>
            Console.WriteLine(string.Join(" ", new object[] { "activity:", methodName }.Concat(args)));
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly AndroidJavaObject activity = new AndroidJavaObject();
        readonly string className;

        public AndroidJavaClass(string className) => this.className = className;

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
                return (T)(object)activity;
            throw new InvalidOperationException("No static field " + fieldName + " in " + className);
        }
    }
}
