/*
 * Singleton that survives scene loads. Each Open adds a new WebView component to this object and
 * passes it the shared close-button prefab; that component destroys itself when it closes.
 */
using UnityEngine;

namespace Zentenix
{
    public class WebViewManager : MonoBehaviourSingleton<WebViewManager>
    {
        public GameObject prefabCloseButton;

        //-------------------------------------------
        // 初期化(Awake)
        //-------------------------------------------
        public override void Awake()
        {
            base.Awake();
            DontDestroyOnLoad(gameObject);
        }

        // 呼び出し
        public void Open(string url, System.Action action = null, bool useCheclBox = false)
        {
            WebView webView = gameObject.AddComponent<WebView>();
            webView.Open(url, prefabCloseButton, action, useCheclBox);
        }
    }
}
