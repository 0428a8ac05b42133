/*
 * Shows a confirmation for the bonus picked in a step-up gacha and hands the choice back through
 * Close. The constructor resolves the fixed widgets once through InitializeUI. Open then takes a
 * ShopStepupGachaSelectedItem and looks up the bonus matching its bonusId in the first playInfo
 * entry. It fills either the item panel or the card panel shared by players and managers, and only
 * then shows the window. Item icons load asynchronously through ShopTextureCacheManager, and the
 * callback for the item's type fills and reveals its sub-panel once the texture arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.Define.Skill;
using PlayerDefine = Zentenix.Define.Player.PlayerDefines;
using CommonDefine = Zentenix.Define.CommonDefine;
using ItemInfoDefine = Zentenix.Define.ItemInfo;
using Zentenix.ProtocolService.Param;
using PresentType = Zentenix.Define.CommonDefine.PresentType;

namespace Zentenix
{
	//ステップガチャ確認ウィンドウ
	public class ShopStepupGachaConfirmWindow : AppUIWindow
	{
		/// <summary>
		/// Open sets this and both buttons pass it to Close, so the caller gets back the object it
		/// passed in.
		/// </summary>
		ShopStepupGachaSelectedItem selectedItem = null;

		/// <summary>
		/// Each Update method activates exactly one of these two roots; managers reuse the player
		/// card root.
		/// </summary>
		GameObject bonusItemRootObject = null;
		GameObject bonusPlayerRootObject = null;

		// ボーナス　アイテム　スキル
		GameObject itemSkillRootObject = null;
		/// <summary>
		/// SetSkillItem fills these once the texture loads, with the level taken from
		/// GetSkillInfoSpec.
		/// </summary>
		UITexture itemSkillImage = null;
		UISprite itemSkillLvImage = null;

		// ボーナス　アイテム　スキル　素材
		GameObject itemSkillMaterialRootObject = null;
		/// <summary>
		/// Filled by SetSkillMaterialItem in the same way, with the level taken from
		/// GetSkillMaterialLevelSpec.
		/// </summary>
		UITexture itemSkillMaterialImage = null;
		UISprite itemSkillMaterialLvImage = null;

		// ボーナス　アイテム　素材
		GameObject itemTicketRootObject = null;
		/// <summary>
		/// Used for every item type other than SKILL and SKILL_MATERIAL.
		/// </summary>
		UITexture itemTicketImage = null;

		public ShopStepupGachaConfirmWindow(AppUIControl parent, GameObject go) : base(parent, go, AppUIWindow.Type.None, true, true)
		{
			InitializeUI();
		}

		public override void Dispose()
		{
		}

		public void InitializeUI()
		{
			AppUIButton okButton = GetButton("Panel_Select_Item_Confirmation/Button_OK");
			okButton.onClick += (sender, arg) =>
			{
				this.Close(selectedItem);
			};

			AppUIButton cancelButton = GetButton("Panel_Select_Item_Confirmation/Button_Cancel");
			cancelButton.onClick += (sender, arg) =>
			{
                // -1 is the value Open treats as no bonus chosen; the object is still passed to
                // Close, so the caller gets it back either way.
                selectedItem.bonusId = -1;
				this.Close(selectedItem);
			};

			bonusItemRootObject = GetGameObjectFromPath("Panel_Select_Item_Confirmation/Confirmation_Item");
			bonusPlayerRootObject = GetGameObjectFromPath("Panel_Select_Item_Confirmation/Confirmation_Player_Card");

			itemSkillRootObject = GetGameObjectFromPath("Panel_Select_Item_Confirmation/Confirmation_Item/Item_List/Item/Item_Skill");
			itemSkillImage = GetGameObjectFromPath("Panel_Select_Item_Confirmation/Confirmation_Item/Item_List/Item/Item_Skill/Texture_Item_Skill").GetComponent<UITexture>();
			itemSkillLvImage = GetGameObjectFromPath("Panel_Select_Item_Confirmation/Confirmation_Item/Item_List/Item/Item_Skill/Lv").GetComponent<UISprite>();

			itemSkillMaterialRootObject = GetGameObjectFromPath("Panel_Select_Item_Confirmation/Confirmation_Item/Item_List/Item/Item_Skill_Material");
			itemSkillMaterialImage = GetGameObjectFromPath("Panel_Select_Item_Confirmation/Confirmation_Item/Item_List/Item/Item_Skill_Material/Texture_Item_Skill_Material").GetComponent<UITexture>();
			itemSkillMaterialLvImage = GetGameObjectFromPath("Panel_Select_Item_Confirmation/Confirmation_Item/Item_List/Item/Item_Skill_Material/Lv").GetComponent<UISprite>();

			itemTicketRootObject = GetGameObjectFromPath("Panel_Select_Item_Confirmation/Confirmation_Item/Item_List/Item/Item_Ticket");
			itemTicketImage = GetGameObjectFromPath("Panel_Select_Item_Confirmation/Confirmation_Item/Item_List/Item/Item_Ticket/Texture_Item_Skill_Material").GetComponent<UITexture>();
		}

		public override void Open(object args)
		{
			// Any other argument type yields null here, and the window stays closed.
			selectedItem = args as ShopStepupGachaSelectedItem;

			// Only playInfo[0] is consulted; a null selection, a bonusId of -1 or an empty
			// playInfo skips everything, and the window is not shown.
			if (selectedItem != null && selectedItem.bonusId != -1 && selectedItem.gachaInfo.playInfo.Count > 0)
			{
				var info = selectedItem.gachaInfo.playInfo[0];
				// FirstOrDefault takes the first bonus with a matching id, so later duplicates are
				// ignored, and null means no match.
				var bonusInfo = info.selectBonusInfo.FirstOrDefault(obj => obj.bonusId == selectedItem.bonusId);

				if (bonusInfo != null)
				{
					// Open() is called only inside these cases, so a bonus with any other
					// PresentType is not shown.
					switch ((PresentType)bonusInfo.itemType)
					{
						case PresentType.ITEM:
							UpdateItemWidgets(bonusInfo);
							Open();
							break;
						case PresentType.PLAYER:
							UpdatePlayerWidgets(bonusInfo);
							Open();
							break;
						case PresentType.MANAGER:
							UpdateManagerWidgets(bonusInfo);
							Open();
							break;
					}
				}
			}
		}

		private void UpdateItemWidgets(GachaSelectBonusInfo bonusInfo)
		{
			bonusItemRootObject.SetActive(true);
			bonusPlayerRootObject.SetActive(false);

			SetupItem(bonusInfo);
		}

		private void UpdatePlayerWidgets(GachaSelectBonusInfo bonusInfo)
		{
			bonusItemRootObject.SetActive(false);
			bonusPlayerRootObject.SetActive(true);

			// The caption is set before the early returns below, so it changes even when the name
			// label or possession icon is missing.
			AppUILabel caption = GetLabel("Panel_Select_Item_Confirmation/Confirmation_Player_Card/Label_Caption");
			if (caption != null)
			{
				caption.Text = GetText(TextId.SHOP_STEPUP_CONFIRM);
			}

			PlayerSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(bonusInfo.itemId);
			if (spec != null)
			{
				AppUILabel name = GetLabel("Panel_Select_Item_Confirmation/Confirmation_Player_Card/Label_Name");
				if (name == null) return;

				GameObject possessionIcon = GetGameObjectFromPath("Panel_Select_Item_Confirmation/Confirmation_Player_Card/MiniCard_Container/Posession_Icon");
				if (possessionIcon == null) return;

				name.Text = GetText(TextId.SHOP_STEPUP_CONFIRM_PLAYER, new Dictionary<TextWildCard, string>()
				{
					{TextWildCard.NAME, spec.FullName}
				});

				// A limitCount above 0 means a limited bonus: for example, limitCount 3 and
				// getCount 1 append the limit text with COUNT 2. A limitCount of 0 or less appends
				// the unlimited text.
				if (bonusInfo.limitCount > 0)
				{
					int remainingCount = bonusInfo.limitCount - bonusInfo.getCount;
					name.Text = name.Text + "\n" + GetText(TextId.SHOP_STEPUP_CONFIRM_LIMIT_PLAYER, new Dictionary<TextWildCard, string>()
					{
						{TextWildCard.COUNT, remainingCount.ToString()}
					});
				}
				else
				{
					name.Text = name.Text + "\n" + GetText(TextId.SHOP_STEPUP_CONFIRM_UNLIMITED);
				}

				// The possession icon shows only when isHold is exactly 1.
				possessionIcon.SetActive(bonusInfo.isHold == 1);

				GameObject miniCard = GetGameObjectFromPath("Panel_Select_Item_Confirmation/Confirmation_Player_Card/MiniCard_Container/MiniCard");
				if (miniCard != null)
				{
					MiniCardDrawer drawer = miniCard.GetComponent<MiniCardDrawer>();
					if (drawer != null)
					{
						drawer.Clean();

						var playerInfo = new PlayerInfo();
						// The card is built at HONOBONO_SUPER_STAR rarity, and then
						// UpdatePlayerInfo applies bonusInfo.parameters to it.
						playerInfo = PlayerDefine.CreatePlayerInfo(spec.CardId, CommonDefine.Rarity.HONOBONO_SUPER_STAR);
						PlayerDefine.UpdatePlayerInfo(playerInfo, bonusInfo.parameters);

						drawer.SetPlayerInfo(playerInfo);
						drawer.SetOthersCard();

						drawer.OnDoubleClickAction = delegate(GameObject go)
						{
							// The closure captures this playerInfo, so a double-click opens the
							// big card view with the same data the mini card shows.
							SceneManager.AddScene(ScenePattern.BigCard, new System.Object[] { playerInfo, Zentenix.Define.BigCard.BigCardDispType.Base });
						};
					}
				}
			}
		}

		/// <summary>
		/// Mirrors UpdatePlayerWidgets with manager texts and a ManagerCard, reusing the player
		/// card root, its labels and the player name text id.
		/// </summary>
		private void UpdateManagerWidgets(GachaSelectBonusInfo bonusInfo)
		{
			bonusItemRootObject.SetActive(false);
			bonusPlayerRootObject.SetActive(true);

			AppUILabel caption = GetLabel("Panel_Select_Item_Confirmation/Confirmation_Player_Card/Label_Caption");
			if (caption != null)
			{
				caption.Text = GetText(TextId.SHOP_STEPUP_CONFIRM_MANAGER);
			}

			ManagerSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec(bonusInfo.itemId);
			if (spec != null)
			{
				AppUILabel name = GetLabel("Panel_Select_Item_Confirmation/Confirmation_Player_Card/Label_Name");
				if (name == null) 
				{
					return;
				}

				GameObject possessionIcon = GetGameObjectFromPath("Panel_Select_Item_Confirmation/Confirmation_Player_Card/MiniCard_Container/Posession_Icon");
				if (possessionIcon == null) 
				{
					return;
				}

				name.Text = GetText(TextId.SHOP_STEPUP_CONFIRM_PLAYER, new Dictionary<TextWildCard, string>()
				{
					{TextWildCard.NAME, spec.FullName}
				});

				if (bonusInfo.limitCount > 0)
				{
					int remainingCount = bonusInfo.limitCount - bonusInfo.getCount;
					name.Text = name.Text + "\n" + GetText(TextId.SHOP_STEPUP_CONFIRM_LIMIT_PLAYER, new Dictionary<TextWildCard, string>()
					{
						{TextWildCard.COUNT, remainingCount.ToString()}
					});
				}
				else
				{
					name.Text = name.Text + "\n" + GetText(TextId.SHOP_STEPUP_CONFIRM_UNLIMITED_MANAGER);
				}

				possessionIcon.SetActive(bonusInfo.isHold == 1);

				GameObject miniCard = GetGameObjectFromPath("Panel_Select_Item_Confirmation/Confirmation_Player_Card/MiniCard_Container/MiniCard");
				if (miniCard != null)
				{
					MiniCardDrawer drawer = miniCard.GetComponent<MiniCardDrawer>();
					if (drawer != null)
					{
						// None of these status values come from bonusInfo; the card is built only
						// from the item id and the spec.
						var status = new ManagerStatus();
						status.rare = (int)CommonDefine.Rarity.A;	// レア度表示のサンプル用
						status.orverlapCount = 0;
						status.remaining = 0;
						status.contractFlag = 0;
						var card = new ManagerCard(bonusInfo.itemId, status, spec);
						drawer.SetManagerInfo(card, false);
						drawer.SetOthersCard();

						drawer.OnDoubleClickAction = delegate(GameObject go)
						{
							SceneManager.AddScene(ScenePattern.BigCard, new System.Object[] { card, Zentenix.Define.BigCard.BigCardDispType.Base });
						};
					}
				}
			}
		}


		/// <summary>
		/// A failed lookup returns before any text is set, while the item root has already been
		/// activated by UpdateItemWidgets.
		/// </summary>
		private void SetupItem(GachaSelectBonusInfo bonusInfo)
		{
			ItemSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(bonusInfo.itemId);
			if (spec == null)
			{
				return;
			}

			AppUILabel name = GetLabel("Panel_Select_Item_Confirmation/Confirmation_Item/Item_List/Item/Label_Caption");
			if (name == null)
			{
				return;
			}
			AppUILabel btnDesc = GetLabel("Panel_Select_Item_Confirmation/Confirmation_Item/Label_Caption_2");
			if (btnDesc == null)
			{
				return;
			}

            // For example, an itemCount of 5 fills SHOP_GACHA_ITEM with the name and 5, while an
            // itemCount of 0 shows the bare name.
            if (bonusInfo.itemCount > 0)
            {
                name.Text = GetText(TextId.SHOP_GACHA_ITEM, new Dictionary<TextWildCard, string>()
                {
                    { TextWildCard.ITEM_NAME, spec.Name },
                    { TextWildCard.ITEM_COUNT, bonusInfo.itemCount.ToString() }
                });
            }
            else
            {
                name.Text = spec.Name;
            }

			// Here only exactly 0 counts as unlimited, whereas the card panels treat any
			// limitCount of 0 or less that way; otherwise the remaining count is limitCount minus
			// getCount.
			if (bonusInfo.limitCount == 0)
			{
				btnDesc.Text = GetText(TextId.SHOP_STEPUP_CONFIRM_UNLIMITED_ITEM);
			}
			else
			{
				btnDesc.Text = GetText(TextId.SHOP_STEPUP_CONFIRM_ITEM, new Dictionary<TextWildCard, string>()
                {
                    {TextWildCard.COUNT, (bonusInfo.limitCount - bonusInfo.getCount).ToString()}
                });
			}

			// いったんすべて非表示にしてからアイテムの種類に応じて表示物を選ぶ
			itemSkillRootObject.SetActive(false);
			itemSkillMaterialRootObject.SetActive(false);
			itemTicketRootObject.SetActive(false);

			// Each case loads the same spec's texture but routes it to a different callback, which
			// decides which sub-panel becomes visible.
			switch ((ItemInfoDefine.Type)spec.Type)
			{
				// スキル（スキルオーブ）
				case ItemInfoDefine.Type.SKILL:
					ShopTextureCacheManager.LoadAsync(spec, SetSkillItem);
					break;
				// スキル素材（スキルオーブ）
				case ItemInfoDefine.Type.SKILL_MATERIAL:
					ShopTextureCacheManager.LoadAsync(spec, SetSkillMaterialItem);
					break;
				default:
					ShopTextureCacheManager.LoadAsync(spec, SetItem);
					break;
			}
		}

		private void SetSkillItem(ItemSpec spec, Texture2D texture2d)
		{
			// A null texture returns before the root is activated, so the sub-panel stays hidden
			// after the reset in SetupItem.
			if (texture2d == null)
			{
				return;
			}

			itemSkillImage.mainTexture = texture2d;

			// Looked up by the item's own id.
			SkillInfoSpec requiredItemSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillInfoSpec(spec.Id);
			if (requiredItemSpec != null)
			{
				SkillDefines.SetLevelIcon(itemSkillLvImage, requiredItemSpec.Level);
			}
			else
			{
				SkillDefines.SetLevelIcon(itemSkillLvImage, 1); // skillInfo は Lv1 以外存在しない仕様らしい
			}
			// Activated last, so the sub-panel appears only with its texture and level already
			// set.
			itemSkillRootObject.SetActive(true);
		}

		private void SetSkillMaterialItem(ItemSpec spec, Texture2D texture2d)
		{
			if (texture2d == null)
			{
				return;
			}

			itemSkillMaterialImage.mainTexture = texture2d;

			// Also looked up by the item's own id.
			SkillMaterialLevelSpec requiredItemSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillMaterialLevelSpec(spec.Id);
			if (requiredItemSpec != null)
			{
				SkillDefines.SetLevelIcon(itemSkillMaterialLvImage, requiredItemSpec.Level);
			}
			else
			{
				SkillDefines.SetLevelIcon(itemSkillMaterialLvImage, 1); // skillMaterialLevelSpec は Lv1 以外存在しない仕様らしい
			}
			itemSkillMaterialRootObject.SetActive(true);
		}

		/// <summary>
		/// Used for the default case; it sets only the texture, with no level sprite.
		/// </summary>
		private void SetItem(ItemSpec spec, Texture2D texture2d)
		{
			if (texture2d == null)
			{
				return;
			}

			itemTicketImage.mainTexture = texture2d;
			itemTicketRootObject.SetActive(true);
		}
	}
}
