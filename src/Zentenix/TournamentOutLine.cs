// ---------------------------------------------------------------------------------
// Zentenix.TournamentOutLine.cs
//
// トーナメント　概要画面メインファイル
// ---------------------------------------------------------------------------------

using UnityEngine;
using System.Collections;
using Zentenix.ProtocolService.Param;
using System.Collections.Generic;

namespace Zentenix
{
	/// <summary>
	/// トーナメント概要画面メインクラス
	/// </summary>
	public class TournamentOutLine : UIElement
	{
		/// <summary>
		/// Both buttons share OnClickButton, which Start registers.
		/// </summary>
		[System.Serializable]
		public class ButtonGroup
		{
			public UIButton Bonus;
			public UIButton Close;
		}
		
		/// <summary>
		/// SetLabelText fills every label from the current tournamentInfo.
		/// </summary>
		[System.Serializable]
		public class LabelGroup
		{
			public UILabel WCTNumber;
			public UILabel EntryStartDay;
			public UILabel ShowResultDay;
			public UILabel Recruitment;
			public UILabel OwnerLv;
			public UILabel Class;
			public UILabel Cost;
			public UILabel Legend;
			public UILabel Original;
			public UILabel League;
		}
		
		public ButtonGroup Buttons;
		
		public LabelGroup Labels;
		
		/// <summary>
		/// CoOpen sets this field; the Bonus button reads its bonusUrl, so the window must be
		/// opened before clicks can be handled.
		/// </summary>
		private TournamentInfo tournamentInfo;

		void Start()
		{
			EventDelegate.Add( Buttons.Bonus.onClick, OnClickButton );
			EventDelegate.Add( Buttons.Close.onClick, OnClickButton );
		}

		void Update()
		{
		}

		/// <summary>
		/// 表示用コルーチン
		/// </summary>
		/// <param name="o">TournamentInfo構造体が入ってます</param>
		protected override IEnumerator CoOpen (object o)
		{
			// Checks ApplicationCore.dataReady once per frame and waits until it is true. The cast
			// throws if o is not a TournamentInfo. The labels are filled before the base open
			// runs, so the text is in place when the window appears.
			while (!ApplicationCore.dataReady)
			{
				yield return null;
			}

			tournamentInfo = (TournamentInfo)o;
			
			SetLabelText();

			yield return StartCoroutine (base.CoOpen (o));
		}

		/// <summary>
		/// ボタンクリック処理
		/// </summary>
		public void OnClickButton()
		{
			// Bonus opens the tournament's bonus page in a web view; Close plays the close sound
			// and closes this window.
			if ( UIButton.current == Buttons.Bonus )
			{
				SeHandler.Instance.Play( SE_TYPE.PUSH );
				WebViewHelper.Open( tournamentInfo.bonusUrl, true );
			}
			
			if ( UIButton.current == Buttons.Close )
			{
				SeHandler.Instance.Play( SE_TYPE.POPUP_CLOSE );
				this.Close();
			}
		}

		private void SetLabelText()
		{
			TournamentInfo tour = tournamentInfo;

			Labels.WCTNumber.text = tour.name;
			
			// The start text and the end text are joined into one label with no separator.
			Labels.EntryStartDay.text =
				GetText( TextId.TOURNAMENT_OUTLINE_ENTRYSTART, new Dictionary<TextWildCard,string>{ {TextWildCard._305, tour.entryStartDate} }) +
				GetText( TextId.TOURNAMENT_OUTLINE_ENTRYEND, new Dictionary<TextWildCard,string>{ {TextWildCard._306, tour.entryEndDate} });
			
			Labels.ShowResultDay.text =
				GetText( TextId.TOURNAMENT_OUTLINE_FINISHEDTOURNAMENT, new Dictionary<TextWildCard,string>{ {TextWildCard._306, tour.resultEndDate} });
			
			// An entryLimit of 0 or less shows the no-limit text; a positive value shows the
			// number of players.
			if ( tour.entryLimit > 0 )
			{
				Labels.Recruitment.text = GetText( TextId.TOURNAMENT_LIMIT_PLAYER , new Dictionary<TextWildCard,string>{ {TextWildCard._352, tour.entryLimit.ToString()} } );
			}
			else
			{
				Labels.Recruitment.text = GetText( TextId.TOURNAMENT_LIMIT_PLAYER_NONE );
			}
			
			Labels.OwnerLv.text = GetText( TextId.TOURNAMENT_OWNERLIMIT, new Dictionary<TextWildCard,string>{ {TextWildCard._308, TournamentSceneWorker.GetOwnerLevelLimitText( tournamentInfo )} } );
			
			Labels.Class.text = GetText( TextId.TOURNAMENT_CLASSLIMIT, new Dictionary<TextWildCard,string>{ {TextWildCard._309, TournamentSceneWorker.GetClassLimitText( tournamentInfo )} } );
			
			// 参加費制限
			if ( tour.costFrom != 0 )
			{
				// costFrom takes precedence over costTo. For example, costFrom 5 gives "5" plus
				// the more-than text; costFrom 0 with costTo 8 gives "8" plus the less-than text;
				// if both are 0, the no-limit text is shown.
				Labels.Cost.text = GetText( TextId.TOURNAMENT_COST, new Dictionary<TextWildCard,string>{ {TextWildCard._310, tour.costFrom.ToString() + GetText( TextId.TOURNAMENT_MORETHAN )} } );
			}
			else if ( tour.costTo != 0 )
			{
				Labels.Cost.text = GetText( TextId.TOURNAMENT_COST, new Dictionary<TextWildCard,string>{ {TextWildCard._310, tour.costTo.ToString() + GetText( TextId.TOURNAMENT_LESSTHAN )} } );
			}
			else
			{
				Labels.Cost.text = GetText( TextId.TOURNAMENT_COST, new Dictionary<TextWildCard,string>{ {TextWildCard._310, GetText( TextId.TOURNAMENT_LIMIT_PLAYER_NONE )} } );
			}

			// 伝説選手条件
			if ( tour.legendFrom == 0 || tour.legendTo == 0 )
			{
				// If either bound is 0, legend players are forbidden. Otherwise -1 marks an unset
				// bound: from 3, to -1 gives "3" plus the count and more-than texts; from -1, to 4
				// gives "4" plus the less-than text; if both are -1, the no-limit text is shown.
				// When both bounds are set, only from is shown.
				Labels.Legend.text = GetText( TextId.TOURNAMENT_LEGEND, new Dictionary<TextWildCard,string>{ {TextWildCard._311, GetText( TextId.TOURNAMENT_LIMIT_FORBIDDEN )} } );
			}
			else if ( tour.legendFrom != -1 )
			{
				Labels.Legend.text = GetText( TextId.TOURNAMENT_LEGEND, new Dictionary<TextWildCard,string>{ {TextWildCard._311, tour.legendFrom.ToString() + GetText( TextId.TOURNAMENT_LIMIT_COUNT ) + GetText( TextId.TOURNAMENT_MORETHAN )} } );
			}
			else if ( tour.legendTo != -1 )
			{
				Labels.Legend.text = GetText( TextId.TOURNAMENT_LEGEND, new Dictionary<TextWildCard,string>{ {TextWildCard._311, tour.legendTo.ToString() + GetText( TextId.TOURNAMENT_LIMIT_COUNT ) + GetText( TextId.TOURNAMENT_LESSTHAN )} } );
			}
			else
			{
				Labels.Legend.text = GetText( TextId.TOURNAMENT_LEGEND, new Dictionary<TextWildCard,string>{ {TextWildCard._311, GetText( TextId.TOURNAMENT_LIMIT_PLAYER_NONE )} } );
			}

			// 原作条件
			if ( tour.originalPlayerFrom == 0 || tour.originalPlayerTo == 0 )
			{
				// Uses the same rules as the legend condition: a zero bound forbids, -1 marks an
				// unset bound, and originalPlayerFrom takes precedence.
				Labels.Original.text = GetText( TextId.TOURNAMENT_ORIGINAL, new Dictionary<TextWildCard,string>{ {TextWildCard._312, GetText( TextId.TOURNAMENT_LIMIT_FORBIDDEN )} } );
			}
			else if ( tour.originalPlayerFrom != -1 )
			{
				Labels.Original.text = GetText( TextId.TOURNAMENT_ORIGINAL, new Dictionary<TextWildCard,string>{ {TextWildCard._312, tour.originalPlayerFrom.ToString() + GetText( TextId.TOURNAMENT_LIMIT_COUNT ) + GetText( TextId.TOURNAMENT_MORETHAN )} } );
			}
			else if ( tour.originalPlayerTo != -1 )
			{
				Labels.Original.text = GetText( TextId.TOURNAMENT_ORIGINAL, new Dictionary<TextWildCard,string>{ {TextWildCard._312, tour.originalPlayerTo.ToString() + GetText( TextId.TOURNAMENT_LIMIT_COUNT ) + GetText( TextId.TOURNAMENT_LESSTHAN )} } );
			}
			else
			{
				Labels.Original.text = GetText( TextId.TOURNAMENT_ORIGINAL, new Dictionary<TextWildCard,string>{ {TextWildCard._312, GetText( TextId.TOURNAMENT_LIMIT_PLAYER_NONE )} } );
			}

			// The heading text comes first, then a suffix is appended: leagueRestriction 1 adds
			// the Central name, 2 adds the Pacific name, and any other value adds the no-limit
			// text.
			Labels.League.text = GetText( TextId.TOURNAMENT_LEAGUE );

			// リーグ条件
			if ( tour.leagueRestriction == 1 )
			{
				Labels.League.text += GetText( TextId.TOURNAMENT_LEAGUE_NAME_CENTRAL );
			}
			else if ( tour.leagueRestriction == 2)
			{
				Labels.League.text += GetText( TextId.TOURNAMENT_LEAGUE_NAME_PACIFIC );
			}
			else
			{
				Labels.League.text += GetText( TextId.TOURNAMENT_LIMIT_PLAYER_NONE );
			}
		}
	}
}
