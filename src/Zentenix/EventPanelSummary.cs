/*
 * Shows a season summary list. Action returns early when the response is null or has no season
 * results. It sets the league emblem from the first result's league rank, then fills each
 * SummaryInfoValue in order with the matching season result. Filling stops at the first missing or
 * null entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Zentenix.ProtocolService;

namespace Zentenix
{
	public class EventPanelSummary : EventPanel
	{
		public List<SummaryInfoValue> SummaryList;
		public UISprite RankEmblem;

		/// <summary>
		/// Maps league rank values 1 to 6 to sprite names. Any other rank has no entry here.
		/// </summary>
		Dictionary<int, string> RankIconDictionary = new Dictionary<int, string> ( ) 
		{
			{ 1, "UI_League_D" },
			{ 2, "UI_League_C" },
			{ 3, "UI_League_B" },
			{ 4, "UI_League_A" },
			{ 5, "UI_League_S" },
			{ 6, "UI_League_SS" },
		};

		void Start ( )
		{
		
		}

		void Update ( )
		{
		
		}

		public override void Action ( object obj )
		{
			base.Action ( obj );

			GetSeasonSumResult.Response res = ( GetSeasonSumResult.Response ) obj;

			if ( res == null || res.seasonResults.IsNullOrEmpty ( ) )
			{
				return;
			}
			int count = 0;

			if ( RankEmblem != null )
			{
				RankEmblem.spriteName = RankIconDictionary[res.seasonResults[0].region.leagueRank];
			}

			foreach ( SummaryInfoValue value in SummaryList )
			{
				if ( res.seasonResults == null || res.seasonResults.Count <= count  || res.seasonResults[count] == null )
				{
					return;
				}
				
				value.SetValue ( res.seasonResults[count] );
				count++;
			}
		}
	}
}
