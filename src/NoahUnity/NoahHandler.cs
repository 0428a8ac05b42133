/*
 * A persistent Unity component drives the Noah singleton's lifecycle and relays its events to game
 * scripts. Unity's Awake, Start, OnApplicationPause and OnDestroy connect, suspend, resume,
 * reconnect and close Noah.Instance using the static credential fields. Each On* string handler
 * decodes a JSON payload into a Hashtable and hands it to the matching delegate stored on
 * Noah.Instance, logging a warning when that delegate is unset. Connect results and pause changes
 * go by SendMessage to the GameObject whose name CreateInstance stored. CreateInstance therefore
 * has to run before the first connect completes.
 */
using UnityEngine;
using System.Collections;

namespace NoahUnity
{
    public class NoahHandler : MonoBehaviour, NoahHandlerInterface
    {
        /// <summary>
        /// Static connection values shared by every Connect call here (Start, resume and
        /// InternalReconnect), so changes made before Start or before a resume are used by the next
        /// connect.
        /// </summary>
        public static string app_name = "com.example.game";
        public static string consumer_key = "CONSUMER_KEY_PLACEHOLDER";
        public static string secret_key = "SECRET_KEY_PLACEHOLDER";
        public static string action_id = "ACTION_ID_PLACEHOLDER";

        /// <summary>
        /// Cached debug flag, applied to the singleton in Start and again whenever NoahDebug is
        /// set.
        /// </summary>
        static private bool noahDebug = false;

        /// <summary>
        /// Name of the GameObject that receives SendMessage calls. It stays empty until
        /// CreateInstance sets it, and it is looked up by name on each send.
        /// </summary>
        static private string messageReceiver = string.Empty;

        /// <summary>
        /// The setter forwards the value to Noah.Instance at once and also caches it, so Start
        /// reapplies the same value.
        /// </summary>
        public static bool NoahDebug
        {
            get
            {
                return noahDebug;
            }
            set
            {
                noahDebug = value;
                Noah.Instance.SetDebugMode(noahDebug);

            }
        }

        public void Awake()
        {
            // Keeps the handler alive across scene loads so callbacks and the OnDestroy cleanup
            // are not lost when a scene changes.
            DontDestroyOnLoad(transform.gameObject);
        }

        public void Start()
        {
            Noah.Instance.SetDebugMode(noahDebug);
            // The connect result arrives in ConnectCallback, which relays it to the receiver
            // object.
            Noah.Instance.Connect(consumer_key, secret_key, action_id, ConnectCallback, null);
        }

        public void OnApplicationPause(bool pause)
        {
            // On pause, the receiver is notified first, then the banner is closed and the
            // singleton suspended. On resume, Resume must precede Connect, the same order
            // InternalReconnect uses.
            if (pause)
            {
                ApplicationPause(pause);
                Noah.Instance.CloseBanner();
                Noah.Instance.Suspend();
            }
            else
            {
                ApplicationPause(pause);
                Noah.Instance.Resume();
                Noah.Instance.Connect(consumer_key, secret_key, action_id, ConnectCallback, null);
            }
        }

        public void OnDestroy()
        {
            // Suspends before closing, matching the pause path.
            Noah.Instance.Suspend();
            Noah.Instance.Close();
        }

        /// <summary>
        /// Instance side of the static Reconnect, so callers need no handler reference.
        /// </summary>
        private void InternalReconnect()
        {
            Noah.Instance.Resume();
            Noah.Instance.Connect(consumer_key, secret_key, action_id, ConnectCallback, null);
        }

        public void On15minutes()
        {

        }

        public void OnCommit(string arg)
        {
            // Every On* handler from here follows this pattern. The "as" cast yields null when the
            // payload's top level is not a JSON object, and the delegate then receives null.
            Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;

            if (Noah.Instance.commitCallback != null)
            {
                Noah.Instance.commitCallback(hashTable);
            }
            else
            {
                Debug.LogWarning("Undefined commitCallback");
            }

        }

        public void OnConnect(string arg)
        {
            Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;
            if (Noah.Instance.connectCallback != null) {
                Noah.Instance.connectCallback(hashTable);
            }
            else {
                Debug.LogWarning("Undefined connectCallback");
            }

        }

        public void OnDelete(string arg)
        {
            Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;

            if (Noah.Instance.deleteCallback != null)
            {
                Noah.Instance.deleteCallback(hashTable);
            }
            else
            {
                Debug.LogWarning("Undefined deleteCallback");
            }

        }

        public void OnGetPoint(string arg)
        {
            Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;

            if (Noah.Instance.getPointCallback != null)
            {
                Noah.Instance.getPointCallback(hashTable);
            }
            else
            {
                Debug.LogWarning("Undefined getPointCallback");
            }

        }

        public void OnGUID(string arg)
        {
            Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;

            if (Noah.Instance.GUIDCallback != null)
            {
                Noah.Instance.GUIDCallback(hashTable);
            }
            else
            {
                Debug.LogWarning("Undefined GUIDCallback");
            }

        }

        public void OnPurchased(string arg)
        {
            Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;

            if (Noah.Instance.purchasedCallback != null)
            {
                Noah.Instance.purchasedCallback(hashTable);
            }
            else
            {
                Debug.LogWarning("Undefined purchasedCallback");
            }
        }

        public void OnUsedPoint(string arg)
        {
            Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;

            if (Noah.Instance.usedPointCallback != null)
            {
                Noah.Instance.usedPointCallback(hashTable);
            }
            else
            {
                Debug.LogWarning("Undefined usedPointCallback");
            }
        }

        public void OnWidget(string arg)
        {
            Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;

            if (Noah.Instance.widgetCallback != null)
            {
                Noah.Instance.widgetCallback(hashTable);
            }
            else
            {
                Debug.LogWarning("Undefined widgetCallback");
            }
        }

        /// <summary>
        /// One banner event feeds two delegates with the same Hashtable, the get delegate before
        /// the show delegate. Each missing delegate logs its own warning, and neither blocks the
        /// other.
        /// </summary>
        public void OnBannerView(string arg)
        {
            Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;

            if (Noah.Instance.getBannerViewCallback != null)
            {
                Noah.Instance.getBannerViewCallback(hashTable);
            }
            else
            {
                Debug.LogWarning("Undefined getBannerViewCallback");
            }

            if (Noah.Instance.showBannerViewCallback != null)
            {
                Noah.Instance.showBannerViewCallback(hashTable);
            }
            else
            {
                Debug.LogWarning("Undefined showBannerViewCallback");
            }
        }

        public void OnReview(string arg)
        {
            Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;

            if (Noah.Instance.reviewCallback != null)
            {
                Noah.Instance.reviewCallback(hashTable);
            }
            else
            {
                Debug.LogWarning("Undefined reviewCallback");
            }
        }

        public void OnRewardView(string arg)
        {
            // Same dual dispatch as OnBannerView: the get delegate runs first, then the show
            // delegate.
            Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;

            if (Noah.Instance.getRewardViewCallback != null)
            {
                Noah.Instance.getRewardViewCallback(hashTable);
            }
            else
            {
                Debug.LogWarning("Undefined getRewardViewCallback");
            }

            if (Noah.Instance.showRewardViewCallback != null)
            {
                Noah.Instance.showRewardViewCallback(hashTable);
            }
            else
            {
                Debug.LogWarning("Undefined showRewardViewCallback");
            }

        }

        public void OnOffer(string arg)
        {
            Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;

            if (Noah.Instance.offerCallback != null)
            {
                Noah.Instance.offerCallback(hashTable);
            }
            else
            {
                Debug.LogWarning("Undefined offerCallback");
            }


        }

        public void OnBannerClickOfferUnity(string arg)
        {
            // Unlike the delegate relays, this handler acts itself. It reads the "result" key,
            // parses it as an int, maps it through Noah.ConvertResultState and opens the offer
            // only on Success. Any other state is ignored without logging.
            Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;
            string result = hashTable["result"].ToString();
            if (Noah.ConvertResultState(int.Parse(result)) == Noah.ResultState.Success)
            {
                Noah.Instance.OfferFromBanner();
            }
        }

        public void OnWidgetOpenUnity(string arg)
        {
            // Same result check as OnBannerClickOfferUnity, but a Success opens the widget view.
            Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;
            string result = hashTable["result"].ToString();
            if (Noah.ConvertResultState(int.Parse(result)) == Noah.ResultState.Success)
            {
                Noah.Instance.WidgetView();
            }
        }

        public void OnShop(string arg)
        {
            Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;
            if (Noah.Instance.shopCallback != null)
            {
                Noah.Instance.shopCallback(hashTable);
            }
            else
            {
                Debug.LogWarning("Undefined shopCallback");
            }

        }

        /// <summary>
        /// The raw string is passed through without JSON decoding, as in the next handler.
        /// </summary>
        public void NoahBannerWallViewControllerDidFnish(string arg) {
            if (Noah.Instance.noahBannerWallViewControllerDidFnishCallback != null)
            {
                Noah.Instance.noahBannerWallViewControllerDidFnishCallback(arg);
            }
            else {
                Debug.LogWarning("Undefined noahBannerWallViewControllerDidFnishCallback");
            }
        }

        public void NoahOfferViewControllerDidDisappear(string arg)
        {
            if (Noah.Instance.noahOfferViewControllerDidDisappearCallback != null)
            {
                Noah.Instance.noahOfferViewControllerDidDisappearCallback(arg);
            }
            else
            {
                Debug.LogWarning("Undefined noahOfferViewControllerDidDisappearCallback");
            }
        }

        // call NoahHandler.CreateInstance(gameObject);
        public static bool CreateInstance(GameObject go)
        {
            // The receiver name is stored even when a handler already exists. A second call with
            // another object therefore redirects messages while returning false. The method
            // returns true only when it creates the new "Noah" object. Because the name is set
            // before AddComponent, it is already in place when Start connects.
            messageReceiver = go.name;

            if (FindObjectOfType<NoahHandler>() == null)
            {
                GameObject NoahCallbackHandler = new GameObject("Noah");
                NoahCallbackHandler.AddComponent<NoahHandler>();
                return true;
            }
            else {
                Debug.Log("NoahHandler : NoahHandler already exists.");
                return false;
            }
        }

        // call directly NoahHandler.Reconnect();
        public static void Reconnect()
        {
            // Uses the first handler Unity finds and does nothing when none exists.
            NoahHandler handler = GameObject.FindObjectOfType<NoahHandler>();
            if (handler != null)
            {
                handler.InternalReconnect();
            }
        }

        // send message
        private void ConnectCallback(Hashtable hashTable)
        {
            Debug.Log("NoahHandler : connect callback.");

            // The receiver is found by name on each callback, so a renamed or destroyed receiver
            // takes the error branch.
            GameObject receiverObject = GameObject.Find(messageReceiver);

            if (receiverObject != null)
            {
                // Calls a method named "Connect" on the receiver's components with the decoded
                // result. Under Unity's default SendMessage options, an error is logged if no
                // component has such a method.
                receiverObject.SendMessage("Connect", hashTable);
            }
            else
            {
                Debug.LogError("NoahHandler : not found " + messageReceiver + ".");
            }
        }

        // send message
        private void ApplicationPause(bool pause)
        {
            Debug.Log("NoahHandler : application pause.");

            // Same name lookup as ConnectCallback. The pause flag goes to a method named
            // "ApplicationPause", and OnApplicationPause calls this before suspending or resuming.
            GameObject receiverObject = GameObject.Find(messageReceiver);

            if (receiverObject != null)
            {
                receiverObject.SendMessage("ApplicationPause", pause);
            }
            else
            {
                Debug.LogError("NoahHandler : not found " + messageReceiver + ".");
            }
        }
    }
}
