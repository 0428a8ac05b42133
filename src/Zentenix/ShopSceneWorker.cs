/*
 * Shows the shop panel once its assets have loaded, and adjusts the town's top bar while the panel
 * is open. Start swaps the top bar's help target and raises the top bar depth. It then subscribes
 * the panel's open and close callbacks before calling Open. OnOpenFinish posts town cues that
 * depend on player preferences, and OnCloseFinish undoes the depth and help changes, empties the
 * shop texture cache and moves to the next scene. The Request methods each send one protocol call
 * and report a non-zero status, and SetItemIcon picks the icon sprite for a shop entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PlayerDefine = Zentenix.Define.Player.PlayerDefines;
using CommonDefine = Zentenix.Define.CommonDefine;
using ItemInfoDefine = Zentenix.Define.ItemInfo;
using Zentenix.ProtocolService;

namespace Zentenix
{
    public class ShopSceneWorker : SceneWorker
    {
        /// <summary>
        /// Start subscribes to this panel and opens it directly, so it has to be assigned in the
        /// inspector.
        /// </summary>
        [SerializeField]
        private UIElement shopPanel;

        /// <summary>
        /// These are the itemtype values that SetItemIcon gives a single-item icon; any other type
        /// leaves the sprite unchanged.
        /// </summary>
        private const int ShopItemTypeNormal = 3;
        private const int ShopItemTypeSoul = 6;

        #region static

        /// <summary>
        /// The value is read from the application model's pointInfo.vm on every access; nothing is
        /// cached here.
        /// </summary>
        public static int AmountOfTsukutama
        {
            get
            {
                return MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm;
            }
        }

        #endregion

        /// <summary>
        /// Runs as a Unity coroutine, so nothing below runs until the enumerator from
        /// WaitForLoadAsset finishes.
        /// </summary>
        private IEnumerator Start()
        {
            // 目的のアセットがロードされるまで待つ
            yield return WaitForLoadAsset();

            // ヘルプボタンを差し替える
            TopBarSceneWorker topBarWorker = SceneManager.FindWorker<TopBarSceneWorker>();
            if (topBarWorker != null)
            {
                // Pairs with the Pop in OnCloseFinish; both are skipped when no TopBarSceneWorker
                // is found.
                topBarWorker.HelpButton.Push(Zentenix.Define.UnifiedUrl.Id.MarketPlace);
            }

            // UndoTopBarDepth reverts this when the panel finishes closing.
            WindowManager.ChangeTopBarDepth(20, false);
            // The handlers are attached before Open, so the finish callbacks from this open and
            // from the later close both reach this worker.
            shopPanel.onOpenFinish += OnOpenFinish;
            shopPanel.onCloseFinish += OnCloseFinish;
            shopPanel.Open();
        }

        private void Update()
        {

        }

        private void OnOpenFinish(UIElement element, object arg)
        {
            // Each preference is checked separately, so either cue, both or neither is posted,
            // each with false.
            if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveCamera)
            {
                PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera).With(false));
            }
            if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveRoot)
            {
                PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot).With(false));
            }
        }


        /// <summary>
        /// arg carries the next scene: null returns to ScenePattern.Top, and anything else is
        /// unboxed as an int and cast to ScenePattern.
        /// </summary>
        private void OnCloseFinish(UIElement element, object arg)
        {
            // ナビバーのデプスをもとに戻す
            WindowManager.UndoTopBarDepth();

            TerminateScene();

            // With a null arg the scene change is requested here, before the help button and
            // texture cache are restored; with a scene arg it is requested last.
            if (arg == null)
            {
                // ホームタウンに戻る
                SceneManager.ChangeScene(ScenePattern.Top);
            }

            // ヘルプボタンのURLを戻す
            TopBarSceneWorker topBarWorker = SceneManager.FindWorker<TopBarSceneWorker>();
            if (topBarWorker != null)
            {
                topBarWorker.HelpButton.Pop();
            }

            // ショップが開いていると、ホームの状態が中途半端に強くなってしまうのでここで必ず開放する
            ShopTextureCacheManager.UnloadAll();

            if (arg != null)
            {
                // 指定の画面へ
                ScenePattern pattern = (ScenePattern)(int)arg;
                SceneManager.ChangeScene(pattern);
            }
        }

        #region gacha

        private void RequestGetShopGacha()
        {
            var shopGacha = new Zentenix.ProtocolService.GetShopGacha();
            ProtocolManager.Request(shopGacha);
            shopGacha.onReceiveResponse += delegate (Zentenix.ProtocolService.ProtocolServiceBase s)
            {
                // Only status is read: a non-zero value becomes a StatusCode for the error dialog,
                // and on zero the handler does nothing further.
                var resShopGacha = s.responseObject as Zentenix.ProtocolService.GetShopGacha.Response;
                if (resShopGacha.status != 0)
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)resShopGacha.status);
                    return;
                }
            };
        }

        #endregion

        #region item

        private void RequestGetShopItemList()
        {
            var shopItemList = new Zentenix.ProtocolService.GetShopItemList();
            ProtocolManager.Request(shopItemList);
            shopItemList.onReceiveResponse += delegate (Zentenix.ProtocolService.ProtocolServiceBase s)
            {
                var resShopItemList = s.responseObject as Zentenix.ProtocolService.GetShopItemList.Response;
                if (resShopItemList.status != 0)
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)resShopItemList.status);
                    return;
                }
            };
        }

        /// <summary>
        /// itemId and count go into the request unchecked; the response handler only reports a
        /// non-zero status.
        /// </summary>
        private void RequestBuyShopItem(int itemId, int count)
        {
            var buyShopItem = new Zentenix.ProtocolService.BuyShopItem();
            buyShopItem.request.shopItemid = itemId;
            buyShopItem.request.count = count;
            ProtocolManager.Request(buyShopItem);
            buyShopItem.onReceiveResponse += delegate (Zentenix.ProtocolService.ProtocolServiceBase s)
            {
                var resBuyShopItem = s.responseObject as Zentenix.ProtocolService.BuyShopItem.Response;
                if (resBuyShopItem.status != 0)
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)resBuyShopItem.status);
                    return;
                }
            };
        }

        #endregion
        #region platinum

        private void RequestShopPlatinum()
        {
            var r = new Zentenix.ProtocolService.GetShopPlatinum();
            ProtocolManager.Request(r);
            r.onReceiveResponse += delegate (Zentenix.ProtocolService.ProtocolServiceBase s)
            {
                var res = s.responseObject as Zentenix.ProtocolService.GetShopPlatinum.Response;
                if (res.status != 0)
                {
                    // A failure here is only logged with the raw status, with no dialog shown.
                    Debug.LogError(res.status);
                    return;
                }
            };
        }
        #endregion

        /// <summary>
        /// An explicit imageName wins; otherwise the icon depends on how many entries itemList
        /// holds. For example, two entries give UIparts_itembox, and so does an empty list, because
        /// only a count of exactly 1 takes the per-item branch.
        /// </summary>
        public static void SetItemIcon(UISprite sprite, Zentenix.ProtocolService.Param.ShopItemList shopItemList)
        {
            if (!string.IsNullOrEmpty(shopItemList.imageName))
            {
                ItemImageUtility.SetSprite(sprite, shopItemList.imageName);
            }
            else
            {
                var list = shopItemList.itemList;
                // 指定のアイテムが1つだったときだけ、そのアイコンを表示する
                if (list.Count == 1)
                {
                    var item = list[0];
                    switch (item.itemtype)
                    {
                        // The icon comes from the item's ItemSpec; when GetItemSpec returns null,
                        // the sprite keeps whatever it showed before.
                        case ShopItemTypeNormal:
                        {
                            // 見ためは普通のアイテムだけど、野球ソウルの場合は専用のアイコンを表示する
                            ItemSpec itemSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(item.itemid);
                            if (itemSpec != null)
                            {
                                ItemImageUtility.SetSprite(sprite, itemSpec.ShopImageFileName);
                            }
                            break;
                        }
                        case ShopItemTypeSoul:
                            ItemImageUtility.SetSprite(sprite, "UIparts_baseball_soul");
                            break;
                        // Other item types also leave the sprite unchanged.
                        default:
                            break;
                    }
                }
                else
                {
                    ItemImageUtility.SetSprite(sprite, "UIparts_itembox");
                }
            }
        }
    }
}
