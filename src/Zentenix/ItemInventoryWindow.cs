/*
 * Shows the player's items under five category tabs, one page at a time, with a spin control for
 * paging. Open does not show the window directly: it requests the first equipment page and calls
 * base.Open only once that reply succeeds, after which OnOpen draws the list and enables the tabs.
 * Tab clicks and page selections go through RequestItemInfoList. It reuses a cached reply for the
 * same category and page, or sends a request whose reply is applied only if it still matches the
 * current selection. The reply applied last is kept in response, and the page controls read its
 * total page count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using ProtocolDefine = Zentenix.network.json.ProtocolDefine;

namespace Zentenix
{
    /// <summary>
    /// アイテムインベントリウィンドウ
    /// </summary>
    public class ItemInventoryWindow : AppUIWindow
    {
        private AppUIButton nextButton;                                 // 次へボタン
        private AppUIButton prevButton;                                 // 前へボタン
        private AppUISpinButton spinButton;                             // スピンボタン（ページ処理）
        private AppUILabel noItemLabel;                                 // 該当アイテムなしメッセージ
        private AppUILabel pageLabel;                                   // ページ表示
        private AppUIScrollViewController scrollViewController;         // スクロールコントローラー
        private List<AppUIButton> tabButtonList = new List<AppUIButton>();  // タブボタン制御用
        private GameObject listItemPrefab;                              // アイテムリストアイテムprefab用
        /// <summary>
        /// This is zero-based; the page label shows it plus one.
        /// </summary>
        private int currentPage;                                        // 現在のページ数
        private CommonDefine.ItemScreenCategory currentScreenCategory;  // 現在の画面カテゴリページ
        /// <summary>
        /// This is the reply applied last. OnOpen, the page label and SetupPage read it, so it must
        /// hold a reply before any of them run.
        /// </summary>
        private GetItemListInfo.Response response;
        private Color maxTextColor = new Color32(255, 240, 82, 255);    // 最大数を超えた場合の黄色
        /// <summary>
        /// Entries are keyed by category and zero-based page and are added only on success. Nothing
        /// in this class replaces or removes them, so a revisited page shows its first successful
        /// reply.
        /// </summary>
        private MultiDictionary<CommonDefine.ItemScreenCategory, int, ProtocolServiceBase> protocolCache =
            new MultiDictionary<CommonDefine.ItemScreenCategory, int, ProtocolServiceBase>(); // プロトコルキャッシュ

        /// <summary>
        /// コンストラク.
        /// </summary>
        public ItemInventoryWindow(AppUIControl parent, GameObject rootObject)
            : base(parent, rootObject, AppUIWindow.Type.None, true, true)
        {
            InitializeUI();
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        public override void Dispose()
        {
            // FinalizeUI releases the scroll view and spin button before the base tears the window
            // down.
            FinalizeUI();
            base.Dispose();
        }

        /// <summary>
        /// 毎フレームの更新
        /// </summary>
        /// <param name="elapsedTime">Elapsed time.</param>
        public override void Update(float elapsedTime)
        {
            // The spin button is the only element given the elapsed time here, which it uses for
            // its own press timing.
            if (spinButton != null)
            {
                spinButton.Update(elapsedTime);
            }
        }

        /// <summary>
        /// ウィンドウオープン.
        /// </summary>
        public override void Open()
        {
            var protocol = new GetItemListInfo();
            // The request always asks for EQUIP page 0, which matches the values InitializeUI
            // sets, so a successful reply is cached under that same key.
            protocol.request.itemCategory = (int)CommonDefine.ItemScreenCategory.EQUIP;
            protocol.request.page = 0;
            protocol.onReceiveResponse += OnReceiveItemListInfo;
            // base.Open is deferred to OnReceiveItemListInfo, so if this request fails the window
            // never opens.
            ProtocolManager.Request(protocol);
        }


        /// <summary>
        /// UIの初期化.
        /// </summary>
        private void InitializeUI()
        {
            nextButton = GetButton("Panel_ItemInventory/Item_List/Button_Page/Button_Next");
            prevButton = GetButton("Panel_ItemInventory/Item_List/Button_Page/Button_Back");

            //タブ
            AppUIButton tab1 = GetButton("Panel_ItemInventory/Item_List/Tab/Button_Tab_1");
            // Tab, close and label lookups are not null-checked, so the prefab must contain all of
            // these paths. Each tab maps to exactly one category through its own handler.
            tab1.onClick += OnClickTab1;
            tabButtonList.Add(tab1);
            AppUIButton tab2 = GetButton("Panel_ItemInventory/Item_List/Tab/Button_Tab_2");
            tab2.onClick += OnClickTab2;
            tabButtonList.Add(tab2);
            AppUIButton tab3 = GetButton("Panel_ItemInventory/Item_List/Tab/Button_Tab_3");
            tab3.onClick += OnClickTab3;
            tabButtonList.Add(tab3);
            AppUIButton tab4 = GetButton("Panel_ItemInventory/Item_List/Tab/Button_Tab_4");
            tab4.onClick += OnClickTab4;
            tabButtonList.Add(tab4);
            AppUIButton tab5 = GetButton("Panel_ItemInventory/Item_List/Tab/Button_Tab_5");
            tab5.onClick += OnClickTab5;
            tabButtonList.Add(tab5);
            //閉じる
            AppUIButton closeButton = GetButton("Panel_ItemInventory/Sidebar/Button_Main");
            closeButton.onClick += OnClickClose;

            //アイテムが見つからなかったケース用
            noItemLabel = GetLabel("Panel_ItemInventory/Item_List/Label_No_Item");
            noItemLabel.Visible = false;

            //ページ
            pageLabel = GetLabel("Panel_ItemInventory/Item_List/Button_Page/Label_Page");

            //スクロールビュー
            var scrollViewRootName = "Panel_ItemInventory/Item_List/Scroll View";
            var scrollViewObject = UnityExtention.FindChildPath(gameObject, scrollViewRootName);
            var scrollBarObject  = UnityExtention.FindChildPath(gameObject, "Panel_ItemInventory/Item_List/Scroll Bar");
            scrollViewController = new AppUIScrollViewController(scrollViewObject, scrollBarObject, false);

            //ウィンドウイベント
            onOpen += OnOpen;
            //アイテムリスト用prefab取得.
            listItemPrefab = ParentScene.GetPrefabObject("iteminventorylistitem");

            // 変数初期化
            currentPage = 0;
            currentScreenCategory = CommonDefine.ItemScreenCategory.EQUIP;

            //スピンボタンの初期化
            spinButton = new AppUISpinButton(prevButton.gameObject, nextButton.gameObject, 0, 0, 0, false);
            // The spinner starts with a zero range. SetupPage(0, 1) below then sets the range to
            // page 0 only and shows "1/1" with both arrows disabled until the first reply arrives.
            spinButton.onChanged  += OnChangedPageIndex;
            spinButton.onSelected += OnSelectedPageIndex;
            SetupPage(currentPage, 1);
            // タブボタン無効化
            TabButtonEnable(false);
        }

        /// <summary>
        /// UI終了化.
        /// </summary>
        private void FinalizeUI()
        {
            if (scrollViewController != null)
            {
                scrollViewController.Dispose();
            }
            // The fields are nulled after disposal, and Update checks spinButton for null, so an
            // update after Dispose skips it.
            scrollViewController = null;

            if (spinButton != null)
            {
                spinButton.Finalize();
            }
            spinButton = null;

            if (tabButtonList != null)
            {
                tabButtonList.Clear();
            }
            tabButtonList = null;
        }

        /// <summary>
        /// アイテム一覧情報取得レスポンス.
        /// </summary>
        private void OnReceiveItemListInfo(ProtocolServiceBase res)
        {
            response = res.responseObject as GetItemListInfo.Response;
            // When reached from Open, the reply is cached under EQUIP and page 0. On failure the
            // window is never opened, and pressing a button in the error dialog calls Close.
            if (response.status == (int)ErrorCode.StatusCode.Success)
            {
                // 成功した場合はキャッシュする
                if (!protocolCache.ContainsKey(currentScreenCategory, currentPage))
                {
                    protocolCache.Add(currentScreenCategory, currentPage, res);
                }

                base.Open();
            }
            else
            {
                // レスポンス未定義ステータスや、レスポンスに問題がある場合
                MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)response.status, (SystemDialogManager.Button button) =>
                    {
                        // Windowを閉じる
                        Close();
                    });
            }
        }

        /// <summary>
        /// アイテム一覧情報取得レスポンス(タブ選択時用).
        /// </summary>
        private void OnUpdateItemListInfo(ProtocolServiceBase res)
        {
            response = res.responseObject as GetItemListInfo.Response;
            // This path serves tab and page changes, including cache hits. A cached reply passes
            // through again, the ContainsKey check keeps it from being added twice, and the list
            // is redrawn in place. A failure only shows the error dialog and leaves the previous
            // list on screen.
            if (response.status == (int)ErrorCode.StatusCode.Success)
            {
                // 成功した場合はキャッシュする
                if (!protocolCache.ContainsKey(currentScreenCategory, currentPage))
                {
                    protocolCache.Add(currentScreenCategory, currentPage, res);
                }
                UpdateWidgets(response);
            }
            else
            {
                // レスポンス未定義ステータスや、レスポンスに問題がある場合
                MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)response.status);
            }
        }

        /// <summary>
        /// ウィンドウオープンイベント.
        /// </summary>
        private void OnOpen(object sender, object args)
        {
            // This runs on the onOpen event. response already holds the reply stored just before
            // base.Open was called.
            UpdateWidgets(response);
            // タブボタン有効化
            TabButtonEnable(true);
        }

        /// <summary>
        /// ページ変更時のイベント.
        /// </summary>
        private void OnChangedPageIndex(object sender, object args)
        {
            // This fires while the spinner moves, before a page is confirmed. Only the label
            // changes, and it uses the total page count from the last reply; no request is sent
            // until OnSelectedPageIndex.
            SeHandler.Play(SystemSeID.Click);
            var value = sender as AppUISpinButton;
            if (value != null)
            {
                UpdatePageLabel(value.CurrentValue, response.totalPageCount);
            }
        }

        /// <summary>
        /// ページ変更時のイベント(確定時).
        /// </summary>
        private void OnSelectedPageIndex(object sender, object args)
        {
            var value = sender as AppUISpinButton;
            // Confirming the page already shown sends nothing. Any other page is requested within
            // the current category.
            if (value != null && currentPage != value.CurrentValue)
            {
                currentPage = value.CurrentValue;
                // プロトコル要求
                RequestItemInfoList(currentScreenCategory, currentPage);
            }
        }

        /// <summary>
        /// タブ切り替え_装備.
        /// </summary>
        private void OnClickTab1(object sender, object args)
        {
            // Every tab starts at page 0, even when it returns to a category seen before, so page
            // 0 of any visited category is served from the cache.
            RequestItemInfoList(CommonDefine.ItemScreenCategory.EQUIP, 0); //0ページ目を指定する
        }
        /// <summary>
        /// タブ切り替え_お宝(貢物除く)、召喚進化.
        /// </summary>
        private void OnClickTab2(object sender, object args)
        {
            RequestItemInfoList(CommonDefine.ItemScreenCategory.TREASURE, 0); //0ページ目を指定する
        }
        /// <summary>
        /// タブ切り替え_貢物ボックス、中身なし、専用貢物.
        /// </summary>
        private void OnClickTab3(object sender, object args)
        {
            RequestItemInfoList(CommonDefine.ItemScreenCategory.COLLECTION, 0); //0ページ目を指定する
        }
        /// <summary>
        /// タブ切り替え_召喚、王クエスト.
        /// </summary>
        private void OnClickTab4(object sender, object args)
        {
            RequestItemInfoList(CommonDefine.ItemScreenCategory.SUMMON, 0); //0ページ目を指定する
        }
        /// <summary>
        /// タブ切り替え_告白、恋愛ボーナス、消費してみよう.
        /// </summary>
        private void OnClickTab5(object sender, object args)
        {
            RequestItemInfoList(CommonDefine.ItemScreenCategory.OTHER, 0); //0ページ目を指定する
        }

        // 実質画面更新処理
        private void RequestItemInfoList(CommonDefine.ItemScreenCategory screenCategory, int page)
        {
            currentPage = page;
            // Both fields are set before the cache lookup, so the cache key, OnUpdateItemListInfo
            // and the response filter below all use the new selection.
            currentScreenCategory = screenCategory;

            // キャッシュ情報が見つかったらキャッシュから設定する
            if (protocolCache.ContainsKey(currentScreenCategory, currentPage) == true)
            {
                // The cached ProtocolServiceBase is the same object stored on the first success,
                // and its response is applied again as if it had just arrived.
                var cache = protocolCache[currentScreenCategory, currentPage];
                OnUpdateItemListInfo(cache);
                return;
            }

            // 新規にプロトコル要求する
            var protocol = new GetItemListInfo();
            protocol.request.itemCategory = (int)screenCategory;
            protocol.request.page = page;
            // Tab and page requests use the update handler, which redraws in place instead of
            // opening the window.
            // A response for a category or page that is no longer current is ignored.
            protocol.onReceiveResponse += (res) =>
            {
                // For example, if TREASURE is tapped and then COLLECTION before the first reply
                // arrives, currentScreenCategory is already COLLECTION. The TREASURE reply then
                // fails this test and is neither cached nor drawn.
                if (screenCategory == currentScreenCategory && page == currentPage)
                {
                    OnUpdateItemListInfo(res);
                }
            };
            ProtocolManager.Request(protocol);
        }

        /// <summary>
        /// クリックイベント_閉じる.
        /// </summary>
        private void OnClickClose(object sender,object args)
        {
            SeHandler.Play(SystemSeID.Cancel);
            Close();
        }

        // キャッシュ情報を使用して画面情報を更新する
        private void UpdateWidgets(GetItemListInfo.Response response)
        {
            UpdateWidgets(response.itemInfoLists);
        }

        // リスト情報を使用して画面情報を更新する
        private void UpdateWidgets(List<ItemInfoList> items)
        {
            // 一端リストビューをクリア
            scrollViewController.RemoveAll();

            // With no items the method returns before SetupPage, so the spinner and page label
            // keep the values from the previous page.
            if (items.Count == 0)
            {
                noItemLabel.Visible = true;
                return;
            }
            noItemLabel.Visible = false;

            // Prefab生成
            foreach (var itemInfo in items)
            {
                string itemName = string.Empty;
                string itemImageName = string.Empty;
                string itemDesc = string.Empty;

                // Rows whose spec cannot be found are skipped, so a page may show fewer rows than
                // the reply holds.
                if (!TryGetItemData(itemInfo, out itemName, out itemImageName, out itemDesc))
                {
                    continue;
                }

                // 内部はasyncを使用しているので、データ読み込みが完了していない場合がある
                // 処理はawaitで待ち構えているが（2014/10/07時点）待たない事に致しました
                var go = scrollViewController.AddItem(listItemPrefab, false);
                if (go != null)
                {
                    SetupItemInfo(go, itemName, itemImageName, itemDesc, itemInfo);
                }
            }

            // GetList(base)はAppUIItemButtonで検索するようになっている。
            // スクロールバーは表示されないが、リストビューのComponentをprefab内に入れても
            // 動作がおかしいことになったので、ナビの挙動といっしょにしておく。
            // スクロールバーだと裏側で挙動してしまう
            scrollViewController.Open(false);

            // ページの情報を更新する
            SetupPage(currentPage, response.totalPageCount);
        }

        private bool TryGetItemData(ItemInfoList itemInfo, out string itemName, out string itemImageName, out string itemDesc)
        {
            itemName = string.Empty;
            itemImageName = string.Empty;
            itemDesc = string.Empty;

            var presentType = (CommonDefine.PresentType)itemInfo.item_type;
            // The five currency-like present types are looked up by item_type in the special-item
            // table, and every other type by item_id. In both cases the description comes from the
            // reply's text key rather than from the spec.
            bool isSpecial = presentType == CommonDefine.PresentType.MONEY
                || presentType == CommonDefine.PresentType.FRIEND_POINT
                || presentType == CommonDefine.PresentType.STAMINA
                || presentType == CommonDefine.PresentType.GACHA_TICKET
                || presentType == CommonDefine.PresentType.PAID_STONE;
            if (isSpecial)
            {
                var info = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSpecialItemInfoSpec(itemInfo.item_type);
                if (info != null)
                {
                    itemName = info.Name;
                    itemImageName = info.ImageFileName;
                    itemDesc = GetText(itemInfo.text);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(itemInfo.item_id);
                if (spec != null)
                {
                    itemName = spec.Name;
                    itemImageName = spec.ImageName;
                    itemDesc = GetText(itemInfo.text);
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        private void SetupItemInfo(GameObject go, string name, string imageName, string desc, ItemInfoList itemInfo)
        {
            // These child paths are fixed by the list-item prefab and are not null-checked, so
            // each one must exist.
            var itemIcon = go.FindChildPath("Item/Item_Icon").GetComponent<UISprite>();
            var itemQuestLabel = go.FindChildPath("Item/Label_Quest").GetComponent<UILabel>();
            var shortcutButton = go.FindChildPath("Button_Shortcut").GetComponent<UIButton>();
            var shortcutButtonLabel = go.FindChildPath("Button_Shortcut/Label").GetComponent<UILabel>();
            var itemQuestName = go.FindChildPath("Label_Item_Name").GetComponent<UILabel>();
            var itemExplain1 = go.FindChildPath("Label_Explanation_1").GetComponent<UILabel>();
            var itemExplain2 = go.FindChildPath("Label_Explanation_2").GetComponent<UILabel>();

            ItemImageUtility.SetSprite(itemIcon, imageName, true);
            itemQuestName.text = name;
            itemExplain1.text = desc;
            // expiration_at is shown exactly as the server sent it.
            itemExplain2.text = itemInfo.expiration_at;

            var link = (CommonDefine.QuestLink)itemInfo.questlink;
            // The shortcut is hidden for QuestLink.NONE. Clicking it plays a sound and closes the
            // window with the link as argument. EventDelegate.Set replaces any handler already on
            // the button, so a reused row never keeps a stale link.
            shortcutButton.gameObject.SetActive(!(link == CommonDefine.QuestLink.NONE));
            EventDelegate.Set(shortcutButton.onClick, () =>
            {
                SeHandler.Play(SystemSeID.Click);
                Close(link);
            });

            // A null or empty label key blanks the caption rather than leaving the prefab's
            // default text.
            string buttonText = MonoBehaviourSingleton<ApplicationModel>.Instance.GetQuestLinkTextLabel(link);
            if (!string.IsNullOrEmpty(buttonText))
            {
                shortcutButtonLabel.text = GetText(buttonText);
            }
            else
            {
                shortcutButtonLabel.text = string.Empty;
            }

            var wildcard = new Dictionary<TextWildCard, string>()
            {
                {TextWildCard.ItemHavingness, itemInfo.count.ToString()}
            };

            // The possession count is inserted into the text template through the ItemHavingness
            // wildcard.
            itemQuestLabel.text = GetText(TextId.MAIN_INVENTORY_POSSESSION, wildcard, false);
            // 限界値を超えているならテキスト色を変える
            itemQuestLabel.color = itemInfo.is_max == (int)ProtocolDefine.is_max.YES ? maxTextColor: Color.white;
        }

        private void UpdatePageLabel(int page, int count)
        {
            // For example, page 2 with a count of 5 shows "3/5" with both buttons enabled. Page 4
            // shows "5/5" with next disabled, and with a count of 1 both buttons are disabled.
            pageLabel.Text = string.Format("{0}/{1}", page + 1, count);
            nextButton.Enabled = (count > 1 && page != count - 1);
            prevButton.Enabled = (count > 1 && page != 0);
        }

        /// <summary>
        /// ページ制御初期処理
        /// </summary>
        private void SetupPage(int page, int count)
        {
            // The spinner range runs from 0 to count − 1, so count must be at least 1 for any page
            // to be selectable.
            spinButton.SetControlValueInfo(page, 0, count - 1, false);
            UpdatePageLabel(page, count);
        }

        /// <summary>
        /// タブ有効化無効化処理
        /// </summary>
        private void TabButtonEnable(bool enable)
        {
            foreach (AppUIButton list in tabButtonList)
            {
                list.Enabled = enable;
            }
        }
    }
}
