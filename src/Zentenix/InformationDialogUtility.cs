using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// Fills the scroll list of the information dialogs (gacha and event details) row by row: blank
	/// rows, text, small titles, and one row per prize player, manager or item. Each row is made
	/// from the prefab given for its kind; players and managers get a mini card made from the mini
	/// card prefab.
	/// </summary>
	public class InformationDialogUtility
	{
		/// <summary>
		/// One prize of a pick-up gacha: whether it is a selectable prize and in which steps (1 to
		/// 3) it can be chosen.
		/// </summary>
		public class PickupInfo
		{
			public int m_id;
			public bool m_isSelectable;
			public bool m_isSelectableStep1;
			public bool m_isSelectableStep2;
			public bool m_isSelectableStep3;
		}

		// Children of the row prefabs.
		private const string PathTitleLabel = "Label_Title";
		private const string PathTitleButton = "Button_Changeview";
		private const string PathCardPlace = "MiniCard";
		private const string PathNameLabel = "Label_Name";
		private const string PathNumLabel = "Label_Num";
		private const string PathItemIcon = "Icon_Item";
		private const string PathSelectIcon = "Icon_Select";
		private const string PathPickupIcon = "Icon_Pickup";

		private AppUIScrollViewController m_scrollViewController;
		private GameObject m_blankPrefab;
		private GameObject m_textPrefab;
		private GameObject m_titlePrefab;
		private GameObject m_playerSetPrefab;
		private GameObject m_managerSetPrefab;
		private GameObject m_itemSetPrefab;
		private GameObject m_miniCardPrefab;

		public InformationDialogUtility(AppUIScrollViewController scrollViewController, GameObject blankPrefab, GameObject textPrefab,
			GameObject titlePrefab, GameObject playerSetPrefab, GameObject managerSetPrefab, GameObject itemSetPrefab, GameObject miniCardPrefab)
		{
			m_scrollViewController = scrollViewController;
			m_blankPrefab = blankPrefab;
			m_textPrefab = textPrefab;
			m_titlePrefab = titlePrefab;
			m_playerSetPrefab = playerSetPrefab;
			m_managerSetPrefab = managerSetPrefab;
			m_itemSetPrefab = itemSetPrefab;
			m_miniCardPrefab = miniCardPrefab;
		}

		/// <summary>
		/// Shows the player's full name on the label; with halfWidthKana the katakana are written
		/// half-width so long names fit narrow columns.
		/// </summary>
		public static void SetPlayerName(UILabel label, PlayerSpec spec, bool halfWidthKana)
		{
			if (label == null || spec == null) return;
			string name = spec.FullName;
			label.text = halfWidthKana ? name.ToKatakanaHalfFromKatakana() : name;
			label.NoLocalize();
		}

		public void AddBlank()
		{
			AddRow(m_blankPrefab, true);
		}

		/// <summary>
		/// A text row. With doConvert the game's text tags are turned into NGUI markup; a color,
		/// when given, replaces the label's own. The row grows with the wrapped text.
		/// </summary>
		public void AddText(string text, bool doConvert, Color? color = null)
		{
			GameObject row = AddRow(m_textPrefab, true);
			if (row == null) return;

			BoxCollider collider = row.GetComponent<BoxCollider>();
			// The prefab's height is the base size the row is resized from.
			float height = collider != null ? collider.size.y : 0.0f;

			UILabel label = row.GetComponent<UILabel>();
			if (label == null) label = row.GetComponentInChildren<UILabel>();
			if (label != null)
			{
				label.text = doConvert ? TextManager.ConvertHtmlTag(text) : text;
				label.NoLocalize();
				if (color.HasValue) label.color = color.Value;
			}

			Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(row.transform, row.transform, false, true);
			m_scrollViewController.AdjustItemSize(row, bound.size.y, false, height);
		}

		/// <summary>A small heading row.</summary>
		public void AddDetailTitle(string title, bool doConvert = false, Color? color = null)
		{
			GameObject row = AddRow(m_titlePrefab, true);
			if (row == null) return;

			GameObject button = UnityExtention.FindChildPath(row, PathTitleButton);
			if (button != null) button.SetActive(false);

			GameObject labelObject = UnityExtention.FindChildPath(row, PathTitleLabel);
			UILabel label = labelObject != null ? labelObject.GetComponent<UILabel>() : row.GetComponentInChildren<UILabel>();
			if (label != null)
			{
				label.text = doConvert ? TextManager.ConvertHtmlTag(title) : title;
				label.NoLocalize();
				if (color.HasValue) label.color = color.Value;
			}
		}

		/// <summary>
		/// One row per prize player, in list order. isDisplayedExisted tells that players were
		/// already listed above, so a blank row separates the two groups. dragScroll lets the rows
		/// drag the list.
		/// </summary>
		public void AddDetailPlayer(List<GachaMiniPlayerInfo> list, int step = 0, List<PickupInfo> pickupList = null, bool dragScroll = true, bool isDisplayedExisted = false)
		{
			if (list == null || list.Count == 0) return;
			if (isDisplayedExisted) AddBlank();

			foreach (GachaMiniPlayerInfo info in list)
			{
				int cardId = info.minInfo.cardId;
				GameObject row = AddRow(m_playerSetPrefab, dragScroll);
				if (row == null) continue;

				MiniCardDrawer card = AddMiniCard(row);
				if (card != null) card.SetSimplePlayerInfo(cardId, null, false);

				SetPlayerName(FindLabel(row, PathNameLabel), MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(cardId), false);
				SetMarks(row, info.isSelectable == 1, FindPickup(pickupList, cardId, step));
			}
		}

		/// <summary>One row per prize manager, in list order; the parameters work as for players.</summary>
		public void AddDetailManager(List<GachaManagerCardInfo> list, int step = 0, List<PickupInfo> pickupList = null, bool dragScroll = true, bool isDisplayedExisted = false)
		{
			if (list == null || list.Count == 0) return;
			if (isDisplayedExisted) AddBlank();

			foreach (GachaManagerCardInfo info in list)
			{
				int planLineId = info.minInfo.planLineId;
				GameObject row = AddRow(m_managerSetPrefab, dragScroll);
				if (row == null) continue;

				MiniCardDrawer card = AddMiniCard(row);
				if (card != null) card.SetSimplePlayerInfo(planLineId, null, true);

				UILabel name = FindLabel(row, PathNameLabel);
				ManagerSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec(planLineId);
				if (name != null && spec != null)
				{
					name.text = spec.LastName + " " + spec.FirstName;
					name.NoLocalize();
				}
				SetMarks(row, info.isSelectable == 1, FindPickup(pickupList, planLineId, step));
			}
		}

		/// <summary>
		/// One row per prize item: its icon (as shown in the given scene), its text and count.
		/// </summary>
		public void AddDetailItem(List<GachaRewardInfo> list, List<PickupInfo> pickupList = null, ScenePattern iconScene = ScenePattern.ItemInventory)
		{
			if (list == null) return;

			foreach (GachaRewardInfo info in list)
			{
				GameObject row = AddRow(m_itemSetPrefab, true);
				if (row == null) continue;

				GameObject iconObject = UnityExtention.FindChildPath(row, PathItemIcon);
				if (iconObject != null)
				{
					ItemImageUtility.SetSprite(iconObject.GetComponent<UISprite>(),
						ApplicationModel.GetRewardIconSpriteName(iconScene, (CommonDefine.PresentType)info.itemInfo.type, info.itemInfo.id));
				}
				UILabel name = FindLabel(row, PathNameLabel);
				if (name != null)
				{
					name.text = info.text;
					name.NoLocalize();
				}
				UILabel num = FindLabel(row, PathNumLabel);
				if (num != null)
				{
					num.text = info.itemInfo.num.CommaStyle();
					num.NoLocalize();
				}
				SetMarks(row, info.isSelectable == 1, FindPickup(pickupList, info.itemInfo.id, 0));
			}
		}

		private GameObject AddRow(GameObject prefab, bool dragScroll)
		{
			if (prefab == null) return null;
			GameObject row = dragScroll
				? m_scrollViewController.AddItemWithUIDragScrollView(prefab)
				: m_scrollViewController.AddItem(prefab);
			if (row == null) return null;
			row.SetActive(true);
			// The row's own background sprite is kept on but emptied, so the prefab's image does
			// not show behind the row.
			UISprite back = row.GetComponent<UISprite>();
			if (back != null)
			{
				back.enabled = true;
				back.spriteName = string.Empty;
			}
			return row;
		}

		private MiniCardDrawer AddMiniCard(GameObject row)
		{
			if (m_miniCardPrefab == null) return null;
			GameObject place = UnityExtention.FindChildPath(row, PathCardPlace);
			GameObject card = NGUITools.AddChild(place != null ? place : row, m_miniCardPrefab);
			card.SetActive(true);
			return card.GetComponent<MiniCardDrawer>();
		}

		private static UILabel FindLabel(GameObject row, string path)
		{
			GameObject go = UnityExtention.FindChildPath(row, path);
			return go != null ? go.GetComponent<UILabel>() : null;
		}

		/// <summary>
		/// The prize's pick-up entry when it counts for this step (any step when step is 0), else
		/// null.
		/// </summary>
		private static PickupInfo FindPickup(List<PickupInfo> pickupList, int id, int step)
		{
			if (pickupList == null) return null;
			PickupInfo info = pickupList.Find(p => p.m_id == id);
			if (info == null) return null;
			switch (step)
			{
				case 0: return info;
				case 1: return info.m_isSelectableStep1 ? info : null;
				case 2: return info.m_isSelectableStep2 ? info : null;
				case 3: return info.m_isSelectableStep3 ? info : null;
				default: return null;
			}
		}

		private static void SetMarks(GameObject row, bool isSelectable, PickupInfo pickup)
		{
			GameObject select = UnityExtention.FindChildPath(row, PathSelectIcon);
			if (select != null) select.SetActive(isSelectable);
			GameObject pick = UnityExtention.FindChildPath(row, PathPickupIcon);
			if (pick != null) pick.SetActive(pickup != null);
		}
	}
}
