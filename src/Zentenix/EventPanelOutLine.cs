/*
 * Draws a weekly ranking chart. Action first resets the panel for the current pennant day, then
 * marks promotion and relegation borders for the league rank type. It then places one point per
 * rank in the response's transition list and hands those positions to the line drawer. Rank and
 * border heights share the scale TopHeight - StepHeight × (rank - 1). Initialize must run before
 * SetBorder, because it resets every background sprite to NormalColor, and SetBorder then tints
 * the border rows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zentenix
{
	public class EventPanelOutLine : EventPanel
	{
		[Serializable]
		public class RankPoint
		{
			public GameObject PointObject;
			public UILabel RankLabel;
			public int Rank;
		}

		/// <summary>
		/// Vertical spacing per rank; TopHeight is the y of rank 1.
		/// </summary>
		private const float StepHeight = 21.0f;
		private const float TopHeight = 177f;
		private const float StepBorderHeight = 21.0f;
		/// <summary>
		/// Border lines use their own top y so that they sit between rank rows instead of on them.
		/// </summary>
		private const float TopBorderHeight = 167f;

		public GameObject UpLine;
		public UILabel UpRankLabel;
		public GameObject UpMax;
		public GameObject DownLine;
		public UILabel DownRankLabel;
		public GameObject DownMax;
		public UILineDrawer GraphDrawer;

		public List<UISprite> BGList;
		public List<RankPoint> Points;
		public List<GameObject> DayLabel;
		public GameObject InterLeagueCaption;
		public GameObject LastDayCaption;
		public GameObject PostSeasonCaption;

		public Color32 UpColor;
		public Color32 DownColor;
		public Color32 NormalColor;

		/// <summary>
		/// Filled by SetRankPoint in call order and cleared in Action, so the graph joins points in
		/// transition order.
		/// </summary>
		List<Vector2> PointLocations = new List<Vector2> ( );

		void Start ( )
		{

		}

		void Update ( )
		{

		}

		void Initialize ( int day )
		{
			foreach ( UISprite sp in BGList )
			{
				sp.color = NormalColor;
			}

			foreach ( RankPoint rp in Points )
			{
				NGUITools.SetActive ( rp.PointObject, false );
			}
			// Only days 3, 6 and 7 each hide one caption; other days leave the captions as they
			// are.
			if ( day == 3 )
			{
				NGUITools.SetActive ( InterLeagueCaption, false );
			}
			else if ( day == 6 )
			{
				NGUITools.SetActive ( LastDayCaption, false );
			}
			else if ( day == 7 )
			{
				NGUITools.SetActive ( PostSeasonCaption, false );
			}

			// DayLabel is matched 1-based: day 2 shows the second label and hides all others.
			int count = 0;
			foreach ( GameObject go in DayLabel )
			{
				count++;
				if ( count == day )
				{
					NGUITools.SetActive ( go, true );
				}
				else
				{
					NGUITools.SetActive ( go, false );
				}
			}
		}

		void SetRankPoint ( int rank, int Count )
		{
			// Ranks beyond the available point objects are skipped and are not added to the graph.
			if ( Count >= Points.Count )
			{
				return;
			}
			RankPoint rp  = Points[Count];
			NGUITools.SetActive ( rp.PointObject , true );
			rp.RankLabel.text = GetText ( TextId.PENNANT_TEAM_RANKING_WC, new Dictionary<TextWildCard, string> ( ) 
			{ 
				{ TextWildCard.Rank, rank.ToString() },
			} );
			// Rank 4 gives y = 177 - 21 × 3 = 114.
			rp.PointObject.transform.localPosition = new Vector3 ( rp.PointObject.transform.localPosition.x, TopHeight - StepHeight * (rank - 1) );
			PointLocations.Add ( rp.PointObject.transform.localPosition );
		}

		void SetBorder ( int leagueRank )
		{
			int upper = 0;
			int lower = 0;
			GameScoreUtility.RankUpDownBorder ( ( Zentenix.Define.CommonDefine.League ) leagueRank, out upper, out lower, false, true );

#region 上lineの設定
			UpRankLabel.text = GetText ( TextId.PENNANT_TEAM_RANKING_WC, new Dictionary<TextWildCard, string> ( ) 
			{ 
				{ TextWildCard.Rank, upper.ToString() },
			} );
			UpRankLabel.gameObject.transform.localPosition = new Vector3 ( UpRankLabel.gameObject.transform.localPosition.x, TopHeight - StepHeight * (upper - 1) );
			// UpMax is hidden when the promotion border is already the top rank.
			if ( upper == 1 )
			{
				NGUITools.SetActive ( UpMax, false );
			}
			else
			{
				NGUITools.SetActive ( UpMax, true );
			}
#endregion
#region 下lineの設定
			DownRankLabel.text = GetText ( TextId.PENNANT_TEAM_RANKING_WC, new Dictionary<TextWildCard, string> ( ) 
			{ 
				{ TextWildCard.Rank, lower.ToString() },
			} );
			DownRankLabel.gameObject.transform.localPosition = new Vector3 ( DownRankLabel.gameObject.transform.localPosition.x, TopHeight - StepHeight * (lower - 1) );
			// DownMax is hidden when the relegation border is rank 12.
			if ( lower == 12 )
			{
				NGUITools.SetActive ( DownMax, false );
			}
			else
			{
				NGUITools.SetActive ( DownMax, true );
			}
#endregion

			if ( upper != 0 )
			{
				// With upper = 2, the line sits at 167 - 21 = 146, and the first two background
				// sprites get UpColor.
				UpLine.transform.localPosition = new Vector3 ( UpLine.transform.localPosition.x, TopBorderHeight - StepBorderHeight * (upper - 1) );
				int count = 0;
				foreach ( UISprite sp in BGList )
				{
					sp.color = UpColor;
					count++;
					if ( count >= upper ) 
					{
						break;
					}
				}
			}
			else 
			{
				NGUITools.SetActive ( UpLine, false );
				NGUITools.SetActive ( UpRankLabel.gameObject, false );
			}
			if ( lower != 0 )
			{
				// This uses (lower - 2), so lower = 11 puts the line at 167 - 189 = -22.
				// Background sprites from 1-based position 11 onward get DownColor.
				DownLine.transform.localPosition = new Vector3 ( DownLine.transform.localPosition.x, TopBorderHeight - StepBorderHeight * (lower - 2) );
				int count = 0;
				foreach ( UISprite sp in BGList )
				{
					count++;
					if ( count < lower ) 
					{
						continue;
					}
					sp.color = DownColor;
				}
			}
			else
			{
				NGUITools.SetActive ( DownLine, false );
				NGUITools.SetActive ( DownRankLabel.gameObject, false );
			}
		}

		public override void Action ( object obj )
		{
			base.Action ( obj );
			Initialize ( MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay );
			SetBorder ( MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueRankType );
			PointLocations.Clear ( );

			Zentenix.ProtocolService.GetThisWeekSynopsis.Response data = ( Zentenix.ProtocolService.GetThisWeekSynopsis.Response ) obj;
			int count = 0;
			foreach ( int rank in data.transition )
			{
				SetRankPoint ( rank, count );
				count++;
			}
			// The line drawer is configured only after every point has been placed.
			GraphDrawer.LineWidth = 3;
			GraphDrawer.SetPosition ( PointLocations );
			GraphDrawer.SetTween ( );
		}
	}
}
