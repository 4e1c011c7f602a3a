// Stand-ins for services that are not rebuilt here.
// - UnityEngine.Advertisements: the ad service. It initializes, but no ad is ever ready, so a show
//   reports Failed and banners stay hidden.
// - AndroidJavaClass/AndroidJavaObject: the game's own Java activity, which is not here. Every call
//   is logged. The payment calls answer unpaid, the way the Java side answers: on the next frame it
//   sends the named message to the named game object. Other calls get no answer.
using System;
using System.Linq;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isSupported { get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; } }
        public static bool isInitialized { get; private set; }
        internal static void Reset() { isInitialized = false; }

        public static void Initialize(string gameId, bool testMode)
        {
            Debug.Log("Advertisement.Initialize " + gameId);
            isInitialized = true;
        }

        public static bool IsReady() { return false; }
        public static bool IsReady(string placementId) { return false; }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Advertisement.Show " + placementId + ": not ready");
            showOptions?.resultCallback?.Invoke(ShowResult.Failed);
        }

        public static class Banner
        {
            public static bool isLoaded { get { return false; } }
            public static void Show(string placementId) { Debug.Log("Advertisement.Banner.Show " + placementId + ": not loaded"); }
            public static void Hide() { Debug.Log("Advertisement.Banner.Hide"); }
        }
    }
}

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("Android " + className + "." + fieldName);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default(T);
        }

        public void Call(string methodName, params object[] args) { Answer(methodName, args); }

        public T Call<T>(string methodName, params object[] args)
        {
            Answer(methodName, args);
            return default(T);
        }

        private void Answer(string methodName, object[] args)
        {
            Debug.Log("Android " + className + "." + methodName + "(" + string.Join(", ", args ?? new object[0]) + ")");
            if (methodName == "getPayWeiXin") Send("WX_ZFB_PayManager", "PayResult_WX", "NOTPAY");
            // purchase(productId, gameObjectName, successMethod, failMethod): the store answers unpaid.
            else if (methodName == "purchase" && args.Length == 4) Send((string)args[1], (string)args[3], args[0]);
        }

        private static void Send(string objectName, string method, object arg)
        {
            World.posted.Add(() =>
            {
                var go = GameObject.Find(objectName);
                if (go != null) go.SendMessage(method, arg);
                else Debug.LogError("UnitySendMessage: no object " + objectName);
            });
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
