/*
 * Shows the gacha lineup as a scrolling list. CoOpen requests GetGachaInfoList, and a success
 * response rebuilds the rows through UpdateWidgets before the base panel opens. Each row is a
 * ShopGachaListItem that receives this panel. The two last-played IDs, set through
 * SetLastPlayGachaID, choose which row the list scrolls to on the next rebuild. The scroll
 * controller is created on the first rebuild, cleared and reused on later ones, and disposed in
 * OnDestroy.
 */
using UnityEngine;
using System.Collections;
using Zentenix.ProtocolService;
using Zentenix.Define;
using Param = Zentenix.ProtocolService.Param;

namespace Zentenix
{
    /// <summary>
    /// ガチャ情報を表示するパネル
    /// </summary>
    public class ShopGachaPanel : UIElement
    {
        /// <summary>
        /// スクロールViewライン
        /// </summary>
        [SerializeField]
        private GameObject scrollViewItem;

        /// <summary>
        /// スクロールビュー
        /// </summary>
        private UIScrollView scrollView;

        /// <summary>
        /// スクロールビューバー
        /// </summary>
        private UIScrollBar scrollBar;

        /// <summary>
        /// iScrollViewコントローラ
        /// </summary>
        private AppUIScrollViewController appScrollView;

        /// <summary>
        /// 最後に引いたステップガチャID
        /// </summary>
        public int lastPlayStepGachaID;
        /// <summary>
        /// 最後に引いたガチャID
        /// </summary>
        public int lastPlayGachaID;
        
        /// <summary>
        /// Awake
        /// </summary>
        override public void Awake()
        {
            base.Awake();

            scrollView = GetComponentInChildren<UIScrollView>();
            scrollBar = GetComponentInChildren<UIScrollBar>();
            // Zero never matches a row, because UpdateWidgets only compares IDs that are greater
            // than zero, so no row counts as just played until SetLastPlayGachaID is called.
            lastPlayStepGachaID = 0;
            lastPlayGachaID = 0;
        }

        /// <summary>
        /// Start
        /// </summary>
        void Start()
        {
        }

        /// <summary>
        /// Update
        /// </summary>
        void Update()
        {
        }

        /// <summary>
        /// 開く
        /// </summary>
        protected override IEnumerator CoOpen(object o)
        {
            GetGachaInfoList service = new GetGachaInfoList();
            // The handler is attached before the request is sent and fills the list only when the
            // response arrives.
            service.onReceiveResponse += (r) =>
            {
                GetGachaInfoList.Response response = r.responseObject as GetGachaInfoList.Response;
                // Only status 0 rebuilds the list. Any other value is cast to a status code and
                // shown in an error dialog, and the rows are left as they were.
                if (response.status == 0)
                {
                    UpdateWidgets(response);
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
                        (ErrorCode.StatusCode)response.status, null);
                }
            };

            // Waiting for the request here means the rows already exist when the base open below
            // runs.
            yield return ProtocolManager.Request(service);

            yield return StartCoroutine(base.CoOpen(o));

            // During the tutorial the first-time description is skipped, and UpdateWidgets points
            // the tutorial guide at the first row instead.
            if (!MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
            {
                if (FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.SEC_SHOP_GACHA))
                {
                    FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.SEC_SHOP_GACHA);
                }
            }
        }

        private void UpdateWidgets(GetGachaInfoList.Response response)
        {
            // Reopening the panel clears the old rows rather than creating a second controller, so
            // the rows are not duplicated.
            if (appScrollView == null)
            {
                appScrollView = new AppUIScrollViewController(scrollView.gameObject, scrollBar.gameObject);
            }
            else
            {
                appScrollView.RemoveAll();
            }

            var Grid = scrollView.gameObject.gameObject.GetComponent<UIGrid>();
            // This keeps 0 when no row matches the last-played IDs. A match on the very first row
            // also leaves it at 0, so that case looks the same as no match.
            int nowOpenedIndex = 0;
            bool isCueSeted = false;

            foreach (Param.GachaInfo gachaInfo in response.gachaInfoList)
            {
                var go = appScrollView.AddItem(scrollViewItem);

                if (go != null)
                {
                    var listItem = go.GetComponent<ShopGachaListItem>();
                    if (listItem != null)
                    {
                        listItem.UpdateWidgets(gachaInfo, this);
                    }

                    //チュートリアルの場合はガイドを出す
                    if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial && !isCueSeted)
                    {
                        //ガイドを設定
                        TutorialUtility.NotifyGuideReady(TutorialScenario.GuideSequence.SHOP_GACHA, listItem.GachaButtonInfoSingle.button.gameObject);
                        // The guide is attached only to the first row that is added.
                        isCueSeted = true;
                    }

                    //ガチャを引いた直後はそのガチャの所を開いておく
                    if((gachaInfo.stepupGachaId > 0 && gachaInfo.stepupGachaId == lastPlayStepGachaID) ||
                       (gachaInfo.gachaId > 0 && gachaInfo.gachaId == lastPlayGachaID))
                    {
                        // This is the index of the row just added. For example, a match on the
                        // third row gives 3 - 1 = 2. If several rows match, the last one wins.
                        nowOpenedIndex = appScrollView.ItemList.Count - 1;
                    }

                    var itemCollider = go.gameObject.GetComponent<BoxCollider>();
                    if (itemCollider != null)
                    {
                        if (Grid != null)
                            itemCollider.size = new Vector3(itemCollider.size.x, Grid.cellHeight, itemCollider.size.z);
                        itemCollider.enabled = true;
                    }
                }
            }

            if (nowOpenedIndex == 0)
            {
                appScrollView.Open(false);
            }
            else
            {
                appScrollView.Open(true);
                // The list opens scrolled so that the just-played row is in view.
                appScrollView.SetScrollOffset(nowOpenedIndex, 1.6f);
            }
        }

        /// <summary>
        /// OnDestroy
        /// </summary>
        override public void OnDestroy()
        {
            if (appScrollView != null)
            {
                // The controller is disposed before base.OnDestroy runs.
                appScrollView.Dispose();
                appScrollView = null;
            }

            base.OnDestroy();
        }


        /// <summary>
        /// ステップアップガチャID、ガチャIDのセット
        /// </summary>
        public void SetLastPlayGachaID(int stepupGachaID, int gachaID)
        {
            // The new values only take effect on the next UpdateWidgets, which is the next time
            // CoOpen runs.
            lastPlayStepGachaID = stepupGachaID;
            lastPlayGachaID = gachaID;
        }
    }

}
