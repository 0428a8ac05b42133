/*
 * Holds the player's medal count and the two prize lists for medal exchange. The data comes from a
 * GetMedalPrizeInfo response and is then patched in place as exchanges happen.
 * SetMedalExchangeInfo or ReSetMedalExchangeInfo must run before UpdatePrizeInfo or
 * PrizeRisetTime, because both read the lists, which are null after construction and after
 * ResetMedalExchangeInfo.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using MedalPrize = Zentenix.ProtocolService.Param.MedalPrize;

namespace Zentenix
{
	public class MedalExchangeInfo 
	{
		
		public int medalNum{get;private set;}
		public List<MedalPrize> normalMedalPrizes{get;private set;}
		public List<MedalPrize> specialMedalPrizes{get;private set;}
		
		public MedalExchangeInfo()
        {
			ResetMedalExchangeInfo();
		}

		private void Update()
		{
			
		}

		public void ResetMedalExchangeInfo()
		{
			this.normalMedalPrizes = null;
			this.specialMedalPrizes = null;
			this.medalNum = 0;
		}

		/// <summary>
		/// メダルの情報を登録
		/// </summary>
		/// <param name="respons">通常景品、特別な景品、ユーザーの持っているメダル枚数</param>
		public void SetMedalExchangeInfo(GetMedalPrizeInfo.Response respons)
		{
			// Sorts the response's own list in place by ascending sortOrder: for sortOrder 3
			// against 1 the comparer gives 3 - 1 = 2, so the item with 1 comes first.
			if(respons.normalMedalPrizes.IsNullOrEmpty() == false){
				respons.normalMedalPrizes.Sort((x, y) => x.sortOrder - y.sortOrder);
			}

			if(respons.specialMedalPrizes.IsNullOrEmpty() == false){
				respons.specialMedalPrizes.Sort((x,y) => x.sortOrder - y.sortOrder);
			}
			
			// The stored lists are the same objects as the response's lists, so later edits made
			// through UpdatePrizeInfo also show up in the response.
			this.normalMedalPrizes = respons.normalMedalPrizes;
			this.specialMedalPrizes = respons.specialMedalPrizes;
			this.medalNum = respons.medalNum;
		}
		
		/// <summary>
		/// Sorts and stores exactly as SetMedalExchangeInfo does.
		/// </summary>
		public void ReSetMedalExchangeInfo(GetMedalPrizeInfo.Response respons)
		{
			if(respons.normalMedalPrizes.IsNullOrEmpty() == false){
				respons.normalMedalPrizes.Sort((x, y) => x.sortOrder - y.sortOrder);
			}
			
			if(respons.specialMedalPrizes.IsNullOrEmpty() == false){
				respons.specialMedalPrizes.Sort((x,y) => x.sortOrder - y.sortOrder);
			}
			
			this.normalMedalPrizes = respons.normalMedalPrizes;
			this.specialMedalPrizes = respons.specialMedalPrizes;
			this.medalNum = respons.medalNum;
		}
		
		public void UpdatePrizeInfo(bool special ,int prizeId ,int excNum , int prosNum)
		{
			//特別景品か通常景品かを判定

			MedalPrize prize;
			if(special)
			{
				// First throws InvalidOperationException when no special prize has this prizeId.
				prize = specialMedalPrizes.Where(p => p.prizeId == prizeId).First();

				//プレイヤーの場合交換できるプレイヤーその他の数量を変更
				if(prize.prizeType == 1)
				{
					//引き換えた特別景品にある全てのシリアルを取得
                    var prizes = specialMedalPrizes.Where(p => p.prizeMasterId == prize.prizeMasterId).ToList();
					// For prizeType 1, every prize sharing the exchanged prize's prizeMasterId
					// gets the new possession count. Only the exchanged prize has its
					// exchangeableNum changed, below.
					foreach(MedalPrize ps in prizes)
					{
						//所有数を変更
						ps.possessionNum = prosNum;
					}
				}
			}
			else
			{
				// First throws InvalidOperationException when no normal prize has this prizeId.
				prize = normalMedalPrizes.Where(p => p.prizeId == prizeId).First();
				
				//プレイヤーの場合交換できるプレイヤーその他の数量を変更
				if(prize.prizeType == 1)
				{
					//引き換えた通常景品にある全てのシリアルを取得
					var prizes = normalMedalPrizes.Where(p => p.prizeMasterId == prize.prizeMasterId).ToList();
					foreach(MedalPrize ps in prizes)
					{
						//所有数を変更
						ps.possessionNum = prosNum; 
					}
				}
			}

			//所有数を変更
			prize.possessionNum = prosNum;
			//交換可能数を変更
			prize.exchangeableNum = excNum;
		}
		
		/// <summary>
		/// 最も早いリセット時刻を取得する
		/// </summary>
		public DateTime PrizeRisetTime()
		{
			// Parses each normal prize's stockResetAt and returns the earliest one; an empty list
			// makes Min throw InvalidOperationException.
			return normalMedalPrizes.Select(p => DateTime.Parse(p.stockResetAt)).Min();
		}
		
		public void UpdateMedalNum(int medalNum){
			this.medalNum = medalNum;
		}
	}
}
