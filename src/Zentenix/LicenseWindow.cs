/*
 * Shows the open-source license text for the running platform in a scroll view. Open starts a
 * coroutine on the ApplicationModel singleton. The coroutine loads the license spec list from
 * Resources, picks the text for the platform, unloads the loader and only then calls base.Open.
 * The OnOpen handler then copies that text into the label and refreshes the scroll bars, so the
 * text must be chosen before the window opens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix;

namespace Zentenix
{
    /// <summary>
    /// オープンソースライセンス表示ウィンドウ
    /// </summary>
    public class LicenseWindow : AppUIWindow
    {
        private string licenseText = string.Empty;

        /// <summary>
        /// コンストラク.
        /// </summary>
        public LicenseWindow(AppUIControl parent, GameObject rootObject)
            : base(parent, rootObject, AppUIWindow.Type.None, true, true)
        {
            InitializeUI();
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        public override void Dispose()
        {
            FinalizeUI();
            base.Dispose();
        }

        /// <summary>
        /// ウィンドウオープン.
        /// </summary>
        public override void Open()
        {
            // The window opens only when the coroutine reaches base.Open at its end, so Open
            // itself returns before the window is shown.
            MonoBehaviourSingleton<ApplicationModel>.Instance.StartCoroutine(CoOpen());
        }


        /// <summary>
        /// UIの初期化.
        /// </summary>
        private void InitializeUI()
        {
            //閉じる
            AppUIButton closeButton = GetButton("Panel_OpenSourceLicense/Button_Close");
            closeButton.onClick += OnClickClose;

            //ウィンドウイベント
            onOpen += OnOpen;
        }

        /// <summary> 
        /// UI終了化.
        /// </summary>
        private void FinalizeUI()
        {
        }

        /// <summary>
        /// ここから先はプラットフォーム判定を区切る
        /// </summary>
        private IEnumerator CoOpen()
        {
            var loader = new AssetLoader(AssetLoader.LoaderMode.Resources);
            yield return loader.LoadAsync<LicenseDataSpecList>(AssetLoader.Type.Common, "LicenseDataSpecList");
            LicenseDataSpecList list = loader.GetAsset<LicenseDataSpecList>();
            List<LicenseDataSpec> specList = list.list;
            Dictionary<int, LicenseDataSpec> specDic = new Dictionary<int, LicenseDataSpec>();
            foreach (LicenseDataSpec spec in specList)
            {
                // Specs are indexed by their Platform value, so a later entry with the same
                // Platform replaces an earlier one.
                specDic[spec.Platform] = spec;
            }
            // iPhone uses the entry keyed 2 and Android the entry keyed 3; Windows and every other
            // platform use the entry keyed 1. The dictionary indexer needs the chosen key to be
            // present in the loaded list.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                licenseText = specDic[2].Text;
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                licenseText = specDic[3].Text;
            }
            else if (Application.platform == RuntimePlatform.WindowsPlayer)
            {
                licenseText = specDic[1].Text;
            }
            else
            {
                licenseText = specDic[1].Text;
            }
            // licenseText holds its own reference to the chosen string, so unloading the assets
            // here leaves the text available to OnOpen.
            loader.UnLoadAll();
            loader = null;

			base.Open();
		}


        private void OnOpen(object sender, object arg)
        {
            AppUILabel licenseLabel = GetLabel("Panel_OpenSourceLicense/List/ScrollView/Label_License");
            if (licenseLabel != null)
            {
                licenseLabel.Text = licenseText;
            }

            var scrollView = GetGameObjectFromPath("Panel_OpenSourceLicense/List/ScrollView");
            if (scrollView != null)
            {
                // The scroll bars are refreshed after the text is set so that they match the new
                // content size.
                scrollView.GetComponent<UIScrollView>().UpdateScrollbars();
            }
        }

        /// <summary>
        /// クリックイベント_閉じる.
        /// </summary>
        private void OnClickClose(object sender, object arg)
        {
            // Close
            Close();
        }
    }
}
