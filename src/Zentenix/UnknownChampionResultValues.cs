/*
 * Shows one game row in the league champion result list, with a right-hand team panel whose
 * home/away and win/lose/draw markers complement the base row. SetResultListDataNew resets the row
 * to its pre-result state and, for confirmed games, calls ChangeVisibleScoreNew. That method
 * switches to the post-result objects, colors the two scores and posts a UI cue carrying the game
 * id.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Result;

namespace Zentenix
{
	/// <summary>
	/// セ・パ リーグチャンピオンの勝敗一覧
	/// </summary>
	public class UnknownChampionResultValues : ResultListValues
	{
		[System.Serializable]
		public class rightTeamObjects
		{
			public GameObject PlaceHome;
			public GameObject PlaceVisitor;
			
			public GameObject ResultWin;
			public GameObject ResultLose;
			public GameObject ResultDraw;
			
		}
		public rightTeamObjects rightTeamValue;

		public Color WinScoreColor;
		public Color NormalScoreColor;	
		
		public List<GameObject> BeforeObjects;	
		public List<GameObject> AfterObjects;	
		
		void Start ()
		{
		}
	
		void Update ()
		{
		}

		public override void SetResultListDataNew(GameResultList rl)
		{
			base.SetResultListDataNew(rl);

			SumActive(false);
			NGUITools.SetActive(rightTeamValue.ResultWin, false);
			NGUITools.SetActive(rightTeamValue.ResultLose, false);
			NGUITools.SetActive(rightTeamValue.ResultDraw, false);
			// The right-hand panel shows the opposing side: when the main team is the visitor, the
			// right panel marks home and the base row marks visitor, and the reverse for home. If
			// the main team is neither side, these markers keep their previous state.
			if(rl.visitorTeamId == rl.mainTeamId)
			{
				NGUITools.SetActive(rightTeamValue.PlaceVisitor, false);
				NGUITools.SetActive(rightTeamValue.PlaceHome, true);
				NGUITools.SetActive(resultValues.PlaceVisitor.target.gameObject, true);
				NGUITools.SetActive(resultValues.PlaceHome.target.gameObject, false);
			}
			else if(rl.homeTeamId == rl.mainTeamId)
			{
				NGUITools.SetActive(rightTeamValue.PlaceVisitor, true);
				NGUITools.SetActive(rightTeamValue.PlaceHome, false);
				NGUITools.SetActive(resultValues.PlaceVisitor.target.gameObject, false);
				NGUITools.SetActive(resultValues.PlaceHome.target.gameObject, true);
			}
			
			if(rl.Confirmed)
				ChangeVisibleScoreNew(rl);
		}

		public override void ChangeVisibleScoreNew(GameResultList rl, bool collective = false)
		{
			base.ChangeVisibleScoreNew(rl, collective);
			
			SumActive(true);

			// The right-hand result is read from the opposing side's message, so a main team
			// playing as visitor uses homeResultMessage.
			if(rl.visitorTeamId == rl.mainTeamId)
			{
				if(rl.homeResultMessage == GameResultMessageType.Draw)
				{
					NGUITools.SetActive(rightTeamValue.ResultDraw, true);
					
					resultValues.OwnScore.GetComponent<UILabel>().color = NormalScoreColor;
					resultValues.EnemyScore.GetComponent<UILabel>().color = NormalScoreColor;
				}
				else if(rl.homeResultMessage == GameResultMessageType.Lose)
				{
					// The right-hand team lost, so the own score takes the winning color; when it
					// won, the enemy score takes it, and a draw leaves both normal.
					NGUITools.SetActive(rightTeamValue.ResultLose, true);
				
					resultValues.OwnScore.GetComponent<UILabel>().color = WinScoreColor;
					resultValues.EnemyScore.GetComponent<UILabel>().color = NormalScoreColor;
				}
				else if(rl.homeResultMessage == GameResultMessageType.Win)
				{
					NGUITools.SetActive(rightTeamValue.ResultWin, true);
				
					resultValues.OwnScore.GetComponent<UILabel>().color = NormalScoreColor;
					resultValues.EnemyScore.GetComponent<UILabel>().color = WinScoreColor;
				}
			}
			else if(rl.homeTeamId == rl.mainTeamId)
			{
				if(rl.visitorResultMessage == GameResultMessageType.Draw)
				{
					NGUITools.SetActive(rightTeamValue.ResultDraw, true);
					
					resultValues.OwnScore.GetComponent<UILabel>().color = NormalScoreColor;
					resultValues.EnemyScore.GetComponent<UILabel>().color = NormalScoreColor;
				}
				else if(rl.visitorResultMessage == GameResultMessageType.Lose)
				{
					NGUITools.SetActive(rightTeamValue.ResultLose, true);
				
					resultValues.OwnScore.GetComponent<UILabel>().color = WinScoreColor;
					resultValues.EnemyScore.GetComponent<UILabel>().color = NormalScoreColor;
				}
				else if(rl.visitorResultMessage == GameResultMessageType.Win)
				{
					NGUITools.SetActive(rightTeamValue.ResultWin, true);
				
					resultValues.OwnScore.GetComponent<UILabel>().color = NormalScoreColor;
					resultValues.EnemyScore.GetComponent<UILabel>().color = WinScoreColor;
				}
			}

			// The cue is posted on every call, even when neither team id or no message value
			// matches.
			PostCueNR(new GameResultCue(Cue.Category.UI, GameResultCue.Id.ConfirmedChampion).With(rl.gameId));
		}
		
		/// <summary>
		/// confirm true hides every BeforeObjects entry and shows every AfterObjects entry; false
		/// does the reverse.
		/// </summary>
		void SumActive(bool confirm)
		{
			foreach(var temp in BeforeObjects)
			{
				NGUITools.SetActive(temp, !confirm);		
			}

			foreach(var temp2 in AfterObjects)
			{
				NGUITools.SetActive(temp2, confirm);		
			}
		}		
	}
}
