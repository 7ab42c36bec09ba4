// Stand-in for Unity's outside services: IAP store (unpaid), ads (finished), analytics (dropped), Social (local), WWW (local files), GUI, Android.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.Events;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>Runs the services' answers on the next frame, as a store, an ad or a sign-in would answer later
    /// (the stand-in's own, also used by the other services' stand-ins).</summary>
    public sealed class ServiceAnswers : MonoBehaviour
    {
        static ServiceAnswers runner;
        readonly List<Action> due = new List<Action>();

        public static void Later(Action answer)
        {
            if (runner == null)
            {
                var go = new GameObject("ServiceAnswers");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<ServiceAnswers>();
            }
            runner.due.Add(answer);
        }

        void Update()
        {
            Action[] now = due.ToArray();
            due.Clear();
            foreach (Action answer in now) Engine.Safely(answer);
        }
    }

    public static class Social
    {
        public static ILocalUser localUser { get; } = new LocalUser();

        /// <summary>The player on this device: signing in always succeeds, with a local account.</summary>
        sealed class LocalUser : ILocalUser
        {
            public string id { get; private set; } = "0";
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback) { Authenticate((ok, message) => callback?.Invoke(ok)); }
            public void Authenticate(Action<bool, string> callback)
            {
                ServiceAnswers.Later(() =>
                {
                    id = "LocalPlayer";
                    authenticated = true;
                    callback?.Invoke(true, null);
                });
            }
        }
    }

    /// <summary>A download: nothing leaves this machine, so only a local file is read; any other address reports an error.</summary>
    public class WWW : CustomYieldInstruction
    {
        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            if (!url.Contains("://") || url.StartsWith("file://"))
            {
                if (File.Exists(path)) text = File.ReadAllText(path);
                else error = "Cannot open file " + path;
            }
            else error = "Cannot connect to destination host";
        }

        public bool isDone { get { return true; } }
        public string text { get; } = "";
        public string error { get; }
        public override bool keepWaiting { get { return false; } }
    }

    public static class GUI
    {
        public static string TextArea(Rect position, string text) { return text; }
    }

    /// <summary>A Java object on an Android device; there is none here, so calls do nothing and return default.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string id { get; }
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
        void Authenticate(Action<bool, string> callback);
    }
}

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// The store. It answers every purchase unpaid; only a test may plug in Pay (product id to paid or not).
    /// </summary>
    public static class Store
    {
        public static Func<string, bool> Pay;

        internal static void Purchase(IAPButton button)
        {
            var product = new Product(button.productId);
            Func<string, bool> pay = Pay;
            ServiceAnswers.Later(() =>
            {
                if (pay == null) button.onPurchaseFailed.Invoke(product, PurchaseFailureReason.PurchasingUnavailable);
                else if (pay(product.definition.id)) button.onPurchaseComplete.Invoke(product);
                else button.onPurchaseFailed.Invoke(product, PurchaseFailureReason.PaymentDeclined);
            });
        }
    }

    public class ProductDefinition
    {
        public string id { get; }
        internal ProductDefinition(string id) { this.id = id; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        internal Product(string id) { definition = new ProductDefinition(id); }
        /// <summary>The store stand-in never hands out a receipt.</summary>
        public bool hasReceipt { get { return false; } }
        public string receipt { get { return null; } }
        public ProductMetadata metadata { get; } = new ProductMetadata();
    }

    public class ProductMetadata
    {
        public string isoCurrencyCode { get; } = "USD";
        public decimal localizedPrice { get; }
    }

    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    /// <summary>A purchase button: its Button's click asks the store, and the answer raises onPurchaseComplete or onPurchaseFailed.</summary>
    public class IAPButton : MonoBehaviour
    {
        [Serializable] public class OnPurchaseCompletedEvent : UnityEvent<Product> { }
        [Serializable] public class OnPurchaseFailedEvent : UnityEvent<Product, PurchaseFailureReason> { }

        public string productId = "";
        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();
        public OnPurchaseFailedEvent onPurchaseFailed = new OnPurchaseFailedEvent();

        void Start()
        {
            UI.Button button = GetComponent<UI.Button>();
            if (button != null) button.onClick.AddListener(PurchaseProduct);
        }

        public void PurchaseProduct() { Store.Purchase(this); }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode) { initialized = true; }
        public static bool IsReady() { return initialized; }
        public static bool IsReady(string placementId) { return initialized; }

        /// <summary>Shows an ad: it is watched to the end and reports Finished on the next frame.</summary>
        public static void Show(string placementId, ShowOptions options)
        {
            if (options != null && options.resultCallback != null) ServiceAnswers.Later(() => options.resultCallback(ShowResult.Finished));
        }
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public enum ShowResult { Failed, Skipped, Finished }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>Accepts the event and drops it.</summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) { }
    }
}

namespace UnityEngine.Networking
{
    /// <summary>Present so the namespace exists for the scripts that import it; nothing in it is called.</summary>
    sealed class NetworkingNamespace { }
}
