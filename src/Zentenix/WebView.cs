/*
 * Shows a web page through a WebViewObject over the NGUI interface, with a close button from a
 * prefab placed under the UI root on layer 10. Open builds the view and the button and keeps the
 * button disabled; one second later OpenWebView reveals the page and enables it. A click or a
 * RequestCloseAll cue disables the button again, and after another second Close destroys the view
 * and button, runs the caller's callback, posts a Close cue, saves the no-more checkbox if it was
 * used and destroys this component. A setup failure goes straight to Close, so the callback still
 * runs.
 */
using UnityEngine;
using System;

namespace Zentenix
{
    public class WebView : MonoBehaviourExtends, ICueReceiver<WebViewCue>
    {
        private System.Action callback;
        private WebViewObject webViewObject;
        private GameObject CloseButton;

        private UIToggle toggleNoMore;
        private bool m_useCheckBox = false;

        private Cue.CallBackTable<WebViewCue> callBackTable;

        /// <summary>
        /// Shared by the web view's panel and the close button's panel.
        /// </summary>
        private const int Depth = 500000;

        private const float InvokeDelayTime = 1.0f;

        private const string defaultUserAgent = "Mozilla/5.0 (iPhone; CPU iPhone OS 7_1_2 like Mac OS X) AppleWebKit/537.51.2 (KHTML, like Gecko) Version/7.0 Mobile/11D257 Safari/9537.53";

        //-------------------------------------------
        // 初期化(Destroy)
        //-------------------------------------------
        // 削除
        public void OnDestroy()
        {
            RemoveCueReceiver(this);
        }

        // 開く
        public void Open(string url, GameObject prefabCloseButton, System.Action action = null, bool useCheckBox = false)
        {
            m_useCheckBox = useCheckBox;

            // Registered before any failure check, so an early Error path still posts the Close
            // cue and OnDestroy has a registration to remove.
            AddCueReceiver(Cue.Stream.WebView, this);

            callback = action;

            if (prefabCloseButton == null)
            {
                Error();
                return;
            }

            webViewObject = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
            if (webViewObject == null)
            {
                Error();
                return;
            }

            // Webページビュー初期化
            webViewObject.Init((msg) =>
            {
            },
            false, defaultUserAgent,
            (msg) =>
            {
            },
            (msg) =>
            {
            },
            true);

            // URLロード
            webViewObject.LoadURL(url);

            // fixedAspectRate対策
            int[] margines = CalcMargin(0, 74, 0, 0);
            // The 74-unit top inset is given in design space and converted to screen pixels inside
            // the letterboxed area.
            webViewObject.SetMargins(margines[0], margines[1], margines[2], margines[3]);


            UIPanel panel = webViewObject.gameObject.AddComponent<UIPanel>();
            panel.depth = Depth;
            // Layer 10 is also the layer searched for below; the close button must hang under a
            // UIRoot on that layer, and if there is none the view is closed at once.
            webViewObject.gameObject.layer = 10;

            UIRoot[] uiroots = GameObject.FindObjectsOfType<UIRoot>();

            GameObject rootUI = null;

            foreach (UIRoot uiroot in uiroots)
            {
                if (uiroot.gameObject.layer == 10)
                {
                    rootUI = uiroot.gameObject;
                    break;
                }
            }

            if (!rootUI)
            {
                Error();
                return;
            }

            CloseButton = NGUITools.AddChild(rootUI, prefabCloseButton);
            if (CloseButton == null)
            {
                Error();
                return;
            }

            UIPanel panel2 = CloseButton.GetComponent<UIPanel>();
            if (panel2 != null)
            {
                panel2.depth = Depth;
            }
            CloseButton.SetActive(true);
            NGUITools.SetLayer(CloseButton, rootUI.layer);

            // ボタンを無効化
            UIButton btn = CloseButton.GetComponentInChildren<UIButton>();
            if (btn != null)
            {
                EventDelegate.Add(btn.onClick, OnClickCloseButton);
                // The click handler is attached now, but the button stays disabled until
                // OpenWebView, so the page cannot be closed during its first second.
                btn.enabled = false;
            }
            else
            {
                Error();
                return;
            }

            // The Toggle child is shown only when useCheckBox is set and starts from the saved
            // WebViewNoMore preference; in that case the time it was shown is also stored in the
            // preferences.
            GameObject checkboxObj = UnityExtention.FindGo(CloseButton, "Toggle");
            if (checkboxObj != null)
            {
                checkboxObj.SetActive(m_useCheckBox);

                toggleNoMore = checkboxObj.GetComponent<UIToggle>();
                if (toggleNoMore != null)
                {
                    toggleNoMore.value = MonoBehaviourSingleton<PrefsManager>.Instance.WebViewNoMore;
                }
                if(m_useCheckBox) MonoBehaviourSingleton<PrefsManager>.Instance.WebViewInformationConfirmTime = TimeUtility.DateToStr(RealServerTime.GetCurrentRealTime());
            }

            // 一定時間後にwebviewを表示する
            Invoke("OpenWebView", InvokeDelayTime);
        }

        /// <summary>
        /// Runs through Invoke, one second after Open.
        /// </summary>
        void OpenWebView()
        {
            // webviewを表示する
            if (webViewObject != null)
            {
                webViewObject.SetVisibility(true);
            }
            // ボタンを有効化する
            UIButton btn = CloseButton.GetComponentInChildren<UIButton>();
            if (btn != null)
            {
                btn.enabled = true;
            }

            PostCue(new WebViewCue(Cue.Category.UI, WebViewCue.Id.Open));
        }

        // 閉じる
        void Close()
        {
            // Each part is checked for null because Error can call this before that part exists.
            if (webViewObject != null)
            {
                GameObject.Destroy(webViewObject.gameObject);
                webViewObject = null;
            }

            if (CloseButton != null)
            {
                GameObject.Destroy(CloseButton);
                CloseButton = null;
            }

            if (callback != null)
            {
                callback.Call();
            }

            PostCue(new WebViewCue(Cue.Category.UI, WebViewCue.Id.Close));

            // The checkbox choice is saved only when the checkbox was shown.
            if( m_useCheckBox && toggleNoMore != null )
            {
                MonoBehaviourSingleton<PrefsManager>.Instance.WebViewNoMore = toggleNoMore.value;
                MonoBehaviourSingleton<PrefsManager>.Instance.Save();
            }
            
            // Removes only this component; the web view and button objects were destroyed above.
            GameObject.Destroy(this);
        }

        // 強制的に閉じる
        void Error()
        {
            Close();
        }

        // ボタンクリック処理
        void OnClickCloseButton()
        {
            // ボタンを無効化
            UIButton btn = CloseButton.GetComponentInChildren<UIButton>();
            if (btn != null)
            {
                btn.enabled = false;
            }

            // 一定時間後に閉じる
            Invoke("Close", InvokeDelayTime);
        }

        /// <summary>
        /// Maps design-space margins to screen pixels. The design size is 1136x640 unless the UI
        /// camera's FixedAspectRate supplies one. On a screen wider than that ratio, dw is each
        /// side bar's width; otherwise dh is the top and bottom bar height. For a 2048x1536 screen,
        /// dh = (1536 - 2048 * 640 / 1136) / 2 = 191, so a top of 74 becomes 74 * 1154 / 640 + 191
        /// = 324.
        /// </summary>
        private int[] CalcMargin(int left, int top, int right, int bottom)
        {
            float screenWidth = Screen.width;
            float screenHeight = Screen.height;

            float width = 1136.0f;
            float height = 640.0f;

            if (MonoBehaviourSingleton<WindowManager>.Instance.CameraUiTop != null)
            {
                FixedAspectRate fixedAspectRate = MonoBehaviourSingleton<WindowManager>.Instance.CameraUiTop.gameObject.GetComponent<FixedAspectRate>();
                if (fixedAspectRate != null && fixedAspectRate.aspect.y > 0)
                {
                    height = fixedAspectRate.aspect.y;
                    width = fixedAspectRate.aspect.x;
                }
            }

            int dw = 0;
            int dh = 0;

            float sw = screenHeight / screenWidth;
            float dw2 = height / width;
            if (sw <= dw2)
            {
                dw = (int)((screenWidth - screenHeight / dw2) / 2);
            }
            else
            {
                dh = (int)((screenHeight - screenWidth * dw2) / 2);
            }

            int rLeft = (int)(left * (screenWidth - dw * 2) / width + dw);
            int rTop = (int)(top * (screenHeight - dh * 2) / height + dh);
            int rRight = (int)(right * (screenWidth - dw * 2) / width + dw);
            int rBottom = (int)(bottom * (screenHeight - dh * 2) / height + dh);

            return new int[] { rLeft, rTop, rRight, rBottom };
        }

        /// <summary>
        /// Builds the callback table on first use; only RequestCloseAll is mapped, and it takes the
        /// same path as a button click.
        /// </summary>
        public void OnReceivedCue(WebViewCue cue)
        {
            if (callBackTable == null)
            {
                callBackTable = new Cue.CallBackTable<WebViewCue>
                {
                    { WebViewCue.Id.RequestCloseAll, OnReceivedCue_RequestCloseAll },
                };
            }
            callBackTable.Execute(cue);
        }

        private void OnReceivedCue_RequestCloseAll(WebViewCue cue)
        {
            OnClickCloseButton();
        }
    }
}
