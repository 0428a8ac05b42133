/*
 * Holds the state behind the present box screen: the server's present lists, the paging position,
 * and totals capped at 990. In item mode the whole item list from one response is cached in
 * presentBoxInfoItemAll and cut into ten-entry pages locally. In card mode each response replaces
 * presentBoxInfo directly. Set presentBoxType and offset (PresentBoxTypeUpdate, OffSetUpdate)
 * before SetPresentBoxList or UpdatePresentBoxList, because both read them. After presents are
 * received, one of the SetRecievePresentBox* methods fills recievePresentInfo, and
 * CardInfomationSet pairs those entries with the server's card data into cardLists.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;

namespace Zentenix
{
    public class PresentInfo
	{
		//"presentBox":ﾌﾟﾚｾﾞﾝﾄBOXの情報
		public List<PresentBoxInfo> presentBoxInfo{get;private set;}

		//全アイテムのBOXの情報(最大990件まで)
		public List<PresentBoxInfo> presentBoxInfoItemAll{get;private set;}

		//全カードのBOXの情報(最大990件まで)
		public List<PresentBoxInfo> presentBoxInfoCardAll{get;private set;}

		//受け取ったプレゼントの情報
		public List<PresentBoxInfo> recievePresentInfo{get;private set;}

		//アイテム獲得時にもらったプレイヤー・マネージャー情報
		public List<object> getCardInfos{get;private set;}

		/// <summary>
		/// プレゼント総数:最大 990 ≧ 総数
		/// </summary>
		public int presentNum{get;private set;}

		/// <summary>
		/// プレゼントｱｲﾃﾑ総数:最大 990 ≧ 総数
		/// </summary>
		public int presentItemNum{get;private set;}

		/// <summary>
		/// プレゼントカード総数:最大 990 ≧ 総数
		/// </summary>
		public int presentCardNum{get;private set;}

		/// <summary>
		/// ﾌﾟﾚｾﾞﾝﾄｱｲﾃﾑの保存期間（日）
		/// </summary>
		public int presentItemPeriod{get;private set;}

		/// <summary>
		/// ﾌﾟﾚｾﾞﾝﾄｶｰﾄﾞの保存期間（日）
		/// </summary>
		public int presentCardPeriod{get;private set;}

		/// <summary>
		/// 取得開始位置
		/// </summary>
		public int offset{get;private set;}

		/// <summary>
		/// 取得数:固定 10 ≧ 取得数
		/// </summary>
		public int getCount{get;private set;}

		/// <summary>
		/// 最大ページ
		/// </summary>
		public int maxPage{get;private set;}

		/// <summary>
		/// アイテムのみの最大ページ
		/// </summary>
		public int maxPageItem{get;private set;}

		/// <summary>
		/// カードのみの最大ページ
		/// </summary>
		public int maxPageCard{get;private set;}

		/// <summary>
		/// アイテム取得開始位置
		/// </summary>
		public int offsetItem{get;private set;}

		/// <summary>
		/// Offsets are 1-based, so StartNo means "first entry".
		/// </summary>
		private const int StartNo = 1;
		/// <summary>
		/// Page size. It is copied into getCount, which every page count and slice divides or steps
		/// by.
		/// </summary>
		private const int GetInfoNum = 10;
		/// <summary>
		/// Upper bound applied to every total. For example, 700 items plus 500 cards gives
		/// presentNum 990, not 1200.
		/// </summary>
		private const int MaxCountNum = 990;
		/// <summary>
		/// Fixed at the cap rather than a page size, unlike getCount.
		/// </summary>
		public int getCountItem
		{
			get
			{
				return MaxCountNum;
			}
		}
		
		/// <summary>
		/// Chooses the branch taken in SetPresentBoxList, UpdatePresentBoxList, GetMaxPage and
		/// IsNeedGetPresentBoxInfo. The constructor sets it to ITEM.
		/// </summary>
		public CommonDefine.PresentBoxType presentBoxType;

		// プレイヤー・マネージャー情報
		public List<Present.GetPresentCardInfo> cardLists { get; private set; }

		void Start()
		{

		}

		/// <summary>
		/// Starts at offset 1 with page size 10 and item mode, with no lists loaded.
		/// </summary>
		public PresentInfo()
		{
			ResetPresentBoxInfo();
			presentBoxType = CommonDefine.PresentBoxType.ITEM;
		}

		/// <summary>
		/// プレゼント情報の設定(一つ分のみ)[プレゼントボックス通信]
		/// </summary>
		/// <param name="response">Response.</param>
		public void SetPresentBoxList(ProtocolService.GetPresentBoxInfo.Response response, int offset, int offsetItem)
		{
			// Reset clears the current page and the receive lists but not presentBoxInfoItemAll,
			// so a cached item list survives a card-mode request.
			ResetPresentBoxInfo(offset, offsetItem);
			if(presentBoxType == CommonDefine.PresentBoxType.CARD)
			{
				// In card mode the response already holds just the requested page.
				presentBoxInfo = response.presentBox;
			}
			else
			{
				// 取得した情報を保存しておき、ページ切り替え時にその情報を使用する
				presentBoxInfoItemAll = response.presentBox;
				// Slices the new cache using the offset that Reset has just stored.
				UpdatePresentBoxList();
			}

			// When an item cache exists, the count comes from the cache itself. Otherwise, for
			// example in card mode after ClearPresentBoxInfoItemAll, it comes from the server's
			// reported item count.
			if(presentBoxInfoItemAll != null)
			{
				presentItemNum = presentBoxInfoItemAll.Count <= MaxCountNum ? presentBoxInfoItemAll.Count : MaxCountNum;
			}
			else
			{
				presentItemNum = response.presentItemNum;
			}
			presentCardNum = response.presentCardNum <= MaxCountNum ? response.presentCardNum : MaxCountNum;
			presentNum     = ( presentItemNum + presentCardNum <= MaxCountNum ) ? ( presentItemNum + presentCardNum ) : MaxCountNum;

			#region GetPresentNum
			if(presentBoxType == CommonDefine.PresentBoxType.ITEM)
			{
				// Rounds up: 25 items with getCount 10 gives Ceiling(2.5) = 3 pages.
				maxPageItem = (int)Math.Ceiling((double)presentItemNum / (double)this.getCount);
				maxPage = maxPageItem;
			}
			else if(presentBoxType == CommonDefine.PresentBoxType.CARD)
			{
				maxPageCard = (int)Math.Ceiling((double)presentCardNum / (double)this.getCount);
				maxPage = maxPageCard;
			}
			else
			{
				// For any other box type, pages cover items and cards together.
				maxPage = (int)Math.Ceiling((double)presentNum / (double)this.getCount);
			}

			// An empty box gives 0 pages, which is raised to 1 so page 1 always exists.
			if(maxPage <= 0)
			{
				maxPage = 1;
			}

			#endregion GetPresentNum

			presentItemPeriod = response.presentItemPeriod;
			presentCardPeriod = response.presentCardPeriod;
		}

		/// <summary>
		///  アイテムのプレゼント情報リストを更新
		/// </summary>
		public void UpdatePresentBoxList()
		{
			if (presentBoxInfo!= null) 
			{
				presentBoxInfo.Clear();
				presentBoxInfo = null;
			}
			presentBoxInfo = new List<PresentBoxInfo>();
			// Converts the 1-based offset to indices. Offset 11 reads indices 10 to 19 and stops
			// early at the end of the cache, so the last page may hold fewer than ten.
			for(int i=offset - 1; i<offset - 1 + getCount; i++)
			{
				if(presentBoxInfoItemAll.Count <= i){break;}
				presentBoxInfo.Add(presentBoxInfoItemAll[i]);
			}

			// Reuses the page counts that SetPresentBoxList computed. For other box types maxPage
			// is left as it was.
			if(presentBoxType == CommonDefine.PresentBoxType.ITEM)
			{
				maxPage = maxPageItem;
			}
			else if(presentBoxType == CommonDefine.PresentBoxType.CARD)
			{
				maxPage = maxPageCard;
			}
			if(maxPage <= 0)
			{
				maxPage = 1;
			}
		}

		/// <summary>
		/// プレゼント情報を初期化
		/// </summary>
		public void ResetPresentBoxInfo(int _offset = StartNo, int _offsetItem = StartNo)
		{
			// Only these fields are reset. Item and card totals, periods, presentBoxInfoItemAll
			// and cardLists keep their values.
			this.offset				= _offset;
			this.offsetItem			= _offsetItem;
			this.getCount			= GetInfoNum;
			this.maxPage			= 1;
			this.presentNum			= 0;
			this.presentBoxInfo		= null;
			this.recievePresentInfo = null;
			this.getCardInfos 		= null;
		}

		/// <summary>
		/// プレゼント情報の設定[プレゼント受け取り通信]
		/// </summary>
		/// <param name="presentIds">Present identifiers.</param>
		public void SetRecievePresentBoxList(List<long> presentIds)
		{
			List<PresentBoxInfo> list = new List<PresentBoxInfo>();
			foreach (var id in presentIds)
			{
				// Searches only the current page. First() throws InvalidOperationException if an
				// id is not on it, and a repeated id adds the same entry twice.
				list.Add(presentBoxInfo.Where(p=> id == p.presentId).First());
			}
			recievePresentInfo = list;
		}

		/// <summary>
		/// プレゼント情報の設定[プレゼント受け取り通信]
		/// </summary>
		/// <param name="presentIds">Present identifiers.</param>
		public void SetRecievePresentBoxListItemAll(List<long> presentIds)
		{
			List<PresentBoxInfo> list = new List<PresentBoxInfo>();
			foreach (var id in presentIds)
			{
				// Searches the whole cached item list, so ids from pages other than the one shown
				// can be resolved.
				list.Add(presentBoxInfoItemAll.Where(p=> id == p.presentId).First());
			}
			recievePresentInfo = list;
		}

		/// <summary>
		/// カードのプレゼント情報(ページ遷移により、カードプレゼントを訪れていない)
		/// </summary>
		public void SetRecievePresentBoxListCardAll(List<PresentBoxInfo> presentInfo)
		{
			recievePresentInfo = presentInfo;
		}

		/// <summary>
		/// カードとユーザ情報
		/// </summary>
		/// <param name="hitCardInfos"></param>
		public void CardInfomationSet(HitInfo hitCardInfos)
		{
			// These indices walk hitManagerInfo and hitPlayerInfo in step with the card entries of
			// recievePresentInfo. The server lists must be in the same order and at least as long
			// as the matching entries.
			int i = 0;  //マネージャー用
			int k = 0;  //プレイヤー用

			var cardlist = new List<Present.GetPresentCardInfo>();

			// 取得したサーバデータをリスト化
			var _hitPlayerInfo = hitCardInfos.hitPlayerInfo;
			var _hitManagerInfo = hitCardInfos.hitManagerInfo;

			// プレイヤー判別
			foreach (var data in recievePresentInfo)
			{
				Present.GetPresentCardInfo c = new Present.GetPresentCardInfo();

                if (data.presentType == (int)CommonDefine.PresentType.YK_CARD)
				{
					// プレイヤー同士を紐付ける（当アプリの持っているデータとサーバから取得したデータの整合性を図る）
					var _getCard = hitCardInfos.hitPlayerInfo[k];
					// Gathers every received entry for this player card id, so duplicates are
					// merged into one count.
					var PresentInfo = recievePresentInfo.Where(h => h.playerCardId == _getCard.player.cardId && h.presentType == (int)CommonDefine.PresentType.YK_CARD).ToList();

					// For a held card, the first server entry with this id has compStatus set to
					// 0, changing that object in place.
					if (PresentInfo[0].possesionPlayer == 0)
					{
						// 所持：0、破棄：1
						// サーバから受け取ったときには破棄していても、すでに破棄していた（以下の条件一致した）と表示されてしまう。
						var cardsompare = _hitPlayerInfo.Where( t => t.player.cardId == PresentInfo[0].playerCardId).ToList();
						cardsompare[0].compStatus = 0;
					}

					// プレイヤー同士で紐付け、アプリで使用するデータを格納する。
					c.possesionPlayer = PresentInfo[0].possesionPlayer;
					// For example, two received entries for one card with counts 1 and 2 give
					// presentCount 3, and each of those entries yields its own element with that
					// total.
					c.presentCount = PresentInfo.Sum( p => p.presentCount );
					c.getCardInfos = _getCard;
					
					k++;
                    
				}
				else if (data.presentType == (int)CommonDefine.PresentType.YK_MANAGER_CARD)
				{
					// マネージャー同士を紐付ける（当アプリの持っているデータとサーバから取得したデータの整合性を図る）
                    var manager = hitCardInfos.hitManagerInfo[i];
                    // Managers are matched by comparing managerId with the present's playerCardId
                    // field.
                    var PresentInfo = recievePresentInfo.Where(h =>h.playerCardId ==manager.managerId && h.presentType == (int)CommonDefine.PresentType.YK_MANAGER_CARD).ToList();

                    if (PresentInfo[0].possesionPlayer == 0)
                    {
                        // 所持：0、破棄：1
                        // サーバから受け取ったときには破棄していても、すでに破棄していた（以下の条件一致した）と表示されてしまう。
						var cardsompare = _hitManagerInfo.Where( t => t.managerId == PresentInfo[0].playerCardId).ToList();
						cardsompare[0].compStatus = 0;

                    }

                    c.possesionPlayer = PresentInfo[0].possesionPlayer;
                    c.getCardInfos = manager;
					c.presentCount = PresentInfo.Sum( p => p.presentCount );

					i++;
				}
				else
				{
					// Other present types are skipped without advancing either index.
					continue;
				}

				cardlist.Add(c);
			}

			// Replaces any earlier list completely.
			cardLists = cardlist;
		}

		#region メソッド
		/// <summary>
        /// プレゼント画面でのカード閲覧情報をセット
		/// </summary>
		/// <param name="type"></param>
		public void PresentBoxTypeUpdate(CommonDefine.PresentBoxType type)
		{
			presentBoxType = type;
		}

		public void OffSetUpdate(int page)
		{
			// Turns a 1-based page into a 1-based offset: page 1 gives 1, page 3 gives 21.
			offset = GetInfoNum * (page - 1) + 1;
		}

		public bool IsNeedGetPresentBoxInfo()
		{
			// Card pages are always requested from the server. Item pages are requested only while
			// no item cache exists.
			if (presentBoxType == CommonDefine.PresentBoxType.CARD || presentBoxInfoItemAll == null) { return true; }
			else { return false; }
		}

		public void ClearPresentBoxInfoItemAll()
		{
			// Makes the next IsNeedGetPresentBoxInfo return true, forcing a fresh item request.
			presentBoxInfoItemAll = null;
		}

		/// <summary>
		/// Computes the page count as if diff presents were removed, without storing it. For
		/// example, 21 items with diff 1 gives 20/10 = 2 pages, and a result of 0 or less becomes
		/// 1.
		/// </summary>
		public int GetMaxPage(int diff)
		{
			int value = 0;

			if(presentBoxType == CommonDefine.PresentBoxType.ITEM)
			{
				value = (int)Math.Ceiling((double)(presentItemNum - diff) / (double)this.getCount);
			}
			else if(presentBoxType == CommonDefine.PresentBoxType.CARD)
			{
				value = (int)Math.Ceiling((double)(presentCardNum - diff) / (double)this.getCount);
			}
			else
			{
				value = (int)Math.Ceiling((double)(presentNum - diff) / (double)this.getCount);
			}

			if(value <= 0)
			{
				value = 1;
			}
			return value;
		}
		#endregion
	}
}
