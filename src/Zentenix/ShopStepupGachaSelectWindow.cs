/*
 * Shows a step-up gacha bonus picker and hands back the player's choice. Open takes a GachaInfo
 * and clears the previous selection. It then reads the itemType of the first bonus in the first
 * play entry, fills either the player/manager card list or the item list, and calls the
 * parameterless Open. Each list is laid out in rows of three slots: rows are rebuilt only when
 * their count changes, slots are filled in bonus order, and extra slots are hidden. Slot click
 * handlers write the chosen bonusId into the shared selectedItem, move the cursor and enable OK;
 * OK closes with selectedItem, Cancel with null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;
using Zentenix.Define.Skill;
using Zentenix.Define.Player;
using Zentenix.Define.BigCard;
using GachaInfo = Zentenix.ProtocolService.Param.GachaInfo;
using ItemInfo = Zentenix.Define.ItemInfo;

namespace Zentenix
{
	/// <summary>
	/// Widgets and button handlers are bound once in the constructor; each later Open only
	/// refreshes content, reusing the slot objects cached in the two info lists.
	/// </summary>
	public class ShopStepupGachaSelectWindow : AppUIWindow
	{
		// ==============================================
		// Properties
		// ==============================================

		GameObject bonusItemRootObject;					// 選択対象のアイテムのルートオブジェクト
		GameObject bonusPlayerRootObject;				// 選択対象のプレイヤーのルートオブジェクト
		GameObject playerCardList;						// プレイヤー候補のリスト
		AppUIScrollViewController playerCardScrollView;	// プレイヤーリストのスクロールビュー
		GameObject itemCardList;						// アイテム候補のリスト
		AppUIScrollViewController itemCardScrollView;	// アイテムリストのスクロールビュー

		/// <summary>
		/// This one instance is never reassigned: OK hands this same object to Close, and the next
		/// Open overwrites its gachaInfo and bonusId in place.
		/// </summary>
		ShopStepupGachaSelectedItem selectedItem = new ShopStepupGachaSelectedItem();	// 選択アイテム
		/// <summary>
		/// Shared by the player and manager modes because both draw into playerCardScrollView; it
		/// is rebuilt only together with that view's rows, so it always matches the rows currently
		/// in the view.
		/// </summary>
		List<BonusPlayerInfo> bonusPlayerInfoList;						// プレイヤー表示準備用
		List<BonusItemInfo> bonusItemInfoList;							// アイテム表示準備用

		// プレイヤー表示用
		MiniCardDrawer selectedMiniCard;
		/// <summary>
		/// Kept disabled from each Open until a selectable slot is clicked, so confirming always
		/// needs a fresh choice.
		/// </summary>
		AppUIButton buttonOk;

		// アイテム表示用
		BonusItemInfo selectedBonusItem;
		/// <summary>
		/// Half-transparent black handed to MiniCardDrawer.SwitchSelected to dim sold-out player
		/// cards.
		/// </summary>
		Color soldoutColor = new Color(0f, 0f, 0f, 0.5f);

		// ==============================================
		// Class
		// ==============================================
		public class BonusPlayerInfo
		{
			public GameObject myself;					// minicard配置場所
			public MiniCardDrawer minicardDrawer;		// minicard描画
			public GameObject possesionIcon;			// 所持状態アイコン
			public UILabel possesionLabel;				// 所持状態テキスト
		}

		/// <summary>
		/// References resolved once per Item_List_n slot by CreateBonusItemInfo; the objects are
		/// kept in bonusItemInfoList and reused across opens while the row count is unchanged.
		/// </summary>
		public class BonusItemInfo
		{
			public GameObject myself;				// 配置場所
			public GameObject skillRootObject;		// スキルフレームルートオブジェクト
			public UITexture skill;					// スキルフレーム
			public UISprite skillLv;				// スキルフレームLV
			public GameObject skillMaterialRootObject;	// スキル素材フレームルートオブジェクト
			public UITexture skillMaterial;				// スキル素材
			public UISprite skillMaterialLv;			// スキル素材LV
			public GameObject ticketRootObject;			// チケットルートオブジェクト
			public UITexture ticket;					// チケットフレーム
			public UILabel caption;					// キャプション
			public UIButton button;					// ボタン
			public GameObject cursor;				// 選択カーソル
			public GameObject soldout;				// 売り切れフレーム
		}

		// ==============================================
		// Function
		// ==============================================
		public ShopStepupGachaSelectWindow(AppUIControl parent, GameObject go)
			: base(parent, go, AppUIWindow.Type.None, true, true)
		{
			InitializeUI();
		}

		/// <summary>
		/// Releases both scroll view controllers and nulls them; the list update methods check for
		/// null, so after this they only toggle the root objects and return.
		/// </summary>
		public override void Dispose()
		{
			if(playerCardScrollView != null)
			{
				playerCardScrollView.Dispose();
				playerCardScrollView = null;
			}	

			if(itemCardScrollView != null)
			{
				itemCardScrollView.Dispose();
				itemCardScrollView = null;
			}	
		}

		public void InitializeUI()
		{
			{
				buttonOk = GetButton("Panel_Select_Item/Button_OK");
				// Close receives the live selectedItem; bonusId is set only by a slot click, which
				// is also what enables this button.
				buttonOk.onClick += (sender, arg) => 
				{ 
					Close(selectedItem);
				};	
			
				// キャンセルボタンは選択なしで閉じる
				var btnCancel = GetButton("Panel_Select_Item/Button_Cancel");
				btnCancel.onClick += (sender, arg) => 
				{ 
					Close(null);
				};				
			}

			// 表示対象設定
			{
				bonusItemRootObject = GetGameObjectFromPath("Panel_Select_Item/Select_Item");
				bonusPlayerRootObject = GetGameObjectFromPath("Panel_Select_Item/Select_Player_Card");
			}

			// プレイヤー選択アイテムリスト
			{
				var root = this.gameObject.transform.root.gameObject;
				// The row template lives under the scene root's shop PrefabStocker, not under this
				// window, and is passed to AddItem for every player or manager row.
				playerCardList = root.FindChildPath("UI Root : Shop/PrefabStocker/Player_Card_List");

				var scrollView = GetGameObjectFromPath("Panel_Select_Item/Select_Player_Card/Scroll View");
				var scrollBar  = GetGameObjectFromPath("Panel_Select_Item/Select_Player_Card/Scroll Bar");
				playerCardScrollView = new AppUIScrollViewController(scrollView, scrollBar, false);	
			}

			// アイテム選択アイテムリスト
			{
				var root = this.gameObject.transform.root.gameObject;
				itemCardList = root.FindChildPath("UI Root : Shop/PrefabStocker/Item_List");

				var scrollView = GetGameObjectFromPath("Panel_Select_Item/Select_Item/Scroll View");
				var scrollBar  = GetGameObjectFromPath("Panel_Select_Item/Select_Item/Scroll Bar");
				itemCardScrollView = new AppUIScrollViewController(scrollView, scrollBar, false);
			}

			// キャプション
			{
				// 表示テキスト設定
				var obj = GetGameObjectFromPath("Panel_Select_Item/Header/Label_Caption");
				// The header caption is optional: if the object or its UILabel is missing, the
				// text is left as it was.
				if(obj != null)
				{
					var uiLabel = obj.GetComponent<UILabel>();
					if(uiLabel != null)
					{
						uiLabel.text = GetText(TextId.COMM_CONFIRM);
					}
				}
			}
		}

		/// <summary>
		/// Args that are not a GachaInfo, including null, are ignored and the window stays closed.
		/// If there is no play entry, no bonus, or an unhandled itemType, the selection is still
		/// reset but the window does not open.
		/// </summary>
		public override void Open(object args)
		{
			var gachainfo = args as GachaInfo;
			// ステップの対象が選択済み扱いのため、表示する対象によって一番上に戻す処理を変更
			if(gachainfo != null)
			{
				// 選択アイテム通知用
				// 現在表示中の情報を外れるので、事前にOpenのデフォルト値を登録
				selectedItem.gachaInfo	= gachainfo;
				// -1 is the same value as ShopStepupGachaSelectedItem.UnselectedBonusId; because
				// click handlers skip a bonus whose id already equals bonusId, this reset lets the
				// first click on any real bonus register.
				selectedItem.bonusId	= -1;

				// プレイヤーの状態変更
				if(selectedMiniCard != null)
				{
					selectedMiniCard.SwitchCursor(false);
				}
				selectedMiniCard = null;
				// Dropping the drawer reference after hiding its cursor matters because the
				// drawers are reused, and a stale cursor would stay visible on the next open.
				buttonOk.Enabled = false;

				// アイテムの状態変更
				if(selectedBonusItem != null)
				{
					// Item slots are reused too, so the old cursor is hidden before the reference
					// is dropped.
					selectedBonusItem.cursor.SetActive(false);
				}
				selectedBonusItem = null;

				// ガチャの演出中アイテムの仕様をコードから確認し、対応処理に移動
				if(selectedItem.gachaInfo.playInfo.Count > 0)
				{
					var playInfo = selectedItem.gachaInfo.playInfo[0];
					if(playInfo.selectBonusInfo.Count > 0)
					{
						var bonusInfo = playInfo.selectBonusInfo[0];
						// PresentType values other than ITEM, PLAYER and MANAGER match no case, so
						// nothing is drawn and Open is not called.
						switch((CommonDefine.PresentType)bonusInfo.itemType)
						{
						case CommonDefine.PresentType.ITEM :
							UpdateItemWidgets(selectedItem.gachaInfo);
							Open();
							break;
						case CommonDefine.PresentType.PLAYER :
							UpdatePlayerWidgets(selectedItem.gachaInfo);
							Open();
							break;
						case CommonDefine.PresentType.MANAGER :
							UpdateManagerWidgets(selectedItem.gachaInfo);
							Open();
							break;
						}
					}
				}
			}
		}

		// プレイヤー選択の更新
		void UpdatePlayerWidgets(GachaInfo gachaInfo)
		{
			// The roots are toggled before any early return, so the player panel is shown even if
			// the captions or list cannot be filled.
			bonusItemRootObject.SetActive(false);
			bonusPlayerRootObject.SetActive(true);

			// リスト上限数をガチャから抽出して表示
			if(playerCardScrollView == null)
			{
				return;
			}

			// Indexing [0] without a check relies on Open having already confirmed that playInfo
			// is not empty.
			var playInfo = gachaInfo.playInfo[0];

			var uiLabel1 = GetLabel("Panel_Select_Item/Select_Player_Card/Label_Caption_1");
			// A missing caption label returns before the list is built, leaving the previous rows
			// and slot contents on screen.
			if(uiLabel1 == null)
			{
				return;
			}
			var dic1 = new Dictionary<TextWildCard, string>()
			{
				{TextWildCard.SHOPTEXT_STEPUP_STEP       , gachaInfo.step.ToString()},
			};
			uiLabel1.Text = GetText(TextId.SHOP_STEPUP_LIST_OVER, dic1, false);

			var uiLabel2 = GetLabel("Panel_Select_Item/Select_Player_Card/Label_Caption_2");

			if(uiLabel2 == null)
			{
				return;
			}
			var dic2 = new Dictionary<TextWildCard, string>()
			{
				{TextWildCard.SHOPTEXT_STEPUP_PICK_NUM , playInfo.gachaCount.ToString()},
			};
			uiLabel2.Text = GetText(TextId.SHOP_STEPUP_LIST_UNDER1, dic2, false);

			// 3個表示前提で、必要数を算出
			int listNum = (playInfo.selectBonusInfo.Count + 2) / 3;

			// 必要数だけ生成しなおすかどうかの判断
			// 一度生成済みのものを使いまわす前提で、現状の数と比較して、要素数の差が出た場合は作り直し
			if(playerCardScrollView.ItemList.Count != listNum)
			{
				// Rows hold three slots, so the row count is the bonus count divided by three,
				// rounded up: 7 bonuses give (7+2)/3 = 3 rows, and 0 bonuses give 0 rows. Rows are
				// recreated only when that count differs from the current one; otherwise the
				// cached BonusPlayerInfo objects are reused.
				playerCardScrollView.RemoveAll();

				// 生成
				for(int i = 0; i < listNum; ++i)
				{
					playerCardScrollView.AddItem(playerCardList, false);
				}

				// プレイヤー表示用の準備
				bonusPlayerInfoList = new List<BonusPlayerInfo>();
				for(int i = 0; i < playerCardScrollView.ItemList.Count; ++i)
				{
					var bonusItem = playerCardScrollView.ItemList[i];

					for(int j = 1; j <= 3; ++j)
					{
						// Containers are named Mini_Card_Container_1 to _3; a missing one is
						// skipped, and then list indices no longer line up with row*3+slot.
						var cardrootObj = bonusItem.FindChildPath("Mini_Card_Container_" + j);
						if(cardrootObj != null)
						{
							var playerInfo = new BonusPlayerInfo();
							playerInfo.myself = cardrootObj;
							playerInfo.minicardDrawer = cardrootObj.GetComponentInChildren<MiniCardDrawer>(true);
							// Each freshly found drawer is cleaned before first use; reused
							// drawers are not cleaned again but are overwritten by the per-slot
							// update.
							playerInfo.minicardDrawer.Clean();
							playerInfo.possesionIcon  = cardrootObj.FindChildPath("Posession_Icon");
							playerInfo.possesionLabel = playerInfo.possesionIcon.GetComponentInChildren<UILabel>();

							bonusPlayerInfoList.Add(playerInfo);
						}
					}
				}
			}

			// 表示状態の管理
			int bonusInfoCount = 0;

			for(; bonusInfoCount < playInfo.selectBonusInfo.Count; ++bonusInfoCount)
			{
				// Bonus i goes into slot i, which assumes three slots per row so that the list is
				// at least as long as the bonus list.
				UpdatePlayerWidgets(bonusPlayerInfoList[bonusInfoCount], playInfo.selectBonusInfo[bonusInfoCount]);
			}
			// 表示数が足りない分を非表示
			for(; bonusInfoCount < bonusPlayerInfoList.Count; ++bonusInfoCount)
			{
				// Leftover slots in the last row are hidden: with 7 bonuses in 9 slots, slots 7
				// and 8 are switched off.
				bonusPlayerInfoList[bonusInfoCount].myself.SetActive(false);
			}

			// 作り直したのでスクロールバーの位置がずれるのを予防
			playerCardScrollView.Open(false);
		}

		// プレイヤーの更新
		void UpdatePlayerWidgets(BonusPlayerInfo bonusPlayerInfo, GachaSelectBonusInfo bonusInfo)
		{
			// 要求情報がある場合は表示
			bonusPlayerInfo.myself.SetActive(true);

			// 仕様からIDが異なる場合は非アクティベート状態。要素数の問題とあわせて処理数を減らすため、上位階層で行う
			var playerSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(bonusInfo.itemId);
			if(playerSpec != null)
			{
				// 数制限があり、個数以上の場合は売り切れ表示
				bool whetherSoldout = false;
				// A limitCount of 0 means unlimited. Otherwise the bonus is sold out once getCount
				// reaches the limit: limit 3 with 3 obtained is sold out, while limit 0 with 5
				// obtained is not. Sold out wins over the held label.
				if((bonusInfo.getCount >= bonusInfo.limitCount) && (bonusInfo.limitCount != 0))
				{
					bonusPlayerInfo.possesionIcon.SetActive(true);
					bonusPlayerInfo.possesionLabel.text = GetText(TextId.SHOP_REMAINING_SOLD_OUT);
					whetherSoldout = true;
				}
				// 売り切れでなければ所持状態を表示
				else if(bonusInfo.isHold == (int)CommonDefine.FlagType.On)
				{
					// The held label is shown only when the bonus is not sold out and isHold
					// equals FlagType.On.
					bonusPlayerInfo.possesionIcon.SetActive(true);
					bonusPlayerInfo.possesionLabel.text = GetText(TextId.PRESENT_HOLD);
				}
				// 上記以外非表示
				else
				{
					bonusPlayerInfo.possesionIcon.SetActive(false);
					bonusPlayerInfo.possesionLabel.text = string.Empty;
				}

				var playerInfo   = new PlayerInfo();
				playerInfo       = PlayerDefines.CreatePlayerInfo(playerSpec.CardId, CommonDefine.Rarity.BASE);
				// The card is built from the spec's CardId at base rarity, and the bonus's
				// parameters are then applied on top of it.
				PlayerDefines.UpdatePlayerInfo(playerInfo, bonusInfo.parameters);

				bonusPlayerInfo.minicardDrawer.SetPlayerInfo(playerInfo);
				bonusPlayerInfo.minicardDrawer.SetOthersCard();
				// Sold-out cards are dimmed with soldoutColor; other cards are drawn normally.
				bonusPlayerInfo.minicardDrawer.SwitchSelected(whetherSoldout, soldoutColor);

				// ダブルクリックでカード詳細を表示
				bonusPlayerInfo.minicardDrawer.OnDoubleClickAction = (go) =>
				{
					// Double-click is bound whether or not the bonus is sold out, so details can
					// still be viewed; it opens the BigCard scene with this PlayerInfo in Base
					// display.
					SceneManager.AddScene(ScenePattern.BigCard, new object[]{playerInfo, BigCardDispType.Base});
				};

				if(false == whetherSoldout)
				{
					// The closure captures this slot and its bonusInfo. Clicking the already
					// chosen bonus does nothing; otherwise the cursor moves from the previous
					// drawer, the id is stored, OK is enabled and the click sound plays.
					bonusPlayerInfo.minicardDrawer.OnClickAction = (go) =>
					{
						// 選択済みの場合は、更新しない
						if(selectedItem.bonusId != bonusInfo.bonusId)
						{
							// 既に選択済みであれば、カーソルは閉じておく
							if(selectedMiniCard != null)
							{
								selectedMiniCard.SwitchCursor(false);
							}

							// 選択対象として登録
							bonusPlayerInfo.minicardDrawer.SwitchCursor(true);
							selectedItem.bonusId = bonusInfo.bonusId;
							selectedMiniCard = bonusPlayerInfo.minicardDrawer;

							// OKボタンを利用可能状態に移行
							buttonOk.Enabled = true;

							SeHandler.Play(SystemSeID.Click);
						}
					};	
				}
				else
				{
					// The no-op handler replaces any selection handler the reused drawer had
					// before, so a sold-out card cannot be picked.
					bonusPlayerInfo.minicardDrawer.OnClickAction = (go) =>
					{
						// 売り切れのため選択不可
						return;
					};	
				}
			}
		}

		// マネージャー選択の更新
		void UpdateManagerWidgets(GachaInfo gachaInfo)
		{
			// Follows the player flow and shares playerCardScrollView and bonusPlayerInfoList;
			// only the caption text ids and the per-slot updater differ.
			bonusItemRootObject.SetActive(false);
			bonusPlayerRootObject.SetActive(true);

			// リスト上限数をガチャから抽出して表示
			if(playerCardScrollView == null)
			{
				return;
			}

			var playInfo = gachaInfo.playInfo[0];

			var uiLabel1 = GetLabel("Panel_Select_Item/Select_Player_Card/Label_Caption_1");
			if(uiLabel1 == null)
			{
				return;
			}
			var dic1 = new Dictionary<TextWildCard, string>()
			{
				{TextWildCard.SHOPTEXT_STEPUP_STEP       , gachaInfo.step.ToString()},
			};
			// The captions use the MANAGER text ids but the same step and pick-count wildcards as
			// the player list.
			uiLabel1.Text = GetText(TextId.SHOP_STEPUP_LIST_OVER_MANAGER, dic1, false);

			var uiLabel2 = GetLabel("Panel_Select_Item/Select_Player_Card/Label_Caption_2");

			if(uiLabel2 == null)
			{
				return;
			}
			var dic2 = new Dictionary<TextWildCard, string>()
			{
				{TextWildCard.SHOPTEXT_STEPUP_PICK_NUM , playInfo.gachaCount.ToString()},
			};
			uiLabel2.Text = GetText(TextId.SHOP_STEPUP_LIST_UNDER1_MANAGER, dic2, false);

			// 3個表示前提で、必要数を算出
			int listNum = (playInfo.selectBonusInfo.Count + 2) / 3;

			// 必要数だけ生成しなおすかどうかの判断
			// 一度生成済みのものを使いまわす前提で、現状の数と比較して、要素数の差が出た場合は作り直し
			if(playerCardScrollView.ItemList.Count != listNum)
			{
				playerCardScrollView.RemoveAll();

				// 生成
				for(int i = 0; i < listNum; ++i)
				{
					playerCardScrollView.AddItem(playerCardList, false);
				}

				// マネージャー表示用の準備
				bonusPlayerInfoList = new List<BonusPlayerInfo>();
				for(int i = 0; i < playerCardScrollView.ItemList.Count; ++i)
				{
					var bonusItem = playerCardScrollView.ItemList[i];

					for(int j = 1; j <= 3; ++j)
					{
						var cardrootObj = bonusItem.FindChildPath("Mini_Card_Container_" + j);
						if(cardrootObj != null)
						{
							var playerInfo = new BonusPlayerInfo();
							playerInfo.myself = cardrootObj;
							playerInfo.minicardDrawer = cardrootObj.GetComponentInChildren<MiniCardDrawer>(true);
							playerInfo.minicardDrawer.Clean();
							playerInfo.possesionIcon  = cardrootObj.FindChildPath("Posession_Icon");
							playerInfo.possesionLabel = playerInfo.possesionIcon.GetComponentInChildren<UILabel>();

							bonusPlayerInfoList.Add(playerInfo);
						}
					}
				}
			}

			// 表示状態の管理
			int bonusInfoCount = 0;

			for(; bonusInfoCount < playInfo.selectBonusInfo.Count; ++bonusInfoCount)
			{
				// Each filled slot is drawn as a manager card instead of a player card.
				UpdateManagerWidgets(bonusPlayerInfoList[bonusInfoCount], playInfo.selectBonusInfo[bonusInfoCount]);
			}
			// 表示数が足りない分を非表示
			for(; bonusInfoCount < bonusPlayerInfoList.Count; ++bonusInfoCount)
			{
				bonusPlayerInfoList[bonusInfoCount].myself.SetActive(false);
			}

			// 作り直したのでスクロールバーの位置がずれるのを予防
			playerCardScrollView.Open(false);
		}

		// マネージャーの更新
		void UpdateManagerWidgets(BonusPlayerInfo bonusPlayerInfo, GachaSelectBonusInfo bonusInfo)
		{
			// 要求情報がある場合は表示
			bonusPlayerInfo.myself.SetActive(true);

			// 仕様からIDが異なる場合は非アクティベート状態。要素数の問題とあわせて処理数を減らすため、上位階層で行う
			var managerSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec(bonusInfo.itemId);
			if(managerSpec != null)
			{
				// 数制限があり、個数以上の場合は売り切れ表示
				bool whetherSoldout = false;
				if((bonusInfo.getCount >= bonusInfo.limitCount) && (bonusInfo.limitCount != 0))
				{
					bonusPlayerInfo.possesionIcon.SetActive(true);
					bonusPlayerInfo.possesionLabel.text = GetText(TextId.SHOP_REMAINING_SOLD_OUT);
					whetherSoldout = true;
				}
				// 売り切れでなければ所持状態を表示
				else if(bonusInfo.isHold == (int)CommonDefine.FlagType.On)
				{
					bonusPlayerInfo.possesionIcon.SetActive(true);
					bonusPlayerInfo.possesionLabel.text = GetText(TextId.PRESENT_HOLD);
				}
				// 上記以外非表示
				else
				{
					bonusPlayerInfo.possesionIcon.SetActive(false);
					bonusPlayerInfo.possesionLabel.text = string.Empty;
				}

				ManagerStatus managerStatus = new ManagerStatus();
				// The preview status is fixed (rare 3, every other field 0) and does not depend on
				// bonusInfo.
				managerStatus.rare = 3;
				managerStatus.orverlapCount = 0;
				managerStatus.remaining = 0;
				managerStatus.contractFlag = 0;
				var card = new ManagerCard(bonusInfo.itemId, managerStatus, managerSpec);
				bonusPlayerInfo.minicardDrawer.SetManagerInfo(card, false);
				// Unlike the player path, SwitchSelected is not called here, so the drawer is not
				// given soldoutColor.
				bonusPlayerInfo.minicardDrawer.SetOthersCard();

				// ダブルクリックでカード詳細を表示
				bonusPlayerInfo.minicardDrawer.OnDoubleClickAction = (go) =>
				{
					// Double-click opens the BigCard scene with the preview ManagerCard.
					SceneManager.AddScene(ScenePattern.BigCard, new object[]{card, BigCardDispType.Base});
				};

				if(false == whetherSoldout)
				{
					// Same selection rules as the player cards: a repeat click is ignored, and a
					// new pick moves the cursor, stores bonusId and enables OK.
					bonusPlayerInfo.minicardDrawer.OnClickAction = (go) =>
					{
						// 選択済みの場合は、更新しない
						if(selectedItem.bonusId != bonusInfo.bonusId)
						{
							// 既に選択済みであれば、カーソルは閉じておく
							if(selectedMiniCard != null)
							{
								selectedMiniCard.SwitchCursor(false);
							}

							// 選択対象として登録
							bonusPlayerInfo.minicardDrawer.SwitchCursor(true);
							selectedItem.bonusId = bonusInfo.bonusId;
							selectedMiniCard = bonusPlayerInfo.minicardDrawer;

							// OKボタンを利用可能状態に移行
							buttonOk.Enabled = true;

							SeHandler.Play(SystemSeID.Click);
						}
					};	
				}
				else
				{
					bonusPlayerInfo.minicardDrawer.OnClickAction = (go) =>
					{
						// 売り切れのため選択不可
						return;
					};	
				}
			}
		}

		// アイテム選択の更新
		void UpdateItemWidgets(GachaInfo gachaInfo)
		{
			// The item panel is shown and the card panel hidden before any early return.
			bonusItemRootObject.SetActive(true);
			bonusPlayerRootObject.SetActive(false);

			// リスト上限数をガチャから抽出して表示
			if(itemCardScrollView == null)
			{
				return;
			}

			var playInfo = gachaInfo.playInfo[0];

			var uiLabel1 = GetLabel("Panel_Select_Item/Select_Item/Label_Caption_1");
			if(uiLabel1 == null)
			{
				return;
			}
			var dic1 = new Dictionary<TextWildCard, string>()
			{
				{TextWildCard.SHOPTEXT_STEPUP_STEP       , gachaInfo.step.ToString()},
			};
			uiLabel1.Text = GetText(TextId.SHOP_STEPUP_LIST_OVER_ITEM, dic1, false);
			
			var uiLabel2 = GetLabel("Panel_Select_Item/Select_Item/Label_Caption_2");
			if(uiLabel2 == null)
			{
				return;
			}
			var dic2 = new Dictionary<TextWildCard, string>()
			{
				{TextWildCard.SHOPTEXT_STEPUP_PICK_NUM   , playInfo.gachaCount.ToString()},
			};
			// Caption 2 carries the play's gachaCount as the pick number.
			uiLabel2.Text = GetText(TextId.SHOP_STEPUP_LIST_UNDER2_ITEEM, dic2, false);
			
			// 3個表示前提で、必要数を算出
			int listNum = (playInfo.selectBonusInfo.Count + 2) / 3;
			
			// 必要数だけ生成しなおすかどうかの判断
			// 一度生成済みのものを使いまわす前提で、現状の数と比較して、要素数の差が出た場合は作り直し
			if(itemCardScrollView.ItemList.Count != listNum)
			{
				itemCardScrollView.RemoveAll();
				
				// 生成
				for(int i = 0; i < listNum; ++i)
				{
					// Rows are created from the item template found under PrefabStocker; the same
					// rounding up to three slots per row applies.
					itemCardScrollView.AddItem(itemCardList, false);
				}
				
				// アイテム表示用の準備
				bonusItemInfoList = new List<BonusItemInfo>();
				for(int i = 0; i < itemCardScrollView.ItemList.Count; ++i)
				{
					var bonusItem = itemCardScrollView.ItemList[i];
					
					for(int j = 1; j <= 3; ++j)
					{
						// Slots are named Item_List_1 to _3; missing ones are skipped.
						var itemRootObj = bonusItem.FindChildPath("Item_List_" + j);
						if(itemRootObj != null)
						{
							bonusItemInfoList.Add(CreateBonusItemInfo(itemRootObj));
						}
					}
				}
			}
			
			// 表示状態の管理
			int selectCount = 0;
			
			for(; selectCount < playInfo.selectBonusInfo.Count; ++selectCount)
			{
				// Bonus i goes into slot i, with the same three-per-row assumption as the card
				// lists.
				UpdateItemWidgets(bonusItemInfoList[selectCount], playInfo.selectBonusInfo[selectCount]);
			}
			// 表示数が足りない分を非表示
			for(; selectCount < bonusItemInfoList.Count; ++selectCount)
			{
				// Unused slots in the last row are hidden.
				bonusItemInfoList[selectCount].myself.SetActive(false);
			}
			
			// 作り直したのでスクロールバーの位置がずれるのを予防
			itemCardScrollView.Open(false);
		}

		// アイテムの更新
		void UpdateItemWidgets(BonusItemInfo bonusItemInfo, GachaSelectBonusInfo bonusInfo)
		{
			// The slot is activated even when the spec lookup below fails.
			bonusItemInfo.myself.SetActive(true);

			var itemSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(bonusInfo.itemId);
			// Without an item spec, the caption, click handler and image keep whatever the reused
			// slot last showed.
			if(itemSpec == null)
			{
				return;
			}
			// キャプションも含めネットワーク経由で受け取り
			if(bonusInfo.itemCount > 0)
			{
				// With a positive itemCount, the caption joins the name and count through
				// SHOP_GACHA_ITEM; with a count of 0 or less, only the name is shown.
				var txtDic = new Dictionary<TextWildCard, string>()
				{
					{TextWildCard.COMM_TEXT_ITEM        , itemSpec.Name},
					{TextWildCard.COMM_TEXT_ITEM_COUNT  , bonusInfo.itemCount.ToString()},
				};
				bonusItemInfo.caption.text = GetText(TextId.SHOP_GACHA_ITEM, txtDic, false);
			}
			else
			{
				bonusItemInfo.caption.text = itemSpec.Name;
			}

			// すでに制限数になっているかの確認
			bool whetherSoldout = false;
			// A limit of 0 is unlimited, and getCount below the limit is still available;
			// otherwise, for example limit 1 with 1 obtained, the Sold_Out frame is shown.
			if(bonusInfo.limitCount == 0)
			{
				bonusItemInfo.soldout.SetActive(false);
			}
			else if(bonusInfo.getCount < bonusInfo.limitCount)
			{
				bonusItemInfo.soldout.SetActive(false);
			}
			else
			{
				bonusItemInfo.soldout.SetActive(true);
				whetherSoldout = true;
			}

			if(whetherSoldout)
			{
				// EventDelegate.Set replaces the slot's existing onClick list, so a reused slot
				// loses its earlier selection handler.
				EventDelegate.Set(bonusItemInfo.button.onClick, ()=>{});
			}
			else
			{
				// Item selection tracks the chosen slot in selectedBonusItem so its cursor can be
				// hidden on the next pick or the next Open.
				EventDelegate.Set(bonusItemInfo.button.onClick, ()=>
				{
					// 選択済みの場合は、更新しない
					if(selectedItem.bonusId != bonusInfo.bonusId)
					{
						// 既に選択済みであれば、カーソルは閉じておく
						if(selectedBonusItem != null)
						{
							selectedBonusItem.cursor.SetActive(false);
						}

						// 選択対象として登録
						bonusItemInfo.cursor.SetActive(true);
						selectedBonusItem = bonusItemInfo;
						selectedItem.bonusId = bonusInfo.bonusId;

						// OKボタンを利用可能状態に移行
						buttonOk.Enabled = true;

						SeHandler.Play(SystemSeID.Click);
					}
				});
			}

			// 状態の中でも画像にかかわるもののみ
			bonusItemInfo.skillRootObject.SetActive(false);
			bonusItemInfo.skillMaterialRootObject.SetActive(false);
			bonusItemInfo.ticketRootObject.SetActive(false);

			// Every type goes through the same loader; only the callback differs: SKILL,
			// SKILL_MATERIAL, or the ticket frame for everything else.
			switch((ItemInfo.Type)itemSpec.Type)
			{
			case ItemInfo.Type.SKILL:
				ShopTextureCacheManager.LoadAsync(itemSpec, (_spec, _texture) => 
				{
					SetSkillItem(bonusItemInfo, _spec, _texture);
				});
				break;
			case ItemInfo.Type.SKILL_MATERIAL:
				ShopTextureCacheManager.LoadAsync(itemSpec, (_spec, _texture) => 
				{
					SetSkillMaterialItem(bonusItemInfo, _spec, _texture);
				});
				break;
			default:
				ShopTextureCacheManager.LoadAsync(itemSpec, (_spec, _texture) => 
				{
					SetItem(bonusItemInfo, _spec, _texture);
				});
				break;
			}
		}

		// スキル
		void SetSkillItem(BonusItemInfo bonusItemInfo, ItemSpec spec, Texture2D texture2d)
		{
			// A failed load leaves the skill frame hidden.
			if(texture2d == null)
			{
				return;
			}

			bonusItemInfo.skill.mainTexture = texture2d;

			// The level icon comes from the skill info spec for this item id, falling back to
			// level 1 when there is none.
			var skillSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillInfoSpec(spec.Id);
			if(skillSpec != null)
			{
				SkillDefines.SetLevelIcon(bonusItemInfo.skillLv, skillSpec.Level);
			}
			else
			{
				SkillDefines.SetLevelIcon(bonusItemInfo.skillLv, 1);
			}

			bonusItemInfo.skillRootObject.SetActive(true);
		}
		
		// スキル素材
		void SetSkillMaterialItem(BonusItemInfo bonusItemInfo, ItemSpec spec, Texture2D texture2d)
		{
			if(texture2d == null)
			{
				return;
			}
			
			bonusItemInfo.skillMaterial.mainTexture = texture2d;
			
			// Same level lookup as for skills, but through the skill material level spec, again
			// with level 1 as the fallback.
			var skillMatSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillMaterialLevelSpec(spec.Id);
			if(skillMatSpec != null)
			{
				SkillDefines.SetLevelIcon(bonusItemInfo.skillMaterialLv, skillMatSpec.Level);
			}
			else
			{
				SkillDefines.SetLevelIcon(bonusItemInfo.skillMaterialLv, 1);
			}
			
			bonusItemInfo.skillMaterialRootObject.SetActive(true);
		}

		// アイテム（共通アイテム）
		void SetItem(BonusItemInfo bonusItemInfo, ItemSpec spec, Texture2D texture2d)
		{
			if(texture2d == null)
			{
				return;
			}
			
			// Items that are neither skills nor skill materials use the ticket frame.
			bonusItemInfo.ticket.mainTexture = texture2d;
			bonusItemInfo.ticketRootObject.SetActive(true);
		}
		
		/// <summary>
		/// Resolves fixed child paths under one slot; the button component sits on the slot root
		/// itself, and the ticket image reuses the child name Texture_Item_Skill_Material under
		/// Item_Ticket.
		/// </summary>
		BonusItemInfo CreateBonusItemInfo(GameObject go)
		{
			return new BonusItemInfo()
			{
				myself                = go,
				skillRootObject       = go.FindChildPath("Item/Item_Skill"),
				skill                 = go.FindChildPath("Item/Item_Skill/Texture_Item_Skill").GetComponent<UITexture>(),
				skillLv               = go.FindChildPath("Item/Item_Skill/Lv").GetComponent<UISprite>(),
				skillMaterialRootObject = go.FindChildPath("Item/Item_Skill_Material"),
				skillMaterial         = go.FindChildPath("Item/Item_Skill_Material/Texture_Item_Skill_Material").GetComponent<UITexture>(),
				skillMaterialLv       = go.FindChildPath("Item/Item_Skill_Material/Lv").GetComponent<UISprite>(),
				ticketRootObject        = go.FindChildPath("Item/Item_Ticket"),
				ticket                  = go.FindChildPath("Item/Item_Ticket/Texture_Item_Skill_Material").GetComponent<UITexture>(),
				soldout               = go.FindChildPath("Sold_Out"),
				caption               = go.FindChildPath("Item/Label_Caption").GetComponent<UILabel>(),
				button                = go.GetComponent<UIButton>(),
				cursor                = go.FindChildPath("Cursor")
			};
		}
	}
}
