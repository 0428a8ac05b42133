/*
 * Runs the pennant medal exchange scene. The factory hands the scene prefab and the lineup list
 * item prefab to the base scene loader. Once the assets are initialized, a coroutine loads the
 * mini card prefab and then builds the lineup window and the trade confirmation popup.
 * OnOpenTradeWindow records the chosen prize before the popup opens. When the popup closes with an
 * exchange response, that recorded prize and the popup's chosen count drive the result dialog and
 * the local point updates. The static helpers draw a prize as an icon sprite or as a mini card for
 * the trade popup.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using MedalPrize = Zentenix.ProtocolService.Param.MedalPrize;

namespace Zentenix
{
    public class PennantMedalSceneManager : AppUIScene
    {
        /// <summary>
        /// Scene prefab name that CreateSceneManager passes to the base loader; the list item
        /// prefab below goes in as the only extra prefab.
        /// </summary>
        public const string pennantMedalPrefabName = "UI_Root_PennantMedal";
		public const string pennantMedalListItemPrefabName = "PennantMedalLineupList";

        private PennantMedalWindow pennantMedalWindow;
        private PennantMedalTradeWindow pennantMedalTradeWindow;

        /// <summary>
        /// Filled by the async load at the start of InitializeUI and then handed to the trade
        /// popup, which instantiates it under its item slot.
        /// </summary>
        public GameObject miniCardPrefab;

        /// <summary>
        /// Set by OnOpenTradeWindow and read again in OnCloseTradeWindow and its dialog callback,
        /// so it must still hold the traded prize when the popup closes.
        /// </summary>
        private MedalPrize selectedMedalPrize;

        /// <summary>
        /// Keys for GetWindow: Top maps to the lineup window, Trade to the popup, and None falls
        /// through to null.
        /// </summary>
        public enum WindowType
        {
            None,
            Top,
            Trade,
        }

        public PennantMedalSceneManager(GameObject go) : base(go) {}

        public PennantMedalSceneManager(GameObject parentObject, AssetLoader.Type assetType, string scenePrefabName, string[] etcPrefabNameList) :
			base(parentObject, assetType, scenePrefabName, etcPrefabNameList)
		{
            // Only this constructor subscribes to asset initialization, so a manager built with
            // the single GameObject constructor never runs InitializeUI by itself.
            onAssetInitialized += OnAssetInitialized;
        }

        /// <summary>
        /// 終了ハンドラ
        /// </summary>
        public event AppUIEventHandler closeHandler;
        public event AppUIEventHandler onBackToMain;

        public static PennantMedalSceneManager CreateSceneManager(GameObject parentObject)
        {
            PennantMedalSceneManager pennantMedalSceneManager = new PennantMedalSceneManager(
				parentObject,
				AssetLoader.Type.PennantMedal,
				pennantMedalPrefabName,
				new string[] { pennantMedalListItemPrefabName }
			);
            return pennantMedalSceneManager;
        }

        private void OnAssetInitialized(object sender, object args)
        {
            // A non-null argument of another type makes this cast throw; a null argument skips UI
            // setup entirely.
            GameObject go = (GameObject)args;
            if (go != null)
            {
                // The coroutine is hosted by AssetManager.Instance, so it runs independently of
                // this scene object's own update calls.
                AssetManager.Instance.StartCoroutine(InitializeUI());
            }
        }

		public override void Dispose()
		{
			// The scene root is destroyed before base disposal runs.
			UnityEngine.Object.Destroy(SceneRoot);
			base.Dispose();
		}

		public override void Update( float elapsedTime )
		{
			base.Update( elapsedTime );
        }

		/// <summary>
		/// Subscribed to the lineup window's close. It undoes the InitializeUI setup in pairs: it
		/// removes the scene, pops the help entry pushed there and restores the top bar depth
		/// changed there. Only then does it notify closeHandler with the original sender and args.
		/// </summary>
		public void OnClose( object sender, object args )
		{
            AppUISystem appUISystem = ApplicationCore.Instance.GetAppUISystem();
            if (appUISystem != null)
            {
                appUISystem.RemoveUIScene(this);
            }

            PopHelp();

            WindowManager.UndoTopBarDepth();

			if (closeHandler != null)
			{
				closeHandler(sender, args);
			}
		}

        /// <summary>
        /// Acts only when args is an exchange response, which the trade popup passes on a
        /// successful exchange; a close without a response object changes nothing here.
        /// </summary>
        public void OnCloseTradeWindow(object sender, object args)
        {
            if (args != null)
            {
                ExchangePennantMedalPrize.Response response = args as ExchangePennantMedalPrize.Response;
                if (response != null)
                {
                    string title = GetText(TextId.COMM_CONFIRM);
                    string message = string.Empty;
                    // The count is read now and captured by the dialog callback, so later changes
                    // to the popup cannot alter the amounts applied.
                    int count = pennantMedalTradeWindow.ExchangeItemNum;

                    // Cost type 0 selects the medal result text and type 2 the SP soul one; any
                    // other cost type shows the dialog with an empty message.
                    if (selectedMedalPrize.requiredMedalType == 0)
                    {
                        message = GetText(TextId.PENNANT_MEDAL_EXCHANGE_RESULT);
                    }
                    else if (selectedMedalPrize.requiredMedalType == 2)
                    {
                        message = GetText(TextId.MAIN_EXCHANGES_SP_SOUL_EXCHANGE_RESULT);
                    }
                    string buttonTitle = GetText(TextId.COMM_CLOSE);
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(title, message, buttonTitle, delegate (SystemDialogManager.Button button)
                    {
                        // The lineup is refreshed only after the player dismisses the result
                        // dialog, and point updates follow in the same callback.
                        pennantMedalWindow.Refresh();
                        if (selectedMedalPrize != null)
                        {
                            if (selectedMedalPrize.prizeType == (int)CommonDefine.PresentType.YP)
                            {
                                // The new YP total is computed from the model plus prize amount
                                // times count, but only posted to the top bar; unlike the soul
                                // branches, pointInfo itself is not changed here.
                                int ap = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.ap + selectedMedalPrize.prizeNum * count;
                                // Example: ap 500 and two of prizeNum 100 post 700 to the top bar.
                                MonoBehaviourSingleton<CueManager>.Instance.Post(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdateYP).With(ap));
                            }
                            else if (selectedMedalPrize.prizeType == (int)CommonDefine.PresentType.Soul)
                            {
                                // Example: baseballsoul 30, prizeNum 5, count 3 gives 45, which is
                                // written into the model before the menu cue is posted.
                                MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.baseballsoul += selectedMedalPrize.prizeNum * count;
                                MonoBehaviourSingleton<CueManager>.Instance.Post(new MainMenuCue(Cue.Category.Data, MainMenuCue.Id.UpdatePointInfo).With(MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo));
                            }
                            else if (selectedMedalPrize.prizeType == (int)CommonDefine.PresentType.SPSoul)
                            {
                                MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.spbaseballsoul += selectedMedalPrize.prizeNum * count;
                                MonoBehaviourSingleton<CueManager>.Instance.Post(new MainMenuCue(Cue.Category.Data, MainMenuCue.Id.UpdatePointInfo).With(MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo));
                            }

                            // Only SP soul costs are deducted locally; medal costs show up only
                            // through the refresh.
                            if (selectedMedalPrize.requiredMedalType == 2)
                            {
                                // Example: spbaseballsoul 200, requiredMedalNum 50, count 2 leaves
                                // 100. An SP soul prize bought with SP soul gets both the addition
                                // above and this deduction, each posting its own cue.
                                MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.spbaseballsoul -= selectedMedalPrize.requiredMedalNum * count;
                                MonoBehaviourSingleton<CueManager>.Instance.Post(new MainMenuCue(Cue.Category.Data, MainMenuCue.Id.UpdatePointInfo).With(MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo));
                            }
                        }
                    }
                    , false, false);                    
                }
            }
        }

        /// <summary>
        /// The mini card prefab load is awaited first because the trade popup instantiates it
        /// during its own InitializeUI. A missing panel skips creating that window, but the lineup
        /// window is still opened at the end.
        /// </summary>
        public IEnumerator InitializeUI()
        {
            yield return MiniCardUtility.LoadAsync((x) => { miniCardPrefab = x; });

            GameObject go = null;

            go = GetPanelSetObject("Panel_Set_PennantMedal");
            if (go != null)
            {
                pennantMedalWindow = new PennantMedalWindow(this, go, AppUIWindow.Type.None);
                pennantMedalWindow.onOpen += OnOpenPennantMedalWindow;
                pennantMedalWindow.onClose += OnClose;
                pennantMedalWindow.Enabled = true;
            }

            go = GetPanelSetObject("Panel_Set_PennantMedal_Confirmation");
            if (go != null)
            {
                pennantMedalTradeWindow = new PennantMedalTradeWindow(this, go, AppUIWindow.Type.PopUp);
                // If the prefab load produced null, the popup creates no mini card child.
                pennantMedalTradeWindow.InitializeUI(miniCardPrefab);
                pennantMedalTradeWindow.Enabled = true;
                pennantMedalTradeWindow.onClose += OnCloseTradeWindow;
            }

            // 各シーンのトップバーから巻物っぽいものをはみ出して一番上に持ってくるおなじみ処理
            WindowManager.ChangeTopBarDepth(1000, false);

            // Paired with PopHelp in OnClose.
            PushHelp(UnifiedUrl.Id.PennantMedalTop);

            pennantMedalWindow.Open();
        }

        /// <summary>
        /// Plays the dialog open sound whenever the lineup window opens.
        /// </summary>
        private void OnOpenPennantMedalWindow(System.Object sender, System.Object args)
        {
            SeHandler.Play(SystemSeID.DialogOpen);
        }

        /// <summary>
        /// Raises onBackToMain with this manager as sender, passing the received args through.
        /// </summary>
        private void OnClosePennantMedalWindow(System.Object sender, System.Object args)
        {
            if (onBackToMain != null)
            {
                onBackToMain(this, args);
            }
        }

        /// <summary>
        /// Requires InitializeUI to have created the popup. The prize is stored here before the
        /// popup opens so that the close handler reports on the same prize.
        /// </summary>
        public void OnOpenTradeWindow(GetPennantMedalPrizeInfo.Response response, MedalPrize prize)
        {
            selectedMedalPrize = prize;
            pennantMedalTradeWindow.OnOpen(response, prize);
        }

        public AppUIWindow GetWindow(WindowType type)
        {
            switch (type)
            {
                case WindowType.Top:
                    return pennantMedalWindow;
                case WindowType.Trade:
                    return pennantMedalTradeWindow;
            }
            return null;
        }

        /// <summary>
        /// Maps the prize type to an icon. Items use their spec image, or a cleared sprite when no
        /// spec is found; YP, soul and SP soul use fixed sprite names; any unlisted type clears the
        /// sprite.
        /// </summary>
        public static void SetItemIconSprite(UISprite sprite, MedalPrize prizeInfo)
        {
            CommonDefine.PresentType presentType = (CommonDefine.PresentType)prizeInfo.prizeType;
            switch (presentType)
            {
                case CommonDefine.PresentType.Item:
                    {
                        ItemSpec itemSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(prizeInfo.prizeMasterId);
                        if (itemSpec != null)
                        {
                            ItemImageUtility.SetSprite(sprite, itemSpec.ImageName, true);
                        }
                        else
                        {
                            sprite.spriteName = string.Empty;
                        }
                        break;
                    }
                case CommonDefine.PresentType.YP:
                    {
                        ItemImageUtility.SetSprite(sprite, "UIparts_YP", true);
                        break;
                    }
                case CommonDefine.PresentType.Soul:
                    {
                        ItemImageUtility.SetSprite(sprite, "UIparts_baseball_soul", true);
                        break;
                    }
                case CommonDefine.PresentType.SPSoul:
                    {
                        ItemImageUtility.SetSprite(sprite, "UIparts_baseball_soul_SP", true);
                        break;
                    }
                case CommonDefine.PresentType.SpecialItem:
                    {
                        ItemImageUtility.SetSprite(sprite,
                            MonoBehaviourSingleton<ApplicationModel>.Instance.GetSpecialItemInfoSpec(
                                (int)presentType).MedalImageFileName, true);
                        break;
                    }
                default:
                    {
                        sprite.spriteName = string.Empty;
                        break;
                    }
            }
        }

        /// <summary>
        /// MyPlayer and Card differ only in the final flag passed to the drawer; other prize types
        /// leave the mini card as it was. The object must carry a MiniCardDrawer component.
        /// </summary>
        public static void SetMiniCard(GameObject miniCard, MedalPrize prizeInfo)
        {
            MiniCardDrawer miniCardDrawer = miniCard.GetComponent<MiniCardDrawer>();
            CommonDefine.PresentType presentType = (CommonDefine.PresentType)prizeInfo.prizeType;
            switch (presentType)
            {
                case CommonDefine.PresentType.MyPlayer:
                    miniCardDrawer.SetSimplePlayerInfo(prizeInfo.prizeMasterId, prizeInfo.parameters, false);
                    break;
                case CommonDefine.PresentType.Card:
                    miniCardDrawer.SetSimplePlayerInfo(prizeInfo.prizeMasterId, prizeInfo.parameters, true);
                    break;
                default:
                    break;
            }
        }
    }
} // namespace Zentenix
