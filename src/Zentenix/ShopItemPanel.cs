/*
 * Shows the item shop as a scrolling list. CoOpen requests GetShopItemList. On success, the
 * unsorted list is stored in defaultShopItemList and rows are built with in-stock items first.
 * After a purchase, the public UpdateWidgets forwards the purchase to every row and rebuilds the
 * list if the purchased item has sold out, so it moves to the bottom. The scroll controller is
 * created on the first build, cleared and reused later, and disposed in OnDestroy.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Zentenix.ProtocolService;
using Zentenix.Define;
using Param = Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// アイテム情報を表示するパネル
	/// </summary>
	public class ShopItemPanel : UIElement
	{
		/// <summary>
		/// アイテムラインのプレハブ
		/// </summary>
		[SerializeField]
		private GameObject itemListPrefab;

		/// <summary>
		/// スクロールビュー
		/// </summary>
		private UIScrollView scrollView;

		/// <summary>
		/// iScrollViewコントローラ
		/// </summary>
		private AppUIScrollViewController appScrollView;

		/// <summary>
		/// ソートを行っていないアイテム一覧
		/// </summary>
		private List<Param.ShopItemList> defaultShopItemList;
	
		/// <summary>
		/// Awake
		/// </summary>
		public override void Awake()
		{
			base.Awake();
			
			scrollView = GetComponentInChildren<UIScrollView>();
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
			GetShopItemList service = new GetShopItemList();
			service.onReceiveResponse += (r) =>
			{
				GetShopItemList.Response response = r.responseObject as GetShopItemList.Response;
				// Only status 0 builds the list. Any other status shows an error dialog and leaves
				// the rows as they were.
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

			// The list is filled before the base open runs.
			yield return ProtocolManager.Request(service);

			yield return StartCoroutine(base.CoOpen(o));

			//アイテムで初回確認がされていないものがあれば、セクレタリーの解説を表示。
			Basic.AllowInput = true;
			// The first-time description check runs after input is re-enabled and the panel is
			// open.
			if (FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.SEC_SHOP_ITEM))
			{
				FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.SEC_SHOP_ITEM);
			}
		}

		/// <summary>
		/// ウィジェットの更新
		/// </summary>
		private void SetupShopItemList(List<Param.ShopItemList> list)
		{
			if (appScrollView == null)
				appScrollView = new AppUIScrollViewController(scrollView.gameObject, null);
			else
				appScrollView.RemoveAll();

			var Grid = scrollView.gameObject.GetComponent<UIGrid>();

			// 残りのあるものを上にして、無いものを下にソートする
			List<Param.ShopItemList> shopItemList = list.Where
			(
				s => s.numRemain > 0
			).ToList();
			List<Param.ShopItemList> endItemList = list.Where(
				s => s.numRemain <= 0
			).ToList();
			// The result is a stable partition, with in-stock items in server order followed by
			// items with numRemain at or below zero. For example, remaining counts [0, 3, 2]
			// become [3, 2, 0].
			shopItemList.AddRange(endItemList);

			foreach (Param.ShopItemList item in shopItemList)
			{
				var go = appScrollView.AddItem(itemListPrefab);

				if (go != null)
				{
					var listItem = go.GetComponent<ShopItemListItem>();
					if (listItem != null)
					{
						listItem.UpdateWidgets(item);
					}
					if (Grid != null)
					{
						var itemCollider = go.GetComponent<BoxCollider>();
						if (itemCollider != null)
						{
							// The tap area is set to the grid's cell width.
							itemCollider.size = new Vector3(Grid.cellWidth, itemCollider.size.y, itemCollider.size.z);
						}
					}
				}
			}
			appScrollView.Open(false);
		}

		/// <summary>
		/// ウィジェットの更新
		/// </summary>
		private void UpdateWidgets(GetShopItemList.Response response)
		{
			// The server order is kept unsorted so that every rebuild re-sorts from it.
			defaultShopItemList = response.shopItemList;
			this.SetupShopItemList(defaultShopItemList);
		}

		/// <summary>
		/// ウィジェットの更新
		/// </summary>
		public void UpdateWidgets(Param.ShopItemList shopItem, int buyItemNum)
		{
			bool updateListFlag = false;
			// Every row receives the purchase, and rows with other shop item IDs ignore it.
			for (int i = 0; i < appScrollView.ItemList.Count; i++)
			{
				var shopItemListItem = appScrollView.ItemList[i].GetComponent<ShopItemListItem>();
				if (shopItemListItem != null)
				{
					shopItemListItem.UpdateWidgets(shopItem, buyItemNum);

					// 売り切れ商品が発生した場合は、リスト全体のソートを行う
					if (shopItemListItem.CheckShopItemId(shopItem.shopItemid) && shopItemListItem.IsSoldOut)
					{
						updateListFlag = true;
					}
				}
			}

			// リスト全体のリフレッシュ
			if (updateListFlag)
			{
				// Rows are recreated and rebound through the one-argument UpdateWidgets, so their
				// counts come again from the objects in defaultShopItemList.
				SetupShopItemList(defaultShopItemList);
			}
		}

		/// <summary>
		/// OnDestroy
		/// </summary>
		public override void OnDestroy()
		{
			if (appScrollView != null)
			{
				// The controller is disposed before base.OnDestroy runs.
				appScrollView.Dispose();
				appScrollView = null;
			}

			base.OnDestroy();
		}
	}
}
