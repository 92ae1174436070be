// Stand-in for the phone's Java side (the engine's AndroidJavaClass / AndroidJavaObject bridge):
// every call returns its type's default; a payment ("pay") answers unpaid, a frame later, through
// the game's own callbacks (finishPayProcessCode, then finishPayProcess with -1), as the phone's
// billing does by UnitySendMessage. Only a test's own call to AnswerNextPaymentPaid makes it pay.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>The calls made to the Java side, "Class.method", newest last (the host's).</summary>
        public static readonly List<string> Calls = new List<string>();
        static bool nextPaid;

        /// <summary>For a test only: the next payment answers paid.</summary>
        public static void AnswerNextPaymentPaid() { nextPaid = true; }
        internal static void Reset() { nextPaid = false; }

        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string method, params object[] args)
        {
            Calls.Add(className + "." + method);
            if (method == "pay") AnswerPayment(args.Length > 0 ? args[0] as string : "");
        }
        public T Call<T>(string method, params object[] args) { Calls.Add(className + "." + method); return Default<T>(); }
        public void CallStatic(string method, params object[] args) { Calls.Add(className + "." + method); }
        public T CallStatic<T>(string method, params object[] args) { Calls.Add(className + "." + method); return Default<T>(); }
        public T GetStatic<T>(string field)
        {
            return typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)) ? (T)(object)new AndroidJavaObject(field) : Default<T>();
        }
        public void Dispose() { }

        static T Default<T>() { return typeof(T) == typeof(string) ? (T)(object)"" : default(T); }

        static void AnswerPayment(string code)
        {
            string result = nextPaid ? "1" : "-1";
            nextPaid = false;
            GameObject receiver = GameObject.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>()
                .Where(b => b.GetType().GetMethod("finishPayProcess") != null).Select(b => b.gameObject).FirstOrDefault();
            if (receiver == null) return;
            Host.AtFrameEnd(() =>
            {
                receiver.SendMessage("finishPayProcessCode", code, SendMessageOptions.DontRequireReceiver);
                receiver.SendMessage("finishPayProcess", result, SendMessageOptions.DontRequireReceiver);
            });
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
